/*
 * MEF exports this WPF control and injects its view model through a write-only import, which
 * becomes the control's data context.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using Winssider.ViewModels;

namespace Winssider.Views {
    
    /// <summary>
    /// AppStateView
    /// </summary>
    [Export]
    internal partial class AppStateView : UserControl {

        internal AppStateView() {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: the view model is kept only as DataContext.
        /// </summary>
        [Import]
        internal AppStateViewModel ItsAppStateViewModel {
            set {
                this.DataContext = value;
            }
        }
    }
}
