/*
 * Exposes one line of data, made of text with a subscript, a value, a unit and a description,
 * together with a text style and per-part widths, all as dependency properties that callers can
 * set or bind. The code-behind adds no behaviour beyond registering them.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Controls
{
    public partial class StaticLineData : UserControl
    {
        /// <summary>
        /// The string properties default to string.Empty rather than null, so an unset part reads
        /// as empty text.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StaticLineData), new UIPropertyMetadata(string.Empty));
        /// <summary>
        /// Bindings and XAML go straight to GetValue and SetValue, bypassing these CLR wrappers, so
        /// any logic added to them would not run.
        /// </summary>
        public string Text
        {
            set { SetValue(TextProperty, value); }
            get { return (string)GetValue(TextProperty); }
        }

        public static readonly DependencyProperty SubscriptTextProperty = DependencyProperty.Register("SubscriptText", typeof(string), typeof(StaticLineData), new UIPropertyMetadata(string.Empty));
        public string SubscriptText
        {
            set { SetValue(SubscriptTextProperty, value); }
            get { return (string)GetValue(SubscriptTextProperty); }
        }

        /// <summary>
        /// Value is a string, not a number, so formatting is left to whoever sets or binds it.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(StaticLineData), new UIPropertyMetadata(string.Empty));
        public string Value
        {
            set { SetValue(ValueProperty, value); }
            get { return (string)GetValue(ValueProperty); }
        }

        public static readonly DependencyProperty UnitProperty = DependencyProperty.Register("Unit", typeof(string), typeof(StaticLineData), new UIPropertyMetadata(string.Empty));
        public string Unit
        {
            set { SetValue(UnitProperty, value); }
            get { return (string)GetValue(UnitProperty); }
        }

        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(StaticLineData), new UIPropertyMetadata(string.Empty));
        public string Description
        {
            set { SetValue(DescriptionProperty, value); }
            get { return (string)GetValue(DescriptionProperty); }
        }

        /// <summary>
        /// Registered without metadata, so TextStyle is null until a style is assigned.
        /// </summary>
        public static readonly DependencyProperty TextStyleProperty = DependencyProperty.Register("TextStyle", typeof(Style), typeof(StaticLineData));
        public Style TextStyle
        {
            set { SetValue(TextStyleProperty, value); }
            get { return (Style)GetValue(TextStyleProperty); }
        }

        /// <summary>
        /// The widths default to double.NaN, which WPF treats as Auto when assigned to a Width, so
        /// an unset width fixes no size.
        /// </summary>
        public static readonly DependencyProperty TextWidthProperty = DependencyProperty.Register("TextWidth", typeof(double), typeof(StaticLineData), new PropertyMetadata(double.NaN));
        public double TextWidth
        {
            set { SetValue(TextWidthProperty, value); }
            get { return (double)GetValue(TextWidthProperty); }
        }

        public static readonly DependencyProperty ValueWidthProperty = DependencyProperty.Register("ValueWidth", typeof(double), typeof(StaticLineData), new PropertyMetadata(double.NaN));
        public double ValueWidth
        {
            set { SetValue(ValueWidthProperty, value); }
            get { return (double)GetValue(ValueWidthProperty); }
        }

        public static readonly DependencyProperty UnitWidthProperty = DependencyProperty.Register("UnitWidth", typeof(double), typeof(StaticLineData), new PropertyMetadata(double.NaN));
        public double UnitWidth
        {
            set { SetValue(UnitWidthProperty, value); }
            get { return (double)GetValue(UnitWidthProperty); }
        }

        public static readonly DependencyProperty DescriptionWidthProperty = DependencyProperty.Register("DescriptionWidth", typeof(double), typeof(StaticLineData), new PropertyMetadata(double.NaN));
        public double DescriptionWidth
        {
            set { SetValue(DescriptionWidthProperty, value); }
            get { return (double)GetValue(DescriptionWidthProperty); }
        }

        /// <summary>
        /// InitializeComponent loads the control's markup and must run before the visual tree is
        /// used.
        /// </summary>
        public StaticLineData()
        {
            this.InitializeComponent();           
        }
    }
}
