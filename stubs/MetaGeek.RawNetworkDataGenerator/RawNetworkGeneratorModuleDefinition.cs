// Stand-in for the vendor's raw network data module; the simulated scan in MetaGeek.Wifi hands
// its rows straight to NetworksPresenter, so this module has nothing to start.
namespace MetaGeek.RawNetworkDataGenerator {
    using MetaGeek.Shared.Infrastructure.Bootup;
    using Microsoft.Practices.Prism.Modularity;

    [MetaGeekModule(typeof(RawNetworkGeneratorModuleDefinition), Guid = "5A9D3E71-2C4B-4D8F-B6E0-9F1C7A2D4E53")]
    public class RawNetworkGeneratorModuleDefinition : IModule {
        public void Initialize() {
        }
    }
}
