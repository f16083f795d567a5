using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using MetaGeek.AccessPointModel.Events;
using MetaGeek.AccessPointModel.Interfaces;
using MetaGeek.AccessPointModel.Models;
using MetaGeek.Inssider.Infrastructure.Events;
using MetaGeek.Shared.Infrastructure.Helpers;
using MetaGeek.Shared.LicenseModule.Models;
using MetaGeek.Shared.LicenseModule.Services;
using MetaGeek.Wifi;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using NetworksPresenter.Events;
using NetworksPresenter.ViewModels;

namespace Winssider.ViewModels
{
    /// <summary>
    /// All text comes from the injected application information and from licenses passed to
    /// UpdateLicenseInfo; the class subscribes to no events.
    /// </summary>
    [Export]
    internal class AboutViewModel : NotificationObject
    {
        private readonly ApplicationInformationBase applicationInformation;
        private string header;
        private string footer;
        private string shortVersion;
        /// <summary>
        /// Stays null until UpdateLicenseInfo is first called, so bindings see no license lines
        /// before then.
        /// </summary>
        private List<string> licenseStrings;

        [ImportingConstructor]
        public AboutViewModel(ApplicationInformationBase applicationInformation, GuiLicenseService licenseService)
        {
            this.applicationInformation = applicationInformation;
            // Runs only once, so the header, footer and short version do not follow later changes
            // to the application information.
            this.InitializeVersionInfo();
        }

        private void InitializeVersionInfo()
        {
            Version version = this.applicationInformation.GetVersion();
            this.ItsShortVersion = string.Format("{0}.{1}", version.Major, version.Minor);
            this.ItsHeader = string.Format("Contoso {0} version {1}", this.applicationInformation.GetTitle(), version);
            this.ItsFooter = this.applicationInformation.GetCopyright();
        }

        /// <summary>
        /// Always produces three lines: who the license is for, the license type and the product
        /// key. The holder defaults to the localized "_none"; a trial license shows the localized
        /// trial user, and a user license shows the registered name. The key stays empty for every
        /// type except a user license, and the registration info is only dereferenced in that case.
        /// </summary>
        public void UpdateLicenseInfo(License license)
        {
            string licensedTo = LocalizedValueResolver.Localize("_none");
            UserRegistrationInfo userRegistrationInfo = license.ItsUserRegistrationInfo;
            string productKey = string.Empty;
            switch (license.ItsLicenseType)
            {
                case License.LicenseTypeEnum.TrialLicense:
                    {
                        licensedTo = LocalizedValueResolver.Localize("_trialUser");
                        break;
                    }
                case License.LicenseTypeEnum.UserLicense:
                    {
                        licensedTo = userRegistrationInfo.ItsUserName;
                        productKey = userRegistrationInfo.ItsCachedProductKey;
                        break;
                    }
            }
            List<string> strings = new List<string>();
            // The localized resources act as format templates with a {0} placeholder; the license
            // type is inserted as the enum member's name.
            strings.Add(string.Format(LocalizedValueResolver.Localize("_licensedTo"), licensedTo));
            strings.Add(string.Format(LocalizedValueResolver.Localize("_licenseType"), license.ItsLicenseType));
            strings.Add(productKey);
            // A new list is assigned instead of editing the old one, because List<string> raises
            // no collection-change events and bound views only refresh through this property's
            // notification.
            this.ItsLicenseStrings = strings;
        }

        /// <summary>
        /// Has no equality check, so every assignment raises a change notification, even the same
        /// list.
        /// </summary>
        public List<string> ItsLicenseStrings
        {
            get
            {
                return this.licenseStrings;
            }
            set
            {
                this.licenseStrings = value;
                this.RaisePropertyChanged(() => this.ItsLicenseStrings);
            }
        }

        /// <summary>
        /// Has no equality check, unlike the footer and short version, so each assignment notifies.
        /// </summary>
        public string ItsHeader
        {
            get
            {
                return this.header;
            }
            set
            {
                this.header = value;
                this.RaisePropertyChanged(() => this.ItsHeader);
            }
        }

        public string ItsFooter
        {
            get
            {
                return this.footer;
            }
            set
            {
                if (value == this.footer)
                {
                    return;
                }
                this.footer = value;
                this.RaisePropertyChanged(() => this.ItsFooter);
            }
        }

        public string ItsShortVersion
        {
            get
            {
                return this.shortVersion;
            }
            set
            {
                if (value == this.shortVersion)
                {
                    return;
                }
                this.shortVersion = value;
                this.RaisePropertyChanged(() => this.ItsShortVersion);
            }
        }
    }

    [Export]
    internal class AppStateViewModel : NotificationObject
    {
        /// <summary>
        /// Last adapter count reported; it is zero until the first adapter-list event arrives, so
        /// data-group events are ignored until then.
        /// </summary>
        private int adapterCount;
        private readonly IEventAggregator eventAggregator;
        private string message;
        private AppStateType state;

        [ImportingConstructor]
        public AppStateViewModel(IEventAggregator eventAggregator, NetworkAdaptersProvider networkAdaptersProvider)
        {
            this.eventAggregator = eventAggregator;
            // The no-adapter state and message are set before subscribing, so the view model has a
            // defined state before any event arrives.
            this.SetNoAdapterState();
            this.SubscribeToEvents();
        }

        private void SubscribeToEvents()
        {
            this.eventAggregator.GetEvent<NetworkDataGroupAvailableEvent>().Subscribe(this.OnNetworkDataGroupAvailable);
            this.eventAggregator.GetEvent<NetworkAdapterListUpdatedEvent>().Subscribe(this.OnNetworkAdapterListUpdated);
        }

