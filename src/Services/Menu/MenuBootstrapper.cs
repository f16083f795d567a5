/*
 * MEF builds this class, and once its imports are satisfied it places the menu control in
 * "MenuContentRegion". It then calls Handle on each exported IMenuItemHandler in enumeration
 * order, so that each contributor registers its own items.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Regions;
using MetaGeek.Shared.Infrastructure.Helpers;
using MetaGeek.Shared.Infrastructure.MenuManager;

namespace Winssider.Services.Menu
{
    [Export]
    class MenuBootstrapper : IPartImportsSatisfiedNotification
    {
        [Import] 
        private MenuUserControl itsMenuUserControl;

        [Import]
        private IRegionManager itsRegionManager;

        [ImportMany] 
        private IEnumerable<IMenuItemHandler> itsMenuActions;

        #region Implementation of IPartImportsSatisfiedNotification

        public void OnImportsSatisfied()
        {
            // The menu view is placed in its region before any contributor registers items.
            ViewManager.SetUpView(itsRegionManager, "MenuContentRegion", itsMenuUserControl, false);

            foreach (IMenuItemHandler item in itsMenuActions)
            {
                item.Handle();
            }
        }

        #endregion
    }
}
