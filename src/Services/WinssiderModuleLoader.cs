namespace Winssider.Services {
    using MetaGeek.Shared.Infrastructure.Bootup;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Implementation of <see cref="IModuleLoader"/> to determine
    /// the modules to be loaded for this particular application.
    /// </summary>
    [Export(typeof(IModuleLoader))]
    public class WinssiderModuleLoader : IModuleLoader {
        /// <summary>
        /// Returns true for every module attribute, so every discovered module loads.
        /// </summary>
        public bool ShouldLoadModuleWithAttribute(MetaGeekModuleAttribute attribute) {
            // our module loader doesn't need any special characteristics - Winssider loads every module that
            // we've imported
            return true;
        }
    }
}
