namespace Winssider.Models {
    using System.ComponentModel.Composition;
    using System.Drawing;

    using MetaGeek.Shared.Infrastructure.Helpers;

    using Winssider.Properties;

    /// <summary>
    /// Supplies the icon, update image and shell style that the shared infrastructure requests
    /// through ApplicationInformationBase.
    /// </summary>
    [Export(typeof (ApplicationInformationBase))]
    public class WinssiderApplicationInformation : ApplicationInformationBase {

        public override Icon GetUpdateWindowIcon() {
            return Resources.logo_favicon;
        }

        /// <summary>
        /// false selects the single-content shell, which matches DashboardView going into
        /// NoTabMainContentRegion.
        /// </summary>
        public override bool UseTabbedShell() {
            return false;
        }

        /// <summary>
        /// Returns the new Bitmap that the resource reader makes on each call; the caller owns it and should dispose it.
        /// </summary>
        public override Image GetUpdateAppImage() {
            return Resources.icon;
        }
    }
}
