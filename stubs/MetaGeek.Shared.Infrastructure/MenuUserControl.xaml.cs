// Stand-in for the vendor's menu view; MenuBootstrapper puts it in MenuContentRegion.
namespace MetaGeek.Shared.Infrastructure.MenuManager {
    using System.ComponentModel.Composition;
    using System.Windows.Controls;

    [Export]
    public partial class MenuUserControl : UserControl {
        [ImportingConstructor]
        public MenuUserControl(IMenuService menuService) {
            InitializeComponent();
            DataContext = menuService;
        }
    }
}
