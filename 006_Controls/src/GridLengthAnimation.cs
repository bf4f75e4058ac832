/*
 * Animates a GridLength property, such as a column width, by interpolating linearly between the
 * From and To lengths on each frame of the clock.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Controls
{
    class GridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));
        public static readonly DependencyProperty ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        public override Type TargetPropertyType
        {
            get
            {
                return typeof(GridLength);
            }
        }

        /// <summary>
        /// Freezable requires this override so that clones and frozen copies are
        /// GridLengthAnimation instances.
        /// </summary>
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        public GridLength From
        {
            get { return (GridLength)GetValue(FromProperty); }
            set { SetValue(FromProperty, value); }
        }

        public GridLength To
        {
            get { return (GridLength)GetValue(ToProperty); }
            set { SetValue(ToProperty, value); }
        }
        /// <summary>
        /// Only the numeric Value of From and To is read: their units are ignored, the result is
        /// always a star length, and the default origin and destination are unused. Both branches
        /// interpolate from From to To, so From 3*, To 1* at progress 0.25 gives 0.75 × 2 + 1 =
        /// 2.5*.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            Double fromVal = ((GridLength)GetValue(FromProperty)).Value;
            Double toVal = ((GridLength)GetValue(ToProperty)).Value;

            if (fromVal > toVal)
                return new GridLength((1 - animationClock.CurrentProgress.Value) * (fromVal - toVal) + toVal, GridUnitType.Star);
            else
                return new GridLength(animationClock.CurrentProgress.Value * (toVal - fromVal) + fromVal, GridUnitType.Star);
        }
    }
}
