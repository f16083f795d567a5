// Stand-in for the vendor's access point model: the network data groups and their event.
namespace MetaGeek.AccessPointModel {
    using MetaGeek.Shared.Infrastructure.Bootup;
    using Microsoft.Practices.Prism.Modularity;

    [MetaGeekModule(typeof(AccessPointModelModuleDefinition), Guid = "3C0F4E8A-5D2B-4E61-9A57-2B8E0D6C41A1")]
    public class AccessPointModelModuleDefinition : IModule {
        /// <summary>
        /// The model's types need no start; NetworksPresenter builds the groups.
        /// </summary>
        public void Initialize() {
        }
    }
}

namespace MetaGeek.AccessPointModel.Models {
    using System.Collections.Generic;
    using MetaGeek.AccessPointModel.Interfaces;

    public enum GroupType {
        SSID,
        Radio
    }

    public class NetworkDataGroupCollectionInfo {
        public NetworkDataGroupCollectionInfo(int fullCollectionCount, IEnumerable<INetworkDataGroup> filteredCollection) {
            ItsFullCollectionCount = fullCollectionCount;
            ItsFilteredCollection = filteredCollection;
        }

        public int ItsFullCollectionCount { get; private set; }

        public IEnumerable<INetworkDataGroup> ItsFilteredCollection { get; private set; }
    }
}

namespace MetaGeek.AccessPointModel.Interfaces {
    public interface INetworkDataGroup {
        string ItsName { get; }
    }
}

namespace MetaGeek.AccessPointModel.Events {
    using MetaGeek.AccessPointModel.Models;
    using Microsoft.Practices.Prism.Events;

    public class NetworkDataGroupAvailableEvent : CompositePresentationEvent<NetworkDataGroupCollectionInfo> {
    }
}
