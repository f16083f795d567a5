// Stand-in for the vendor's menu manager: the menu's items, the service that places them by sort
// position (a higher position stands first), and the factory of the Help menu and separators.
namespace MetaGeek.Shared.Infrastructure.MenuManager {
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows.Input;
    using Microsoft.Practices.Prism.ViewModel;

    public class MGMenuItem : NotificationObject {
        private bool _checkedFlag;

        public MGMenuItem(string header, int sortPosition) {
            ItsHeader = header;
            ItsSortPosition = sortPosition;
            ItsChildren = new ObservableCollection<MGMenuItem>();
        }

        public string ItsHeader { get; private set; }

        public int ItsSortPosition { get; private set; }

        public ObservableCollection<MGMenuItem> ItsChildren { get; private set; }

        public ICommand ItsCommand { get; set; }

        public object ItsCommandParameter { get; set; }

        public bool ItsCheckableFlag { get; set; }

        public bool ItsSeparatorFlag { get; internal set; }

        public bool ItsCheckedFlag {
            get { return _checkedFlag; }
            set {
                if (value == _checkedFlag) {
                    return;
                }
                _checkedFlag = value;
                RaisePropertyChanged(() => ItsCheckedFlag);
            }
        }
    }

    public interface IMenuService {
        MGMenuFactory ItsMenuFactory { get; }
        ObservableCollection<MGMenuItem> ItsMenuItems { get; }
        void Register(MGMenuItem item);
        void Register(MGMenuItem item, MGMenuItem parent);
        void Refresh(MGMenuItem item);
    }

    public class MGMenuFactory {
        public MGMenuFactory() {
            HelpMenuItem = new MGMenuItem("Help", 0);
        }

        public MGMenuItem HelpMenuItem { get; private set; }

        public MGMenuItem CreateSeparator(int sortPosition) {
            return new MGMenuItem(string.Empty, sortPosition) { ItsSeparatorFlag = true };
        }
    }

    [Export(typeof(IMenuService))]
    public class MenuService : IMenuService {
        public MenuService() {
            ItsMenuFactory = new MGMenuFactory();
            ItsMenuItems = new ObservableCollection<MGMenuItem>();
            Register(ItsMenuFactory.HelpMenuItem);
        }

        public MGMenuFactory ItsMenuFactory { get; private set; }

        public ObservableCollection<MGMenuItem> ItsMenuItems { get; private set; }

        public void Register(MGMenuItem item) {
            InsertBySortPosition(ItsMenuItems, item);
        }

        public void Register(MGMenuItem item, MGMenuItem parent) {
            InsertBySortPosition(parent.ItsChildren, item);
        }

        /// <summary>
        /// Puts the item's children back in sort order after they were changed directly.
        /// </summary>
        public void Refresh(MGMenuItem item) {
            MGMenuItem[] sorted = item.ItsChildren.OrderByDescending(child => child.ItsSortPosition).ToArray();
            for (int index = 0; index < sorted.Length; index++) {
                item.ItsChildren.Move(item.ItsChildren.IndexOf(sorted[index]), index);
            }
        }

        /// <summary>
        /// An item goes after those of the same position that were registered before it.
        /// </summary>
        private static void InsertBySortPosition(ObservableCollection<MGMenuItem> items, MGMenuItem item) {
            int index = 0;
            while (index < items.Count && items[index].ItsSortPosition >= item.ItsSortPosition) {
                index++;
            }
            items.Insert(index, item);
        }
    }
}
