/*
 * A dialog that closes when the Return or Escape key is released. Its home-page link handler opens
 * the requested URI through the shell. If that fails, it shows the exception message followed by a
 * localized help message.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using MetaGeek.Shared.Infrastructure.Helpers;

namespace Winssider.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            // The handler is attached to KeyUp, so the window closes on key release rather than on
            // key press.
            KeyUp += CloseOnEnterOrEscapeKeyPress;
        }

        private void CloseOnEnterOrEscapeKeyPress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void MetaGeekHomePageNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Only these three exception types are handled here, and any other exception
                // propagates out of the handler.
                Process.Start(e.Uri.ToString());
            }
            catch (InvalidOperationException ioException)
            {
                // Replace turns literal backslash-r-backslash-n sequences in the resource text
                // into real line breaks before the message box shows it.
                MessageBox.Show(ioException.Message + LocalizedValueResolver.Localize("_homePageAccessProblemsMessage").Replace("\\r\\n", Environment.NewLine));
            }
            catch (Win32Exception winException)
            {
                MessageBox.Show(winException.Message + LocalizedValueResolver.Localize("_homePageAccessProblemsMessage").Replace("\\r\\n", Environment.NewLine));
            }
            catch (FileNotFoundException fileNotFoundException)
            {
                MessageBox.Show(fileNotFoundException.Message + LocalizedValueResolver.Localize("_homePageAccessProblemsMessage").Replace("\\r\\n", Environment.NewLine));
            }
        }
    }
}
