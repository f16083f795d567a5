// Stand-in for the vendor's feedback window: Send hands the text to the feedback server and closes.
namespace MetaGeek.Inssider.Infrastructure.Views {
    using System.Windows;
    using MetaGeek.Inssider.Infrastructure.ViewModels;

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
