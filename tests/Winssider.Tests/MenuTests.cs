/*
 * Drives the View and Wi-Fi menus through the items that the contributors put into the menu
 * service, and checks both directions. A click reaches the synchronizer or the adapter provider,
 * and a change made elsewhere moves the check marks. Click mimics WPF's order of toggling the
 * check and then running the command.
 */
using System.Collections.Generic;
using System.Linq;
using MetaGeek.AccessPointModel.Models;
using MetaGeek.Shared.Infrastructure.MenuManager;
using MetaGeek.Wifi;
using Microsoft.Practices.Prism.Events;
using NetworksPresenter.Events;
using NetworksPresenter.ViewModels;
using Winssider.Services.Menu;
using Winssider.ViewModels;
using Xunit;

namespace Winssider.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Single throws unless exactly one child has this header, so a missing or doubled item
        /// fails here.
        /// </summary>
        private static MGMenuItem Child(MGMenuItem parent, string header)
        {
            return parent.ItsChildren.Single(item => item.ItsHeader == header);
        }

        /// <summary>
        /// A click on a checkable item toggles its check before the command runs, as WPF does.
        /// </summary>
        private static void Click(MGMenuItem item)
        {
            // Because the flag flips first, a click on an item that is already checked reaches its
            // command unchecked, which the adapter test relies on.
            item.ItsCheckedFlag = !item.ItsCheckedFlag;
            item.ItsCommand.Execute(item.ItsCommandParameter);
        }

        [Fact]
        public void ViewMenuPicksTheGroupTypeAndFollowsPicksMadeElsewhere()
        {
            var container = Parts.Compose(typeof(GroupByMenuContributor), typeof(AppStateViewModel),
                typeof(NetworkAdaptersProvider), typeof(SelectedGroupTypeSynchronizer), typeof(MenuService));
            container.GetExportedValue<GroupByMenuContributor>().Handle();
            var synchronizer = container.GetExportedValue<SelectedGroupTypeSynchronizer>();
            var selections = new List<NetworkGroupTypeSelectionInfo>();
            // Subscribing after Handle counts only later selections, so Single below proves that
            // the Radio click published exactly once.
            container.GetExportedValue<IEventAggregator>().GetEvent<NetworkGroupTypeSelectedEvent>().Subscribe(selections.Add);
            MGMenuItem view = container.GetExportedValue<IMenuService>().ItsMenuItems.Single(item => item.ItsHeader == "View");
            MGMenuItem essid = Child(view, "Group by ESSID");
            MGMenuItem radio = Child(view, "Group by Radio");

            Assert.True(essid.ItsCheckedFlag);
            Assert.False(radio.ItsCheckedFlag);
            // No adapter yet: the state is NoNetworkAdaptersFound, which disables both.
            Assert.False(essid.ItsCommand.CanExecute(null));
            Assert.False(radio.ItsCommand.CanExecute(null));
            // An adapter and one filtered group give ApplicationReady, as AppStateTests shows, and
            // that enables both items.
            container.PublishAdapters("Wi-Fi");
            container.PublishGroups(1, "HomeNet");
            Assert.True(essid.ItsCommand.CanExecute(null));
            Assert.True(radio.ItsCommand.CanExecute(null));

            // Radio's command must pass Radio to the synchronizer, tagged as coming from the menu,
            // and clear the ESSID check so that the two stay exclusive.
            Click(radio);
            Assert.True(radio.ItsCheckedFlag);
            Assert.False(essid.ItsCheckedFlag);
            Assert.Equal(GroupType.Radio, synchronizer.ItsSelectedGroupType);
            Assert.Equal(GroupTypeSelectionSourceType.Menu, selections.Single().ItsSelectionSource);

            // A pick made outside the menu moves the checks back, so the menu follows picks that
            // it did not make.
            synchronizer.SynchronizeWithGroupType(GroupType.SSID, GroupTypeSelectionSourceType.GroupTypeSelector);
            Assert.True(essid.ItsCheckedFlag);
            Assert.False(radio.ItsCheckedFlag);
        }

        [Fact]
        public void WifiMenuListsTheAdaptersAndSelectsThePickedOne()
        {
            var container = Parts.Compose(typeof(WifiAdapterMenuContributor), typeof(NetworkAdaptersProvider), typeof(MenuService));
            container.GetExportedValue<WifiAdapterMenuContributor>().Handle();
            var provider = container.GetExportedValue<NetworkAdaptersProvider>();
            MGMenuItem wifi = container.GetExportedValue<IMenuService>().ItsMenuItems.Single(item => item.ItsHeader == "Wi-Fi");
            MGMenuItem placeholder = Assert.Single(wifi.ItsChildren);
            Assert.Equal("No Wi-Fi adapter connected", placeholder.ItsHeader);
            Assert.False(placeholder.ItsCommand.CanExecute(null));

            // The adapter is selected before the list arrives and before the subscription, so no
            // event from this step is counted. Once the list comes, Wi-Fi 2 is checked because it
            // matches this selection.
            provider.ItsSelectedNetworkAdapterInfo = new NetworkAdapterInfo("Wi-Fi 2");
            var selected = new List<NetworkAdapterInfo>();
            container.GetExportedValue<IEventAggregator>().GetEvent<NetworkAdapterSelectedEvent>().Subscribe(selected.Add);
            container.PublishAdapters("Wi-Fi", "Wi-Fi 2");
            Assert.Equal(new[] { "Wi-Fi", "Wi-Fi 2" }, wifi.ItsChildren.Select(item => item.ItsHeader));
            Assert.Equal(new[] { false, true }, wifi.ItsChildren.Select(item => item.ItsCheckedFlag));

            MGMenuItem first = wifi.ItsChildren[0];
            Click(first);
            // Assert.Equal passes with a new instance, so two NetworkAdapterInfo values with the
            // same name count as equal.
            Assert.Equal(new NetworkAdapterInfo("Wi-Fi"), provider.ItsSelectedNetworkAdapterInfo);
            Assert.Equal("Wi-Fi", selected.Single().ItsAdapterName);
            Assert.Equal(new[] { true, false }, wifi.ItsChildren.Select(item => item.ItsCheckedFlag));

            // Clicking the adapter that is already selected unchecks it first; the command must
            // check it again and publish nothing, because the selection does not change.
            Click(first);
            Assert.True(first.ItsCheckedFlag);
            Assert.Single(selected);

            container.PublishAdapters();
            Assert.Equal("No Wi-Fi adapter connected", Assert.Single(wifi.ItsChildren).ItsHeader);
        }
    }
}
