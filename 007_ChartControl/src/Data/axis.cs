/*
 * Describes one chart axis: its numeric span (Min and Max), tick step and number format,
 * orientation, title, font size and colors. Most settings are dependency properties, so they can
 * be bound, and each one is registered with OnAxisChanged. The rest (thickness, visibility, axis
 * and tick brushes) are plain fields whose setters call FireAxisChanged directly, so changing any
 * setting raises AxisChanged. Deriving from Freezable brings WPF cloning and freezing, which
 * relies on CreateInstanceCore.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ChartControl.Data
{
    /// <summary>
    /// An Axis is a Model Object which specify an Axis range (Min and Max) and all the main information (name, Color ...)
    /// It's a DepedencyObject.Freezable because it use Bindings to update automatically its values
    /// </summary>
    /// <remarks>The Freezable Object propose some optimization (better performance)</remarks>
    public class Axis : Freezable
    {
        #region Fields

        /// <summary>
        /// Backing fields for the settings that are not dependency properties, so they cannot be
        /// bound; the brushes and visibility get defaults in the parameterless constructor, while
        /// thickness starts at 0.
        /// </summary>
        private bool _visible;
        private Brush _axisColor;
        private double _axisThickness;
        private Brush _tickColor;

        #endregion Fields

        #region Events
        /// <summary>
        /// Raised for every setting change, whether it comes from the dependency property callback
        /// or from a field-backed setter.
        /// </summary>
        private event EventHandler AxisChanged;
        #endregion Events

        #region DependencyProperty
        /// <summary>
        /// Each registration supplies a default and OnAxisChanged, so a change made directly or
        /// through a binding ends in FireAxisChanged. WPF calls the callback only when the
        /// effective value actually changes, so assigning the same value again raises nothing.
        /// </summary>
        public static readonly DependencyProperty ThickStepProperty =
            DependencyProperty.Register("ThickStep", typeof(double), typeof(Axis), new FrameworkPropertyMetadata(10.0, OnAxisChanged));

        public static readonly DependencyProperty ThickStepFormatProperty =
            DependencyProperty.Register("ThickStepFormat", typeof(string), typeof(Axis), new FrameworkPropertyMetadata("N", OnAxisChanged));

        /// <summary>
        /// Min and Max default to 0 and 100, and nothing here keeps Min below Max;
        /// TracableElement.NormalizePoint uses a separate formula when Max equals Min.
        /// </summary>
        public static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("Min", typeof(double), typeof(Axis), new FrameworkPropertyMetadata(0.0, OnAxisChanged));

        public static readonly DependencyProperty MaxProperty =
            DependencyProperty.Register("Max", typeof(double), typeof(Axis), new FrameworkPropertyMetadata(100.0, OnAxisChanged));

        /// <summary>
        /// Defaults to Vertical; the second constructor is the shortcut for choosing another
        /// orientation.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.Register("Orientation", typeof(Orientation), typeof(Axis), new FrameworkPropertyMetadata(Orientation.Vertical, OnAxisChanged));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(String), typeof(Axis), new FrameworkPropertyMetadata("", OnAxisChanged));

        public static readonly DependencyProperty TitleColorProperty =
            DependencyProperty.Register("TitleColor", typeof(Brush), typeof(Axis), new FrameworkPropertyMetadata(Brushes.Black, OnAxisChanged));

        public static readonly DependencyProperty FontSizeProperty =
            DependencyProperty.Register("FontSize", typeof(double), typeof(Axis), new FrameworkPropertyMetadata(14.0, OnAxisChanged));

        public static readonly DependencyProperty DrawFirstLineProperty =
            DependencyProperty.Register("DrawFirstLine", typeof(bool), typeof(Axis), new FrameworkPropertyMetadata(false, OnAxisChanged));

        public static readonly DependencyProperty AbsoluteValueProperty =
        DependencyProperty.Register("AbsoluteValue", typeof(bool), typeof(Axis), new FrameworkPropertyMetadata(false, OnAxisChanged));

        #endregion DependencyProperty

        #region Ctor
        /// <summary>
        /// Title is set explicitly, and the field-backed settings get their defaults here: a black
        /// axis, dark gray ticks, and visible.
        /// </summary>
        public Axis()
        {
            Title = String.Empty;

            // Set Default Value
            _axisColor = Brushes.Black;
            _tickColor = Brushes.DarkGray;
            _visible = true;
        }

        /// <summary>
        /// Runs the parameterless constructor first so the defaults are in place, then sets
        /// Orientation through its dependency property, which also runs the change callback.
        /// </summary>
        public Axis(System.Windows.Controls.Orientation orientation) : this()
        {
            Orientation = orientation;
        }
        #endregion Ctor

        #region Properties

        public double ThickStep
        {
            get { return (double)GetValue(ThickStepProperty); }
            set { SetValue(ThickStepProperty, value); }
        }

        public string ThickStepFormat
        {
            get { return (string)GetValue(ThickStepFormatProperty); }
            set { SetValue(ThickStepFormatProperty, value); }
        }

        /// <summary>
        /// Field-backed: setting it raises AxisChanged at once, but it cannot be bound or animated.
        /// </summary>
        public double Thickness
        {
            get
            {
                return _axisThickness;
            }
            set
            {
                _axisThickness = value;
                FireAxisChanged();
            }
        }

        public double Min
        {
            get { return (double)GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double)GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        public String Title
        {
            get { return (String)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Brush TitleColor
        {
            get { return (Brush)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        /// <summary>
        /// Like Thickness, the setter raises AxisChanged on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                FireAxisChanged();
            }
        }

        public Brush AxisColor
        {
            get
            {
                return _axisColor;
            }
            set
            {
                _axisColor = value;
                FireAxisChanged();
            }
        }

        public Brush TickColor
        {
            get
            {
                return _tickColor;
            }
            set
            {
                _tickColor = value;
                FireAxisChanged();
            }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        /// <summary>
        /// Has a purely graphical effect. When changed, the axis label will use the absolute value.
        /// </summary>
        public bool AbsoluteValue
        {
            get { return (bool)GetValue(AbsoluteValueProperty); }
            set { SetValue(AbsoluteValueProperty, value); }
        }

        public bool DrawFirstLine
        {
            get { return (bool)GetValue(DrawFirstLineProperty); }
            set { SetValue(DrawFirstLineProperty, value); }
        }
        #endregion Properties

        #region CallBack
        /// <summary>
        /// Shared callback for every dependency property above. It only forwards to the instance's
        /// FireAxisChanged and ignores e, so listeners learn that something changed but not what.
        /// </summary>
        private static void OnAxisChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Axis)d).FireAxisChanged();
        }
        #endregion CallBack

        #region Methods

        /// <summary>
        /// Public, so callers can force a notification; the null-conditional invoke makes it do
        /// nothing when there are no subscribers.
        /// </summary>
        public void FireAxisChanged()
        {
            AxisChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Freezable needs this factory for cloning. The base cloning copies dependency property
        /// values, so in a clone the field-backed settings come from this constructor's defaults,
        /// not from the source axis.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new Axis();
        }
        #endregion Methods
    }
}
