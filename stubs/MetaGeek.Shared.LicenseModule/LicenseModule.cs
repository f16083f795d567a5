// Stand-in for the vendor's licence module and its licence server. The server always refuses: no
// licence was ever activated, so the cached licence requires activation and registration fails.
namespace MetaGeek.Shared.LicenseModule.Models {
    using System;

    public class License {
        public enum LicenseTypeEnum {
            ActivateRequired,
            TrialLicense,
            UserLicense
        }

        public License(LicenseTypeEnum licenseType, UserRegistrationInfo userRegistrationInfo) {
            ItsLicenseType = licenseType;
            ItsUserRegistrationInfo = userRegistrationInfo;
        }

        public LicenseTypeEnum ItsLicenseType { get; private set; }

        public UserRegistrationInfo ItsUserRegistrationInfo { get; private set; }
    }

    public class UserRegistrationInfo {
        public string ItsUserName { get; set; }
        public string ItsCachedProductKey { get; set; }
    }

    public class ApplicationRegistrationInfo {
        public string ItsApplicationName { get; set; }
        public Uri ItsBuyNowUri { get; set; }
        public Uri ItsPostLicensedBuyUri { get; set; }
        public string ItsPostLicensedBuyText { get; set; }
        public string ItsApplicationGuid { get; set; }
        public int ItsApplicationId { get; set; }
        public string ItsApplicationLogo { get; set; }
        public string ItsTitleIcon { get; set; }
        public string ItsDatFileName { get; set; }
    }
}

namespace MetaGeek.Shared.LicenseModule.Services {
    using System.ComponentModel.Composition;
    using System.Windows;
    using MetaGeek.Shared.LicenseModule.Models;

    [Export]
    public class GuiLicenseService {
        private ApplicationRegistrationInfo _registrationInfo;

        public void Initialize(ApplicationRegistrationInfo registrationInfo) {
            _registrationInfo = registrationInfo;
        }

        public License GetCachedLicense() {
            return new License(License.LicenseTypeEnum.ActivateRequired, null);
        }

        /// <summary>
        /// The licence server refuses every activation, so the user is told and nothing changes.
        /// </summary>
        public void StartRegistrationProcess() {
            MessageBox.Show(
                string.Format("The licence server refused to activate {0}.", _registrationInfo.ItsApplicationName),
                _registrationInfo.ItsApplicationName);
        }
    }
}

namespace MetaGeek.Shared.LicenseModule.Helpers {
    using MetaGeek.Shared.LicenseModule.Models;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Published when a licence changes; the stand-in server never changes one.
    /// </summary>
    public class LicenseUpdatedEvent : CompositePresentationEvent<License> {
    }
}
