/*
 * Sends usage analytics through the injected logger: the adapter count whenever the adapter list
 * is updated, the main window's size and state at shutdown, and each unhandled exception on the UI
 * dispatcher. The constructor makes all subscriptions through Init, so tracking begins as soon as
 * MEF creates the instance. Every handler returns early when the logger's enabled flag is false,
 * so the subscriptions stay in place while nothing is logged. Dispose detaches only the dispatcher
 * handler.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Threading;
using MetaGeek.Shared.Infrastructure.Events;
using MetaGeek.Wifi;
using Microsoft.Practices.Prism.Events;

using MetaGeek.Inssider.Infrastructure;
using System.Collections.Generic;

namespace Winssider.Services {
    [Export]
    class AnalyticsTracker : IDisposable {

        private readonly IEventAggregator _eventAggregator;
        private readonly IAnalyticsLogger _analyticsLogger;

        [ImportingConstructor]
        public AnalyticsTracker(IEventAggregator eventAggregator, IAnalyticsLogger analyticsLogger) {
            _eventAggregator = eventAggregator;
            _analyticsLogger = analyticsLogger;
            Init();
        }

        public void Dispose() {
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
        }

        private void Init() {
            _eventAggregator.GetEvent<NetworkAdapterListUpdatedEvent>().Subscribe(OnNetworkAdapterListUpdated);
            _eventAggregator.GetEvent<ApplicationShuttingDownEvent>().Subscribe(OnApplicationShuttingDown);
            // Requires Application.Current to be non-null when the constructor runs.
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
        }

        void OnNetworkAdapterListUpdated(NetworkAdapterListInfo networkAdapterListInfo) {
            if (!_analyticsLogger.ItsEnabledFlag) { return; }
            int numberOfAdapters = networkAdapterListInfo.ItsNetworkAdapters.Count;
            // Logs a single key with null categories. For example, two adapters are logged as
            // "Wi-Fi Adapter Count" = 2.
            _analyticsLogger.LogEvent(new Dictionary<string, object>() { { "Wi-Fi Adapter Count", numberOfAdapters } }, null);
        }

        void OnApplicationShuttingDown(EventArgs eventArgs) {
            if (!_analyticsLogger.ItsEnabledFlag) {
                return;
            }
            var application = Application.Current;
            // By shutdown there may be no application or main window left, and in that case
            // nothing is logged.
            if (application != null && application.MainWindow != null) {
                var window = application.MainWindow;
                var mainWindowSize = new Dictionary<string, object> {
                                                                        {"Width", window.Width},
                                                                        {"Height" , window.Height},
                                                                        {"State" , window.WindowState.ToString()},
                                                                    };
                // These categories tag the window size as its last value at close.
                var mainWindowCategories = new[] { "Main Window", "Final At Close" };
                _analyticsLogger.LogEvent(mainWindowSize, mainWindowCategories);
            }
        }

        void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            if (!_analyticsLogger.ItsEnabledFlag) {
                return;
            }
            // e.Handled is not set, so other handlers and the default unhandled-exception
            // behaviour still apply after logging.
            _analyticsLogger.LogException(e.Exception);
        }
    }
}
