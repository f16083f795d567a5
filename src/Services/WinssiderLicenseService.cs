/*
 * Wires licensing into the application. Start adds a register-product-key command to the Help
 * menu, subscribes to license updates, configures the GUI license service and then checks the
 * cached license. Every license that is handled here is pushed to the About view model. An
 * ActivateRequired license from the cached check starts registration. An ActivateRequired license
 * from an update event instead shows a localized message and shuts the application down. The
 * registration info names the product, purchase links, images and the activation data file beside
 * the entry assembly.
 */
namespace Winssider.Services {
    using System;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using MetaGeek.Shared.Infrastructure.Events;
    using MetaGeek.Shared.Infrastructure.Helpers;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using MetaGeek.Shared.LicenseModule.Helpers;
    using MetaGeek.Shared.LicenseModule.Models;
    using MetaGeek.Shared.LicenseModule.Services;
    using Winssider.Services.Menu;
    using Winssider.ViewModels;

    [Export]
    public class WinssiderLicenseService {
        [Import]
        private IEventAggregator _eventAggregator;

        [Import]
        private GuiLicenseService _guiLicenseService;

        /// <summary>
        /// Lazy, so the About view model is created only when the first license is handled.
        /// </summary>
        [Import]
        private Lazy<AboutViewModel> _aboutViewModel;

        [Import]
        private HelpMenuContributor _helpMenuContributor;

        private ApplicationRegistrationInfo _registrationInfo;

        private const string ProductActivationImageResource = "pack://application:,,,/Winssider;component/Resources/Images/registration_window.png";
        private const string ApplicationName = "InSSIDer 4";
        private const string TurboActivateDatFile = "TurboActivate.dat";
        private const string DevelopmentImage = "pack://application:,,,/Winssider;component/Resources/Images/icon.png";
        private const string ApplicationGuid = "YOUR_TURBOACTIVATE_PRODUCT_ID";
        private const int ApplicationId = 0;

        /// <summary>
        /// All four field imports must already be satisfied when Start is called. The subscription
        /// comes before initialization, so any LicenseUpdatedEvent published during Initialize
        /// reaches ResolveLicenseStatus.
        /// </summary>
        internal void Start() {

            _helpMenuContributor.AddRegisterProductKeyMenuItem(new DelegateCommand(StartRegistrationProcess));

            _eventAggregator.GetEvent<LicenseUpdatedEvent>().Subscribe(ResolveLicenseStatus);

            InitializeLicenseService();
        }

        private void StartRegistrationProcess() {
            _guiLicenseService.StartRegistrationProcess();
        }

        private void ResolveLicenseStatus(License license) {
            License.LicenseTypeEnum licenseType = license.ItsLicenseType;
            // Any type other than ActivateRequired is passed on. Because of that,
            // OnValidLicenseIsPresent's own ActivateRequired branch can only run from the
            // cached-license path.
            if (licenseType == License.LicenseTypeEnum.ActivateRequired) {
                OnFailedValidation();
            } else {
                OnValidLicenseIsPresent(license);
            }
        }

        private void OnFailedValidation() {
            MessageBox.Show(
                string.Format(
                    LocalizedValueResolver.Localize("_activateValidLicense"),
                    LocalizedValueResolver.Localize("inSSIDer")
                )
            );
            // MessageBox.Show blocks until the user dismisses it, so shutdown follows only after
            // the message has been read.
            Application.Current.Shutdown();
        }

        private void InitializeLicenseService() {
            _registrationInfo = CreateLicensingApplicationRegistrationInfo();
            _guiLicenseService.Initialize(_registrationInfo);
            // The cached license goes through the same path as a valid one. If it requires
            // activation, the registration process is started.
            OnValidLicenseIsPresent(_guiLicenseService.GetCachedLicense());
        }

        private void OnValidLicenseIsPresent(License license) {
            License.LicenseTypeEnum licenseType = license.ItsLicenseType;
            if (licenseType == License.LicenseTypeEnum.ActivateRequired) {
                _guiLicenseService.StartRegistrationProcess();
            }

            // Runs even after registration has been started, so the About view shows the current
            // license state either way.
            _aboutViewModel.Value.UpdateLicenseInfo(license);
        }

        private ApplicationRegistrationInfo CreateLicensingApplicationRegistrationInfo() {

            string upgradeUri = "http://links.vendor.example/upgrade";
            if (string.IsNullOrWhiteSpace(upgradeUri)) {
                upgradeUri = "http://vendor.example";
            }

            string seeMoreWeatherUri = "http://links.vendor.example/more";
            if (string.IsNullOrWhiteSpace(seeMoreWeatherUri)) {
                seeMoreWeatherUri = "http://vendor.example";
            }


            // Joins the entry assembly's directory and the file name with a backslash. For
            // example, C:\App\Winssider.exe gives C:\App\TurboActivate.dat.
            var datFilePath = string.Format("{0}\\{1}", Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), TurboActivateDatFile);

            ApplicationRegistrationInfo info = new ApplicationRegistrationInfo() {
                ItsApplicationName = ApplicationName,
                ItsBuyNowUri = new Uri(upgradeUri),
                ItsPostLicensedBuyUri = new Uri(seeMoreWeatherUri),
                ItsPostLicensedBuyText = "Be Even More Awesome",
                ItsApplicationGuid = ApplicationGuid,
                ItsApplicationId = ApplicationId,
                ItsApplicationLogo = ProductActivationImageResource,
                ItsTitleIcon = DevelopmentImage,
                ItsDatFileName = datFilePath
            };

            return info;
        }
    }
}
