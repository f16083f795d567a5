// Stand-in for Prism 4's event aggregator (Prism 4 is not served by the NuGet registry): only the
// members that Winssider and the other stand-ins call.
namespace Microsoft.Practices.Prism.Events {
    using System;
    using System.Collections.Generic;
    using System.Threading;

    public enum ThreadOption {
        PublisherThread,
        UIThread
    }

    public interface IEventAggregator {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public abstract class EventBase {
        internal SynchronizationContext ItsUIContext { get; set; }
    }

    /// <summary>
    /// Holds one event object per event type. It is made on the UI thread, whose synchronization
    /// context delivers the UIThread subscriptions.
    /// </summary>
    public class EventAggregator : IEventAggregator {
        private readonly SynchronizationContext _uiContext = SynchronizationContext.Current;
        private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new() {
            lock (_events) {
                EventBase existing;
                if (!_events.TryGetValue(typeof(TEventType), out existing)) {
                    existing = new TEventType { ItsUIContext = _uiContext };
                    _events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }

    public class CompositePresentationEvent<TPayload> : EventBase {
        private readonly List<KeyValuePair<Action<TPayload>, ThreadOption>> _subscriptions =
            new List<KeyValuePair<Action<TPayload>, ThreadOption>>();

        public void Subscribe(Action<TPayload> action) {
            Subscribe(action, ThreadOption.PublisherThread);
        }

        public void Subscribe(Action<TPayload> action, ThreadOption threadOption) {
            lock (_subscriptions) {
                _subscriptions.Add(new KeyValuePair<Action<TPayload>, ThreadOption>(action, threadOption));
            }
        }

        /// <summary>
        /// PublisherThread subscribers run before Publish returns; UIThread subscribers are posted
        /// to the UI thread and run later, or run at once where there is no UI thread.
        /// </summary>
        public void Publish(TPayload payload) {
            KeyValuePair<Action<TPayload>, ThreadOption>[] subscriptions;
            lock (_subscriptions) {
                subscriptions = _subscriptions.ToArray();
            }
            foreach (var subscription in subscriptions) {
                Action<TPayload> action = subscription.Key;
                if (subscription.Value == ThreadOption.UIThread && ItsUIContext != null) {
                    ItsUIContext.Post(state => action(payload), null);
                } else {
                    action(payload);
                }
            }
        }
    }
}
