/*
 * Code-behind for the dashboard. It animates the details column open and closed when
 * DetailsVisibilityFlag changes. When a network group type is selected, it overlays a fading
 * snapshot of the primary content. Opening sets the group table column to 2.5 star and grows the
 * details column to 7 star over 300 ms. Closing shrinks it to 0 over 100 ms and restores the table
 * column's width from XAML. Starting a close suppresses the snapshot fade until the close
 * animation completes.
 */
namespace Winssider.Views {
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Practices.Prism.Events;
    using MetaGeek.Shared.Infrastructure.Helpers;
    using NetworksPresenter.Events;
    using NetworksPresenter.ViewModels;
    using Winssider.Helpers;

    /// <summary>
    /// Interaction logic for DashboardView.xaml
    /// </summary>
    [Export]
    public partial class DashboardView : UserControl, IPartImportsSatisfiedNotification, IDisposable {

        /// <summary>
        /// Read from the XAML right after InitializeComponent, before any visibility change can
        /// alter the column.
        /// </summary>
        private double _defaultGroupTableColumnWidth;
        private GridLengthAnimation _detailsCloseAnimation;
        private GridLengthAnimation _detailsOpenAnimation;

        [Import]
        private IEventAggregator _eventAggregator;

        /// <summary>
        /// Set to true when a close begins and cleared by the close animation's Completed handler.
        /// </summary>
        private bool _skipFakeScreenAnimation;

        /// <summary>
        /// Import-only setter. MEF injects the view model and it becomes the DataContext.
        /// </summary>
        [Import]
        private Winssider.ViewModels.DashboardViewModel ItsViewModel {
            set { DataContext = value; }
        }


        /// <summary>
        /// The metadata callback runs on every change of the flag and forwards it to the instance
        /// method.
        /// </summary>
        public static readonly DependencyProperty DetailsVisibilityFlagProperty = DependencyProperty.Register(
            "DetailsVisibilityFlag",
            typeof (bool),
            typeof (DashboardView),
            new FrameworkPropertyMetadata(OnDetailsVisibilityChanged));

        public bool DetailsVisibilityFlag {
            get { return (bool) GetValue(DetailsVisibilityFlagProperty); }
            set { SetValue(DetailsVisibilityFlagProperty, value); }
        }

        public DashboardView() {
            InitializeComponent();
            CalculateDefaultGroupTableWidth();
            InitializeDetailsAnimation();
            SubscribeToAnimationEvents();
        }

        public void Dispose() {
            UnsubscribeFromAnimationEvents();
        }

        private static void OnDetailsVisibilityChanged(
            DependencyObject dependencyObject,
            DependencyPropertyChangedEventArgs eventArgs) {
            DashboardView dashboardView = (DashboardView)dependencyObject;
            dashboardView.OnDetailsVisibilityChanged();
        }

        private void OnDetailsVisibilityChanged() {
            if (DetailsVisibilityFlag) {
                GroupTableColumn.Width = new GridLength(2.5, GridUnitType.Star);
                // GridLengthAnimation uses only From's Value of 0, so the column grows from 0 to 7
                // star, reaching 3.5 star at the midpoint. By default the animated value holds at
                // the end, so the width stays at 7 star until the next animation replaces it.
                DetailsColumn.BeginAnimation(ColumnDefinition.WidthProperty, _detailsOpenAnimation);
            }
            else {
                // Skip the fake screen animation because it's unnecessary here, as the details
                // change with some new data is about to be available - in this case don't the user
                // experience against a beautiful animation (the animation isn't slow, but the data
                // coming back in needs to be progressive)
                _skipFakeScreenAnimation = true;

                DetailsColumn.BeginAnimation(ColumnDefinition.WidthProperty, _detailsCloseAnimation);
                // The table width is restored right away while the details column is still
                // shrinking.
                GroupTableColumn.Width = new GridLength(_defaultGroupTableColumnWidth, GridUnitType.Star);
            }
        }

        private void FadeOutPrimaryContentToShowFakeNewContent() {
            if (_skipFakeScreenAnimation) {
                return;
            }

            // Captures the primary content at its current render size into the overlay image. The
            // callback passed below collapses the overlay again after the 500 ms fade.
            PrimaryContentFakeScreen.Source = BitmapHelpers.ToBitmapSource(PrimaryContent, PrimaryContent.RenderSize);
            PrimaryContentFakeScreen.Visibility = Visibility.Visible;

            BitmapHelpers.FadeAnimate(
                PrimaryContentFakeScreen,
                TimeSpan.FromMilliseconds(500),
                delegate {
                    PrimaryContentFakeScreen.Visibility = Visibility.Collapsed;
                });
        }

        private void CalculateDefaultGroupTableWidth() {
            // We'll keep the original size for when we need to drop back to it
            _defaultGroupTableColumnWidth = GroupTableColumn.Width.Value;
        }

        /// <summary>
        /// The open animation takes 300 ms and the close takes 100 ms. The short close keeps the
        /// suppression window for the snapshot fade brief.
        /// </summary>
        private void InitializeDetailsAnimation() {
            _detailsOpenAnimation = new GridLengthAnimation {
                From = new GridLength(0, GridUnitType.Auto),
                To = new GridLength(7, GridUnitType.Star),
                Duration = TimeSpan.FromMilliseconds(300),
            };

            _detailsCloseAnimation = new GridLengthAnimation {
                From = new GridLength(7, GridUnitType.Star),
                To = new GridLength(0, GridUnitType.Star),
                Duration = TimeSpan.FromMilliseconds(100),
            };
        }

        private void SubscribeToAnimationEvents() {
            // Only the close animation has a Completed handler, because only closing sets the
            // suppression flag.
            _detailsCloseAnimation.Completed += DetailsCloseAnimation_Closed;
        }

        private void UnsubscribeFromAnimationEvents() {
            _detailsCloseAnimation.Completed -= DetailsCloseAnimation_Closed;
        }

        private void DetailsCloseAnimation_Closed(object sender, EventArgs e) {
            _skipFakeScreenAnimation = false;
        }

        /// <summary>
        /// Subscribed here rather than in the constructor, because _eventAggregator is a field
        /// import that is only set once MEF satisfies the imports.
        /// </summary>
        public void OnImportsSatisfied() {
            _eventAggregator.GetEvent<NetworkGroupTypeSelectedEvent>().Subscribe(OnNetworkGroupTypeSelected, ThreadOption.UIThread);
        }

        private void OnNetworkGroupTypeSelected(NetworkGroupTypeSelectionInfo networkGroupTypeSelectionInfo) {
            FadeOutPrimaryContentToShowFakeNewContent();
        }

    }
}
