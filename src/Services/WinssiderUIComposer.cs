/*
 * Places views into Prism regions. SetUpViews puts the dashboard and its graph, table and group
 * views into fixed regions once, then places the app-state view for the current state. After that,
 * each AppStateChangedEvent moves the single shared AppStateView between the normal and full
 * content regions, or takes it out of both. Because it is one instance, the view is always removed
 * from the other region before it is set up in its new one.
 */
namespace Winssider.Services {
    using System.ComponentModel.Composition;
    using MetaGeek.Inssider.Infrastructure.Events;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Regions;
    using MetaGeek.Shared.Infrastructure.Helpers;
    using NetworksPresenter.Views;
    using Winssider.Views;
    using Winssider.ViewModels;
    using ViewManager = MetaGeek.Shared.Infrastructure.Helpers.ViewManager;

    [Export]
    public class WinssiderUIComposer {

        private readonly IEventAggregator _eventAggregator;

        [ImportingConstructor]
        public WinssiderUIComposer(IEventAggregator eventAggregator) {
            _eventAggregator = eventAggregator;
            // Handled on the UI thread because regions and their WPF views may only be changed on
            // that thread.
            _eventAggregator.GetEvent<AppStateChangedEvent>().Subscribe(OnAppStateChanged, ThreadOption.UIThread);
        }

        private void OnAppStateChanged(AppStateType newState) {
            RegenerateAndWireUpViewStates(newState);
        }

        private void RegenerateAndWireUpViewStates(AppStateType appState) {
            // Error, Filter and Welcome show no state view. Summary and AccessPointList show it in
            // the full content region. Every other state shows it in the normal content region.
            switch (appState) {
                case AppStateType.Error:
                case AppStateType.Filter:
                case AppStateType.Welcome:
                    RemoveRegionViewIfPresent("ApplicationStateContentRegion");
                    RemoveRegionViewIfPresent("ApplicationStateFullContentRegion");
                    break;
                case AppStateType.Summary:
                case AppStateType.AccessPointList:
                    RemoveRegionViewIfPresent("ApplicationStateContentRegion");
                    ViewManager.SetUpView(_regionManager, "ApplicationStateFullContentRegion", _appStateView, true);
                    break;
                default:
                    RemoveRegionViewIfPresent("ApplicationStateFullContentRegion");
                    ViewManager.SetUpView(_regionManager, "ApplicationStateContentRegion", _appStateView, true);
                    break;
            }
        }

        private void RemoveRegionViewIfPresent(string regionName) {
            // The named region must already be registered with the region manager.
            IRegion region = _regionManager.Regions[regionName];
            // The Contains check keeps Deactivate and Remove from being called for a view the
            // region does not hold, so calling this for an empty region does nothing.
            if (region.Views.Contains(_appStateView)) {
                region.Deactivate(_appStateView);
                region.Remove(_appStateView);
            }
        }

        [Import]
        private AppStateView _appStateView;

        /// <summary>
        /// Used only to read the initial state in SetUpViews.
        /// </summary>
        [Import]
        private AppStateViewModel _appStateViewModel;

        [Import]
        private DashboardView _dashboardView;

        [Import]
        private FiveGhzView _fiveGhzView;

        [Import]
        private GroupDetailsHeaderView _groupDetailsHeaderView;

        [Import]
        private GroupMembersTableView _groupMembersTableView;

        [Import]
        private GroupSummaryView _groupSummaryView;

        [Import]
        private GroupTableView _groupTableView;

        [Import]
        private GroupTypeSelectorView _groupTypeSelectorView;

        [Import]
        private RadioRssiOverTimeView _radioRssiOverTimeView;

        [Import]
        private IRegionManager _regionManager;

        [Import]
        private TwoGhzView _twoGhzView;

        /// <summary>
        /// Each view is placed once. The same instances stay in their regions for the life of the
        /// composer.
        /// </summary>
        internal void SetUpViews() {

            ViewManager.SetUpView(_regionManager, "NoTabMainContentRegion", _dashboardView, false);

            ViewManager.SetUpView(_regionManager, "TwoGhzGraphContentRegion", _twoGhzView, false);
            ViewManager.SetUpView(_regionManager, "FiveGhzGraphContentRegion", _fiveGhzView, false);
            ViewManager.SetUpView(_regionManager, "GroupDetailsHeaderContentRegion", _groupDetailsHeaderView, false);
            ViewManager.SetUpView(_regionManager, "GroupTableContentRegion", _groupTableView, false);
            ViewManager.SetUpView(_regionManager, "GroupSummaryContentRegion", _groupSummaryView, false);
            ViewManager.SetUpView(_regionManager, "GroupMembersTableContentRegion", _groupMembersTableView, false);
            ViewManager.SetUpView(_regionManager, "GroupTimegraphContentRegion", _radioRssiOverTimeView, false);
            ViewManager.SetUpView(_regionManager, "GroupTypeSelectorContentRegion", _groupTypeSelectorView, false);

            // set initial content
            RegenerateAndWireUpViewStates(_appStateViewModel.ItsState);
        }
    }
}
