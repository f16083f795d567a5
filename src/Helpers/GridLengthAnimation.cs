/*
 * Animates a GridLength property by interpolating linearly between the numeric values of From and
 * To according to the clock's progress. The result is always a Star-unit length. The From and To
 * dependency properties hold the endpoints. GetCurrentValue reads them on every tick and ignores
 * the default origin and destination values that WPF passes in.
 */
namespace Winssider.Helpers {
    using System;
    using System.Windows;
    using System.Windows.Media.Animation;

    class GridLengthAnimation : AnimationTimeline {
        public static readonly DependencyProperty FromProperty;
        public static readonly DependencyProperty ToProperty;

        static GridLengthAnimation() {
            FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));
            ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        }

        public GridLength From {
            get { return (GridLength)GetValue(GridLengthAnimation.FromProperty); }
            set { SetValue(GridLengthAnimation.FromProperty, value); }
        }

        public override Type TargetPropertyType {
            get { return typeof (GridLength); }
        }

        public GridLength To {
            get { return (GridLength)GetValue(GridLengthAnimation.ToProperty); }
            set { SetValue(GridLengthAnimation.ToProperty, value); }
        }

        protected override Freezable CreateInstanceCore() {
            return new GridLengthAnimation();
        }

        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock) {
            GridLength fromValue = (GridLength)GetValue(GridLengthAnimation.FromProperty);
            double from = fromValue.Value;

            GridLength toValue = (GridLength)GetValue(GridLengthAnimation.ToProperty);
            double to = toValue.Value;

            double progress = 0;

            // A null CurrentProgress is treated as 0, so the From value is returned.
            if (animationClock.CurrentProgress != null) {
                progress = animationClock.CurrentProgress.Value;
            }

            // Only the Value of each endpoint is used and the units are discarded. Both branches
            // give the same linear result. With From 7, To 0 and progress 0.25: (1 - 0.25) * (7 -
            // 0) + 0 = 5.25 star. With From 0, To 7 and progress 0.25: 0.25 * 7 + 0 = 1.75 star.
            return from > to
                ? new GridLength((1 - progress) * (from - to) + to, GridUnitType.Star)
                : new GridLength(progress * (to - from) + from, GridUnitType.Star);
        }
    }
}
