/*
 * Builds a "Wi-Fi" menu that lists network adapters as checkable items, with the provider's
 * current adapter checked, or a disabled placeholder when there are none. Handle registers the top
 * item, adds the placeholder and subscribes to adapter-list updates, and each update clears and
 * rebuilds the children. Choosing an adapter writes it to the provider and moves the check mark,
 * which is tracked through itsSelectedAdapterMGMenuItem.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using MetaGeek.Shared.Infrastructure.MenuManager;
using MetaGeek.Wifi;

namespace Winssider.Services.Menu
{
    [Export(typeof(WifiAdapterMenuContributor))]
    [Export(typeof(IMenuItemHandler))]
    internal class WifiAdapterMenuContributor : IMenuItemHandler
    {
        private readonly IEventAggregator itsEventAggregator;
        private MGMenuItem itsWifiAdaptersMenu;

        [Import]
        IMenuService itsMenuService;

        [Import]
        NetworkAdaptersProvider itsNetworkAdaptersProvider;
        /// <summary>
        /// This stays null when no listed adapter equals the provider's selection, and it is also
        /// cleared whenever the list is rebuilt.
        /// </summary>
        private MGMenuItem itsSelectedAdapterMGMenuItem;

        [ImportingConstructor]
        internal WifiAdapterMenuContributor(IEventAggregator eventAggregator)
        {
            itsEventAggregator = eventAggregator;
        }

        #region IMenuItemHandler

        public void Handle()
        {
            itsWifiAdaptersMenu = new MGMenuItem("Wi-Fi", 3);

            itsMenuService.Register(itsWifiAdaptersMenu);

            showDefaultMenuItems();

            itsEventAggregator.GetEvent<NetworkAdapterListUpdatedEvent>().Subscribe(OnItsNetworkAdaptersListUpdated);
        }

        #endregion

        private void OnItsNetworkAdaptersListUpdated(NetworkAdapterListInfo info)
        {
            // The reference is reset before rebuilding, so a later selection never unchecks an
            // item from the discarded list.
            itsSelectedAdapterMGMenuItem = null;
            itsWifiAdaptersMenu.ItsChildren.Clear();
            // Refresh is called on the emptied menu before any new children are registered.
            itsMenuService.Refresh(itsWifiAdaptersMenu);

            if (info.ItsNetworkAdapters.Count > 0)
            {
                showNetworkAdapterMenuItems(info.ItsNetworkAdapters);
            }
            else
            {
                showDefaultMenuItems();
            }
        }

        private void showDefaultMenuItems()
        {
            // The second argument is the current child count, which is 0 here, both right after
            // Handle and after a rebuild clears the list.
            MGMenuItem defaultMenu = new MGMenuItem("No Wi-Fi adapter connected", itsWifiAdaptersMenu.ItsChildren.Count)
                                     {
                                         ItsCommand =
                                             new DelegateCommand(DoNothing, () => (false))
                                     };
            itsMenuService.Register(defaultMenu, itsWifiAdaptersMenu);
        }

        private void showNetworkAdapterMenuItems(ReadOnlyCollection<NetworkAdapterInfo> adapterInfos)
        {
            // Post-decrement hands out descending values: with 3 adapters, the first gets 4, the
            // second 3 and the third 2.
            int sortPosition = adapterInfos.Count + 1;
            foreach (NetworkAdapterInfo item in adapterInfos)
            {
                MGMenuItem networkAdapterMGMenuItem = new MGMenuItem(item.ItsAdapterName, sortPosition--)
                                                      {
                                                          ItsCheckableFlag = true,
                                                          ItsCheckedFlag =
                                                              item.Equals(itsNetworkAdaptersProvider.ItsSelectedNetworkAdapterInfo),
                                                          ItsCommand =
                                                              new DelegateCommand<AdapterMenuEntry>(ChangeSelectedAdapter)
                                                      };
                // The parameter is set after construction because it has to reference the menu
                // item itself.
                networkAdapterMGMenuItem.ItsCommandParameter = new AdapterMenuEntry(networkAdapterMGMenuItem, item);
                itsMenuService.Register(networkAdapterMGMenuItem, itsWifiAdaptersMenu);

                if (networkAdapterMGMenuItem.ItsCheckedFlag)
                    itsSelectedAdapterMGMenuItem = networkAdapterMGMenuItem;
            }
        }

        private void ChangeSelectedAdapter(AdapterMenuEntry parameter)
        {
            // Choosing the item that is already selected only forces its check back on and
            // returns, without touching the provider.
            if (parameter.menuItem.Equals(itsSelectedAdapterMGMenuItem))
            {
                parameter.menuItem.ItsCheckedFlag = true;
                return;
            }
            // The previous check is cleared only if one exists, because this field is null when
            // nothing was selected.
            if (itsSelectedAdapterMGMenuItem != null) itsSelectedAdapterMGMenuItem.ItsCheckedFlag = false;
            itsNetworkAdaptersProvider.ItsSelectedNetworkAdapterInfo = parameter.networkAdapterInfo;
            itsSelectedAdapterMGMenuItem = parameter.menuItem;
        }

        private static void DoNothing()
        {
        }

        /// <summary>
        /// Pairs a menu item with its adapter, so that a single command parameter lets the handler
        /// update both the provider and the check marks.
        /// </summary>
        private class AdapterMenuEntry
        {
            internal readonly NetworkAdapterInfo networkAdapterInfo;
            internal readonly MGMenuItem menuItem;

            public AdapterMenuEntry(MGMenuItem menuItem, NetworkAdapterInfo networkAdapterInfo)
            {
                this.menuItem = menuItem;
                this.networkAdapterInfo = networkAdapterInfo;
            }
        }
    }
}
