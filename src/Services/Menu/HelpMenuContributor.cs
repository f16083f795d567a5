/*
 * Fills the Help menu supplied by the menu factory. It adds an optional Online Forum link, a
 * customer feedback dialog and an About dialog, and when asked it also adds a product-key
 * registration entry with a separator. Both dialogs are modal, owned by the main window and bound
 * to imported view models. The forum entry appears only when the "_onlineForumUrl" application
 * resource resolves to non-blank text, and a failure to open it is written to the trace instead of
 * being thrown.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using MetaGeek.Shared.Infrastructure.Helpers;
using MetaGeek.Shared.Infrastructure.MenuManager;
using System.Windows.Input;
using System.Diagnostics;
using Winssider.ViewModels;
using Winssider.Views;

namespace Winssider.Services.Menu
{
    [Export(typeof(IMenuItemHandler))]
    [Export(typeof(HelpMenuContributor))]
    class HelpMenuContributor : IMenuItemHandler
    {
        private MGMenuItem customerFeedbackMenuItem;

        [Import]
        private MetaGeek.Inssider.Infrastructure.ViewModels.CustomerFeedbackViewModel customerFeedbackViewModel;

        [Import]
        IMenuService itsMenuService;

        [Import]
        AboutViewModel aboutWindowViewModel;

        public void Handle()
        {
            createOnlineForumMenu();
            createCustomerFeedbackMenuItem();
            createAboutMenuItem();
        }

        private void createAboutMenuItem()
        {
            MGMenuFactory factory = itsMenuService.ItsMenuFactory;
            MGMenuItem helpMenu = factory.HelpMenuItem;
            MGMenuItem about = new MGMenuItem(LocalizedValueResolver.Localize("_aboutBoxTitle"), 1)
            {
                ItsCommand = new DelegateCommand(showAboutWindow)
            };
            itsMenuService.Register(about, helpMenu);
        }

        private void showAboutWindow()
        {
            // A new window is built on each click, but every opening shares the same imported view
            // model. Setting Owner ties the modal dialog to the main window.
            AboutWindow aboutWindow = new AboutWindow { Owner = Application.Current.MainWindow, DataContext = aboutWindowViewModel};
            aboutWindow.ShowDialog();
        }

        private void createOnlineForumMenu()
        {
            // TryFindResource returns null rather than throwing when the key is absent, so both
            // null and blank text mean no forum item is added.
            object onlineForumUri = Application.Current.TryFindResource("_onlineForumUrl");
            if (onlineForumUri != null && !string.IsNullOrWhiteSpace(onlineForumUri.ToString()))
            {
                MGMenuFactory factory = itsMenuService.ItsMenuFactory;
                MGMenuItem helpMenu = factory.HelpMenuItem;
                MGMenuItem onlineSupport = new MGMenuItem("Online Forum", 4)
                                           {
                                               ItsCommand = new DelegateCommand<string>(openOnlineForum),
                                               ItsCommandParameter = onlineForumUri.ToString()
                                           };
                itsMenuService.Register(onlineSupport, helpMenu);
            }
        }

        private void openOnlineForum(string url)
        {
            try
            {
                // Process.Start hands the URL to the shell, and any exception is caught so that a
                // failed launch does not escape the menu command.
                Process.Start(url);
            }
            catch (System.Exception)
            {
                Trace.WriteLine("Error opening online forum");
            }
        }

        private void createCustomerFeedbackMenuItem()
        {
            MGMenuFactory factory = itsMenuService.ItsMenuFactory;
            MGMenuItem helpMenu = factory.HelpMenuItem;
            this.customerFeedbackMenuItem = new MGMenuItem(LocalizedValueResolver.Localize("_customerFeedbackMenuTitle"), 3)
            {
                ItsCommand = new DelegateCommand(showFeedbackWindow)
            };
            itsMenuService.Register(customerFeedbackMenuItem, helpMenu);
        }

        private void showFeedbackWindow()
        {
            MetaGeek.Inssider.Infrastructure.Views.CustomerFeedback customerFeedback = new MetaGeek.Inssider.Infrastructure.Views.CustomerFeedback { Owner = Application.Current.MainWindow, DataContext = customerFeedbackViewModel };
            customerFeedback.ShowDialog();
        }

        /// <summary>
        /// This is called from outside the menu setup with the command to run. Each call registers
        /// one more separator and one more register item under Help.
        /// </summary>
        internal void AddRegisterProductKeyMenuItem(ICommand registerCommand)
        {
            MGMenuFactory factory = itsMenuService.ItsMenuFactory;
            MGMenuItem helpMenu = factory.HelpMenuItem;
            // The separator and the register item are given 3 and 2 as their second constructor
            // argument.
            MGMenuItem separator = factory.CreateSeparator(3);
            MGMenuItem register = new MGMenuItem(LocalizedValueResolver.Localize("_registerProductKey"), 2) 
                                  { ItsCommand = registerCommand};

            itsMenuService.Register(separator, helpMenu);
            itsMenuService.Register(register, helpMenu);
        }
    }
}
