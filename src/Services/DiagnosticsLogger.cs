/*
 * Reports each unhandled UI-dispatcher exception through a new QaService. On request, it also
 * mirrors Debug output to a text file in the user's roaming application-data folder. The
 * constructor attaches the dispatcher handler and Dispose detaches it. Dispose also flushes and
 * closes the file listener.
 */
namespace Winssider.Services {
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Threading;
    using MetaGeek.Shared.Infrastructure.Services;

    [Export]
    class DiagnosticsLogger : IDisposable {
        private TextWriterTraceListener _logFile;

        public DiagnosticsLogger() {
            Application.Current.DispatcherUnhandledException += OnDispatcherUnhandledException;
        }

        void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            QaService qaService = new QaService();
            qaService.LogException(e.Exception, "Example Vendor", "inSSIDer4");
        }
        internal void EnableFileLogging() {
            string logPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "inSSIDerLog.txt");
            _logFile = new TextWriterTraceListener(logPath);
            // Debug methods only run in builds that define DEBUG, so in other builds the file
            // receives nothing from them.
            Debug.Listeners.Add(_logFile);
        }

        public void Dispose() {
            Application.Current.DispatcherUnhandledException -= OnDispatcherUnhandledException;
            // _logFile stays null unless EnableFileLogging has run.
            if (_logFile != null) {
                _logFile.Flush();
                _logFile.Close();
            }
        }
    }
}
