namespace MetaGeek.Inssider.Infrastructure.Views {
    using System.Windows;
    using MetaGeek.Inssider.Infrastructure.ViewModels;

    /// <summary>
    /// Stand-in for the vendor's feedback window: Send hands the text on and closes.
    /// </summary>
    public partial class CustomerFeedback : Window {
        public CustomerFeedback() {
            InitializeComponent();
        }

        private void OnSendClick(object sender, RoutedEventArgs e) {
            ((CustomerFeedbackViewModel)DataContext).Send();
            Close();
        }
    }
}
