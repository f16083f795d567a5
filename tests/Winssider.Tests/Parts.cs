/*
 * Builds small MEF containers from only the part types that a test names, and feeds them the
 * adapter-list and group events. Compose comes first, because both extension methods fetch the
 * shared IEventAggregator from the container that it returns.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using MetaGeek.AccessPointModel.Events;
using MetaGeek.AccessPointModel.Interfaces;
using MetaGeek.AccessPointModel.Models;
using MetaGeek.Wifi;
using Microsoft.Practices.Prism.Events;
using NetworksPresenter.ViewModels;

namespace Winssider.Tests
{
    /// <summary>
    /// Composes the real part types as the program joins them, and publishes the events that the
    /// program's scan and presenter publish.
    /// </summary>
    internal static class Parts
    {
        internal static CompositionContainer Compose(params Type[] partTypes)
        {
            // TypeCatalog holds only the listed types, so each test must name every part that its
            // view models import.
            var container = new CompositionContainer(new TypeCatalog(partTypes));
            // One EventAggregator is added as a ready-made export, and every part importing
            // IEventAggregator shares this instance, as do the helpers below.
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            return container;
        }

        internal static void PublishAdapters(this CompositionContainer container, params string[] adapterNames)
        {
            // No names give an empty adapter list, which the tests use when every adapter is gone.
            container.GetExportedValue<IEventAggregator>().GetEvent<NetworkAdapterListUpdatedEvent>()
                .Publish(new NetworkAdapterListInfo(adapterNames.Select(name => new NetworkAdapterInfo(name)).ToList()));
        }

        internal static void PublishGroups(this CompositionContainer container, int fullCount, params string[] filteredGroupNames)
        {
            // fullCount is set apart from the names: PublishGroups(2) means two groups with none
            // left after filtering, while PublishGroups(1, "HomeNet") gives one of each.
            container.GetExportedValue<IEventAggregator>().GetEvent<NetworkDataGroupAvailableEvent>()
                .Publish(new NetworkDataGroupCollectionInfo(fullCount,
                    filteredGroupNames.Select(name => (INetworkDataGroup) new NetworkDataGroup(name)).ToList()));
        }
    }
}
