/*
 * Checks that AppStateViewModel, composed with the adapter provider over a fresh event aggregator,
 * takes its state and message from the latest adapter list and group counts. AppStateChangedEvent
 * must be published once for each change of state and not for the starting state.
 */
using System.Collections.Generic;
using MetaGeek.Inssider.Infrastructure.Events;
using MetaGeek.Wifi;
using Microsoft.Practices.Prism.Events;
using Winssider.ViewModels;
using Xunit;

namespace Winssider.Tests
{
    public class AppStateTests
    {
        [Fact]
        public void StateFollowsTheAdapterListAndTheNetworkData()
        {
            var container = Parts.Compose(typeof(AppStateViewModel), typeof(NetworkAdaptersProvider));
            var viewModel = container.GetExportedValue<AppStateViewModel>();
            var published = new List<AppStateType>();
            container.GetExportedValue<IEventAggregator>().GetEvent<AppStateChangedEvent>().Subscribe(published.Add);

            Assert.Equal(AppStateType.NoAdapter, viewModel.ItsState);
            Assert.Equal("No Wi-Fi Adapters Detected", viewModel.ItsMessage);

            // Groups arrive with no adapter listed, and the state must stay NoAdapter: having no
            // adapter outweighs any group count.
            container.PublishGroups(1, "HomeNet");
            Assert.Equal(AppStateType.NoAdapter, viewModel.ItsState);

            container.PublishAdapters("Wi-Fi");
            container.PublishGroups(0);
            Assert.Equal(AppStateType.WaitingForData, viewModel.ItsState);
            Assert.Equal("Waiting for Wi-Fi data", viewModel.ItsMessage);

            // A full count of 2 with no filtered group means data exists but none passes the
            // filter.
            container.PublishGroups(2);
            Assert.Equal(AppStateType.AllDataFilteredOut, viewModel.ItsState);
            Assert.Equal("All Wi-Fi Data Filtered Out", viewModel.ItsMessage);

            container.PublishGroups(2, "HomeNet");
            Assert.Equal(AppStateType.ApplicationReady, viewModel.ItsState);
            Assert.Equal(string.Empty, viewModel.ItsMessage);

            // An empty adapter list goes back to NoAdapter, even though the last groups included
            // HomeNet.
            container.PublishAdapters();
            Assert.Equal(AppStateType.NoAdapter, viewModel.ItsState);
            Assert.Equal("No Wi-Fi Adapters Detected", viewModel.ItsMessage);
            // Neither the starting NoAdapter nor the unchanged NoAdapter after the early groups is
            // in the list, so only real changes are published.
            Assert.Equal(new List<AppStateType> {
                AppStateType.WaitingForData, AppStateType.AllDataFilteredOut, AppStateType.ApplicationReady, AppStateType.NoAdapter
            }, published);
        }
    }
}
