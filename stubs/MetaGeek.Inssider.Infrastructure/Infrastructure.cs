// Stand-in for the vendor's application infrastructure: the analytics service (enabled, writing to
// Trace), the application states, and the customer feedback server (writing to Trace).
namespace MetaGeek.Inssider.Infrastructure {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.Linq;

    public interface IAnalyticsLogger {
        bool ItsEnabledFlag { get; }
        void LogEvent(IDictionary<string, object> properties, IEnumerable<string> categories);
        void LogException(Exception exception);
    }

    [Export(typeof(IAnalyticsLogger))]
    public class LeanalyticsLogger : IAnalyticsLogger {
        public bool ItsEnabledFlag {
            get { return true; }
        }

        public void LogEvent(IDictionary<string, object> properties, IEnumerable<string> categories) {
            Trace.WriteLine(string.Format("Analytics event [{0}]: {1}",
                string.Join(", ", categories ?? Enumerable.Empty<string>()),
                string.Join(", ", properties.Select(property => property.Key + " = " + property.Value))));
        }

        public void LogException(Exception exception) {
            Trace.WriteLine("Analytics exception: " + exception);
        }
    }
}

namespace MetaGeek.Inssider.Infrastructure.Events {
    using Microsoft.Practices.Prism.Events;

    public enum AppStateType {
        NoAdapter,
        WaitingForData,
        AllDataFilteredOut,
        ApplicationReady,
        Error,
        Filter,
        Welcome,
        Summary,
        AccessPointList,

        // The names under which the icon converter and the View menu read the states above.
        NoNetworkAdaptersFound = NoAdapter,
        Scanning = WaitingForData,
        AdvancedFilter = AllDataFilteredOut
    }

    public class AppStateChangedEvent : CompositePresentationEvent<AppStateType> {
    }
}

namespace MetaGeek.Inssider.Infrastructure.ViewModels {
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using Microsoft.Practices.Prism.ViewModel;

    [Export]
    public class CustomerFeedbackViewModel : NotificationObject {
        private string _feedbackText = string.Empty;

        public string ItsFeedbackText {
            get { return _feedbackText; }
            set {
                _feedbackText = value;
                RaisePropertyChanged(() => ItsFeedbackText);
            }
        }

        /// <summary>
        /// Hands the text to the feedback server and starts the next feedback afresh.
        /// </summary>
        public void Send() {
            Trace.WriteLine("Customer feedback: " + ItsFeedbackText);
            ItsFeedbackText = string.Empty;
        }
    }
}
