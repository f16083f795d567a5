// Stand-in for the vendor's networks presenter: groups the selected adapter's scan results by the
// selected group type (SSID, or BSSID for Radio) and offers the groups to its views.
namespace NetworksPresenter {
    using MetaGeek.Shared.Infrastructure.Bootup;
    using Microsoft.Practices.Prism.Modularity;

    [MetaGeekModule(typeof(NetworksPresenterModuleDefinition), Guid = "B47E2A19-6D3C-4F85-8E1A-0C9D5B3F7E26")]
    public class NetworksPresenterModuleDefinition : IModule {
        /// <summary>
        /// The views, imported by the application, bring in NetworkGroupsViewModel, which
        /// listens for scan results from then on.
        /// </summary>
        public void Initialize() {
        }
    }
}

namespace NetworksPresenter.Events {
    using System;
    using MetaGeek.AccessPointModel.Interfaces;
    using Microsoft.Practices.Prism.Events;
    using NetworksPresenter.ViewModels;

    public class NetworkGroupTypeSelectedEvent : CompositePresentationEvent<NetworkGroupTypeSelectionInfo> {
    }

    /// <summary>
    /// The group picked in the table, or null where the pick was cleared.
    /// </summary>
    public class NetworkGroupSelectedEvent : CompositePresentationEvent<INetworkDataGroup> {
    }

    public class NetworkGroupDetailsClosedEvent : CompositePresentationEvent<EventArgs> {
    }
}

namespace NetworksPresenter.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows.Input;
    using MetaGeek.AccessPointModel.Events;
    using MetaGeek.AccessPointModel.Interfaces;
    using MetaGeek.AccessPointModel.Models;
    using MetaGeek.Wifi;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;
    using NetworksPresenter.Events;

    public enum GroupTypeSelectionSourceType {
        Menu,
        GroupTypeSelector
    }

    public class NetworkGroupTypeSelectionInfo {
        public NetworkGroupTypeSelectionInfo(GroupType groupType, GroupTypeSelectionSourceType selectionSource) {
            ItsGroupType = groupType;
            ItsSelectionSource = selectionSource;
        }

        public GroupType ItsGroupType { get; private set; }

        public GroupTypeSelectionSourceType ItsSelectionSource { get; private set; }
    }

    /// <summary>
    /// Keeps the one group type of the application; a change publishes NetworkGroupTypeSelectedEvent.
    /// </summary>
    [Export]
    public class SelectedGroupTypeSynchronizer {
        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public SelectedGroupTypeSynchronizer(IEventAggregator eventAggregator) {
            _eventAggregator = eventAggregator;
        }

        public GroupType ItsSelectedGroupType { get; private set; }

        public void SynchronizeWithGroupType(GroupType groupType, GroupTypeSelectionSourceType selectionSource) {
            if (groupType == ItsSelectedGroupType) {
                return;
            }
            ItsSelectedGroupType = groupType;
            _eventAggregator.GetEvent<NetworkGroupTypeSelectedEvent>()
                .Publish(new NetworkGroupTypeSelectionInfo(groupType, selectionSource));
        }
    }

    public class NetworkDataGroup : INetworkDataGroup {
        public NetworkDataGroup(string name) {
            ItsName = name;
        }

        public string ItsName { get; private set; }
    }

    /// <summary>
    /// Regroups on each scan and each group type change, and publishes the groups; nothing here
    /// filters, so every group is also in the filtered collection.
    /// </summary>
    [Export]
    public class NetworkGroupsViewModel : NotificationObject {
        private readonly IEventAggregator _eventAggregator;
        private readonly SelectedGroupTypeSynchronizer _groupTypeSynchronizer;
        private IEnumerable<ScanResultInfo> _scanResults = Enumerable.Empty<ScanResultInfo>();
        private List<INetworkDataGroup> _groups = new List<INetworkDataGroup>();
        private INetworkDataGroup _selectedGroup;

        [ImportingConstructor]
        public NetworkGroupsViewModel(IEventAggregator eventAggregator, SelectedGroupTypeSynchronizer groupTypeSynchronizer) {
            _eventAggregator = eventAggregator;
            _groupTypeSynchronizer = groupTypeSynchronizer;
            ItsCloseDetailsCommand = new DelegateCommand(CloseDetails);
            _eventAggregator.GetEvent<ScanResultsUpdatedEvent>().Subscribe(OnScanResultsUpdated);
            _eventAggregator.GetEvent<NetworkGroupTypeSelectedEvent>().Subscribe(OnNetworkGroupTypeSelected);
        }

        public List<INetworkDataGroup> ItsGroups {
            get { return _groups; }
        }

        public GroupType ItsGroupType {
            get { return _groupTypeSynchronizer.ItsSelectedGroupType; }
            set { _groupTypeSynchronizer.SynchronizeWithGroupType(value, GroupTypeSelectionSourceType.GroupTypeSelector); }
        }

        /// <summary>
        /// A pick in the table publishes NetworkGroupSelectedEvent.
        /// </summary>
        public INetworkDataGroup ItsSelectedGroup {
            get { return _selectedGroup; }
            set {
                _selectedGroup = value;
                RaisePropertyChanged(() => ItsSelectedGroup);
                _eventAggregator.GetEvent<NetworkGroupSelectedEvent>().Publish(value);
            }
        }

        public ICommand ItsCloseDetailsCommand { get; private set; }

        private void OnScanResultsUpdated(ReadOnlyCollection<ScanResultInfo> scanResults) {
            _scanResults = scanResults;
            Regroup();
        }

        private void OnNetworkGroupTypeSelected(NetworkGroupTypeSelectionInfo selectionInfo) {
            RaisePropertyChanged(() => ItsGroupType);
            Regroup();
        }

        private void Regroup() {
            Func<ScanResultInfo, string> groupKey = ItsGroupType == GroupType.SSID
                ? (Func<ScanResultInfo, string>)(result => result.ItsSsid)
                : result => result.ItsBssid;
            _groups = _scanResults.GroupBy(groupKey)
                .Select(group => (INetworkDataGroup)new NetworkDataGroup(group.Key))
                .ToList();
            RaisePropertyChanged(() => ItsGroups);
            _eventAggregator.GetEvent<NetworkDataGroupAvailableEvent>()
                .Publish(new NetworkDataGroupCollectionInfo(_groups.Count, _groups));
        }

        private void CloseDetails() {
            _selectedGroup = null;
            RaisePropertyChanged(() => ItsSelectedGroup);
            _eventAggregator.GetEvent<NetworkGroupDetailsClosedEvent>().Publish(EventArgs.Empty);
        }
    }
}