        /// <summary>
        /// Only an empty adapter list changes the state here; a non-empty list just records the
        /// count, and the state moves on at the next data-group event.
        /// </summary>
        private void OnNetworkAdapterListUpdated(NetworkAdapterListInfo adapterListInfo)
        {
            this.adapterCount = adapterListInfo.ItsNetworkAdapters.Count;
            if (!adapterListInfo.ItsNetworkAdapters.Any())
            {
                this.SetNoAdapterState();
            }
        }

        private void SetNoAdapterState()
        {
            this.ItsState = AppStateType.NoAdapter;
            this.ItsMessage = "No Wi-Fi Adapters Detected";
        }

        /// <summary>
        /// The checks run in order of priority. With no adapters nothing changes. With an empty
        /// full collection the state is WaitingForData. With data present but none passing the
        /// filter, for example a full count of 12 and an empty filtered collection, the state is
        /// AllDataFilteredOut. Otherwise the state is ApplicationReady with an empty message.
        /// </summary>
        private void OnNetworkDataGroupAvailable(NetworkDataGroupCollectionInfo collectionInfo)
        {
            if (this.adapterCount == 0)
            {
                return;
            }
            if (collectionInfo.ItsFullCollectionCount == 0)
            {
                this.ItsState = AppStateType.WaitingForData;
                this.ItsMessage = "Waiting for Wi-Fi data";
                return;
            }
            if (!collectionInfo.ItsFilteredCollection.Any())
            {
                this.ItsState = AppStateType.AllDataFilteredOut;
                this.ItsMessage = "All Wi-Fi Data Filtered Out";
                return;
            }
            this.ItsState = AppStateType.ApplicationReady;
            this.ItsMessage = string.Empty;
        }

        public string ItsMessage
        {
            get
            {
                return this.message;
            }
            set
            {
                if (value == this.message)
                {
                    return;
                }
                this.message = value;
                this.RaisePropertyChanged(() => this.ItsMessage);
            }
        }

        public AppStateType ItsState
        {
            get
            {
                return this.state;
            }
            // The state is published inside the setter, and callers set ItsMessage afterwards.
            // AppStateChangedEvent subscribers therefore see the new state while ItsMessage still
            // holds the previous text.
            set
            {
                if (value == this.state)
                {
                    return;
                }
                this.state = value;
                this.RaisePropertyChanged(() => this.ItsState);
                // Publishes only when the state really changes, because the equality check above
                // returns early for repeated values.
                this.eventAggregator.GetEvent<AppStateChangedEvent>().Publish(this.state);
            }
        }
    }

    [Export]
    public class DashboardViewModel : NotificationObject
    {
        private readonly IEventAggregator eventAggregator;

        private readonly SelectedGroupTypeSynchronizer groupTypeSynchronizer;

        /// <summary>
        /// True while a network group is selected; cleared when the details are closed or a null
        /// group is selected.
        /// </summary>
        private bool networkDataGroupSelected;

        private GroupType networkDataGroupType;

        public bool ItsNetworkDataGroupSelectedFlag
        {
            get
            {
                return this.networkDataGroupSelected;
            }
            set
            {
                if (value.Equals(this.networkDataGroupSelected))
                {
                    return;
                }
                this.networkDataGroupSelected = value;
                this.RaisePropertyChanged(() => this.ItsNetworkDataGroupSelectedFlag);
            }
        }

        public GroupType ItsNetworkDataGroupType
        {
            get
            {
                return this.networkDataGroupType;
            }
            set
            {
                if (value == this.networkDataGroupType)
                {
                    return;
                }
                this.networkDataGroupType = value;
                this.RaisePropertyChanged(() => this.ItsNetworkDataGroupType);
            }
        }

        [ImportingConstructor]
        public DashboardViewModel(IEventAggregator eventAggregator, SelectedGroupTypeSynchronizer groupTypeSynchronizer)
        {
            this.eventAggregator = eventAggregator;
            this.groupTypeSynchronizer = groupTypeSynchronizer;
            // The type is seeded before subscribing, so the dashboard starts with the
            // synchronizer's current selection rather than the enum default.
            this.InitializeGroupType();
            this.SubscribeToEvents();
        }

        private void InitializeGroupType()
        {
            this.ItsNetworkDataGroupType = this.groupTypeSynchronizer.ItsSelectedGroupType;
        }

        private void SubscribeToEvents()
        {
            this.eventAggregator.GetEvent<NetworkGroupSelectedEvent>().Subscribe(this.OnNetworkGroupSelected);
            this.eventAggregator.GetEvent<NetworkGroupTypeSelectedEvent>().Subscribe(this.OnNetworkGroupTypeSelected);
            this.eventAggregator.GetEvent<NetworkGroupDetailsClosedEvent>().Subscribe(this.OnNetworkGroupDetailsClosed);
        }

        private void OnNetworkGroupTypeSelected(NetworkGroupTypeSelectionInfo selectionInfo)
        {
            this.ItsNetworkDataGroupType = selectionInfo.ItsGroupType;
        }

        /// <summary>
        /// Closing the details clears only the selection flag; the group type keeps its last value.
        /// </summary>
        private void OnNetworkGroupDetailsClosed(EventArgs args)
        {
            this.ItsNetworkDataGroupSelectedFlag = false;
        }

        private void OnNetworkGroupSelected(INetworkDataGroup networkDataGroup)
        {
            // A null group counts as deselection, so the flag turns false and any non-null group
            // sets it true.
            this.ItsNetworkDataGroupSelectedFlag = networkDataGroup != null;
        }
    }
}
