/*
 * Adds a View menu with two checkable items that group networks by radio or by ESSID. The items
 * are disabled while no network adapter is found, and their checks stay in step with group choices
 * made elsewhere. Handle must run first: it caches the app state, builds both items and only then
 * subscribes, because the event handlers use the item fields. Clicking an item sets both checks
 * locally and passes the choice to the synchronizer, tagged as coming from the menu.
 */
using System.ComponentModel.Composition;
using NetworksPresenter.Events;
using NetworksPresenter.ViewModels;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using MetaGeek.Shared.Infrastructure.MenuManager;
using MetaGeek.Inssider.Infrastructure.Events;
using Winssider.ViewModels;
using MetaGeek.AccessPointModel.Models;

namespace Winssider.Services.Menu
{
    [Export(typeof (IMenuItemHandler))]
    [Export(typeof (GroupByMenuContributor))]
    internal class GroupByMenuContributor : IMenuItemHandler
    {
        /// <summary>
        /// This cached state is read by both commands' can-execute lambdas, and the
        /// AppStateChangedEvent handler keeps it current.
        /// </summary>
        private AppStateType appState;
        private readonly IEventAggregator itsEventAggregator;
        private MGMenuItem groupByESSID;
        private MGMenuItem groupByRadio;

        [Import] 
        IMenuService itsMenuService;

        [Import] 
        AppStateViewModel itsAppStateViewModel;

        [Import] 
        private SelectedGroupTypeSynchronizer itsSelectedGroupTypeSynchronizer;

        [ImportingConstructor]
        internal GroupByMenuContributor(IEventAggregator eventAggregator)
        {
            itsEventAggregator = eventAggregator;
        }

        #region IMenuItemHandler

        public void Handle()
        {
            // The state is read before the commands are built, so their first can-execute check
            // sees the real state rather than the enum default.
            appState = itsAppStateViewModel.ItsState;
            createMenu();
            // Subscribing after createMenu matters: both handlers dereference groupByESSID and
            // groupByRadio, which are still null until the menu is built.
            subscribeToEvents();
        }

        #endregion

        private void subscribeToEvents()
        {
            itsEventAggregator
                .GetEvent<NetworkGroupTypeSelectedEvent>()
                .Subscribe(OnGroupTypeSelectedStatusChangedEvent);
            itsEventAggregator
                .GetEvent<AppStateChangedEvent>()
                .Subscribe(OnAppStateUpdatedEvent);
        }

        private void OnAppStateUpdatedEvent(AppStateType state)
        {
            // Without raising CanExecuteChanged, the bound menu items would keep their old enabled
            // state after the adapter state changes.
            appState = state;
            ((DelegateCommand) groupByESSID.ItsCommand).RaiseCanExecuteChanged();
            ((DelegateCommand) groupByRadio.ItsCommand).RaiseCanExecuteChanged();
        }

        private void OnGroupTypeSelectedStatusChangedEvent(NetworkGroupTypeSelectionInfo info)
        {
            GroupType groupType = info.ItsGroupType;
            // Any group type other than SSID or Radio leaves both items unchecked.
            groupByESSID.ItsCheckedFlag = groupType == GroupType.SSID;
            groupByRadio.ItsCheckedFlag = groupType == GroupType.Radio;
        }

        private void selectGroupByESSID()
        {
            groupByRadio.ItsCheckedFlag = false;
            groupByESSID.ItsCheckedFlag = true;
            itsSelectedGroupTypeSynchronizer.SynchronizeWithGroupType(GroupType.SSID, GroupTypeSelectionSourceType.Menu);
        }

        private void selectGroupByRadio()
        {
            groupByRadio.ItsCheckedFlag = true;
            groupByESSID.ItsCheckedFlag = false;
            itsSelectedGroupTypeSynchronizer.SynchronizeWithGroupType(GroupType.Radio, GroupTypeSelectionSourceType.Menu);
        }

        private void createMenu()
        {
            // The initial check marks come from the synchronizer's current selection, so the menu
            // matches whatever was chosen before it was built.
            GroupType groupType = itsSelectedGroupTypeSynchronizer.ItsSelectedGroupType;
            MGMenuItem view = new MGMenuItem("View", 4);
            groupByRadio = new MGMenuItem("Group by Radio", 10)
                           {
                               ItsCheckableFlag = true,
                               ItsCheckedFlag = (groupType == GroupType.Radio),
                               ItsCommand = new DelegateCommand(selectGroupByRadio, () => (appState != AppStateType.NoNetworkAdaptersFound))
                           };
            groupByESSID = new MGMenuItem("Group by ESSID", 9)
                           {
                               ItsCheckableFlag = true,
                               ItsCheckedFlag = (groupType == GroupType.SSID),
                               ItsCommand = new DelegateCommand(selectGroupByESSID, () => (appState != AppStateType.NoNetworkAdaptersFound))
                           };

            // The View item is registered with no parent, and both grouping items are then
            // registered under it.
            itsMenuService.Register(view);
            itsMenuService.Register(groupByRadio, view);
            itsMenuService.Register(groupByESSID, view);
        }
    }
}
