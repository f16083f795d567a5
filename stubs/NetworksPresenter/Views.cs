// Stand-ins for the vendor's network views. The graph, summary and members views are drawn by a
// renderer that is not rebuilt here, so they stay blank.
namespace NetworksPresenter.Views {
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using MetaGeek.AccessPointModel.Models;
    using NetworksPresenter.ViewModels;

    /// <summary>
    /// Lists the groups; a pick selects the group.
    /// </summary>
    [Export]
    public class GroupTableView : UserControl {
        [ImportingConstructor]
        public GroupTableView(NetworkGroupsViewModel viewModel) {
            DataContext = viewModel;
            var groups = new ListBox { DisplayMemberPath = "ItsName" };
            groups.SetBinding(ItemsControl.ItemsSourceProperty, "ItsGroups");
            groups.SetBinding(Selector.SelectedItemProperty, "ItsSelectedGroup");
            Content = groups;
        }
    }

    /// <summary>
    /// Names the picked group; Close closes the details.
    /// </summary>
    [Export]
    public class GroupDetailsHeaderView : UserControl {
        [ImportingConstructor]
        public GroupDetailsHeaderView(NetworkGroupsViewModel viewModel) {
            DataContext = viewModel;
            var close = new Button { Content = "Close", Padding = new Thickness(10, 2, 10, 2), Command = viewModel.ItsCloseDetailsCommand };
            DockPanel.SetDock(close, Dock.Right);
            var name = new TextBlock { FontWeight = FontWeights.Bold, VerticalAlignment = VerticalAlignment.Center };
            name.SetBinding(TextBlock.TextProperty, "ItsSelectedGroup.ItsName");
            Content = new DockPanel { Children = { close, name } };
        }
    }

    /// <summary>
    /// Picks the group type through the synchronizer, and follows picks made elsewhere.
    /// </summary>
    [Export]
    public class GroupTypeSelectorView : UserControl {
        [ImportingConstructor]
        public GroupTypeSelectorView(NetworkGroupsViewModel viewModel) {
            DataContext = viewModel;
            var selector = new ComboBox { ItemsSource = Enum.GetValues(typeof(GroupType)), HorizontalAlignment = HorizontalAlignment.Left };
            selector.SetBinding(Selector.SelectedItemProperty, "ItsGroupType");
            Content = selector;
        }
    }

    [Export]
    public class TwoGhzView : UserControl {
    }

    [Export]
    public class FiveGhzView : UserControl {
    }

    [Export]
    public class GroupSummaryView : UserControl {
    }

    [Export]
    public class GroupMembersTableView : UserControl {
    }

    [Export]
    public class RadioRssiOverTimeView : UserControl {
    }
}
