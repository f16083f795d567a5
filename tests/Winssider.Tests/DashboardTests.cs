/*
 * Checks that DashboardViewModel opens and closes its group details from the presenter's selection
 * and close events, and follows the group type that the synchronizer holds. Each test composes
 * only the dashboard and the synchronizer over a fresh event aggregator.
 */
using System;
using MetaGeek.AccessPointModel.Models;
using Microsoft.Practices.Prism.Events;
using NetworksPresenter.Events;
using NetworksPresenter.ViewModels;
using Winssider.ViewModels;
using Xunit;

namespace Winssider.Tests
{
    public class DashboardTests
    {
        [Fact]
        public void DetailsOpenOnAPickAndCloseOnCloseOrAClearedPick()
        {
            var container = Parts.Compose(typeof(DashboardViewModel), typeof(SelectedGroupTypeSynchronizer));
            var viewModel = container.GetExportedValue<DashboardViewModel>();
            var events = container.GetExportedValue<IEventAggregator>();

            events.GetEvent<NetworkGroupSelectedEvent>().Publish(new NetworkDataGroup("HomeNet"));
            Assert.True(viewModel.ItsNetworkDataGroupSelectedFlag);
            events.GetEvent<NetworkGroupDetailsClosedEvent>().Publish(EventArgs.Empty);
            Assert.False(viewModel.ItsNetworkDataGroupSelectedFlag);

            events.GetEvent<NetworkGroupSelectedEvent>().Publish(new NetworkDataGroup("HomeNet"));
            // A null pick, which the table sends when its selection is cleared, must close the
            // details just as the close event does.
            events.GetEvent<NetworkGroupSelectedEvent>().Publish(null);
            Assert.False(viewModel.ItsNetworkDataGroupSelectedFlag);
        }

        [Fact]
        public void GroupTypeFollowsTheSelection()
        {
            var container = Parts.Compose(typeof(DashboardViewModel), typeof(SelectedGroupTypeSynchronizer));
            var viewModel = container.GetExportedValue<DashboardViewModel>();
            Assert.Equal(GroupType.SSID, viewModel.ItsNetworkDataGroupType);

            // The synchronizer stores Radio and publishes only because it differs from the stored
            // type, so the dashboard has to pick up a change it was not told about directly.
            container.GetExportedValue<SelectedGroupTypeSynchronizer>()
                .SynchronizeWithGroupType(GroupType.Radio, GroupTypeSelectionSourceType.GroupTypeSelector);
            Assert.Equal(GroupType.Radio, viewModel.ItsNetworkDataGroupType);
        }
    }
}
