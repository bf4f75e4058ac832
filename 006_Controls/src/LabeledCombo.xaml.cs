using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace Controls
{

    public partial class LabeledCombo : UserControl
    {
        /// <summary>
        /// The default value must be a double literal to match typeof(double). A plain 20 would
        /// make registration throw.
        /// </summary>
        public static readonly DependencyProperty ComboWidthProperty =
            DependencyProperty.Register(
                "ComboWidth", //<-The name of our DependencyProperty.
                typeof(double), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    20.0 //<-Default value of our DependencyProperty.
                ));
        public static readonly DependencyProperty TextAfterWidthProperty =
            DependencyProperty.Register(
                "TextAfterWidth", //<-The name of our DependencyProperty.
                typeof(double), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    52.0 //<-Default value of our DependencyProperty.
                ));

        /// <summary>
        /// The text properties here default to null, not "" as in DataLabel.
        /// </summary>
        public static readonly DependencyProperty TextAfterComboProperty = DependencyProperty.Register(
                "TextAfterCombo", //<-The name of our DependencyProperty.
                typeof(string), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    default(string) //<-Default value of our DependencyProperty.
                ));

        public static readonly DependencyProperty BaseLineTextProperty = DependencyProperty.Register(
                "BaseLineText", //<-The name of our DependencyProperty.
                typeof(string), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    default(string) //<-Default value of our DependencyProperty.
                ));

        public static readonly DependencyProperty SubscriptTextProperty =
            DependencyProperty.Register(
                "SubscriptText", //<-The name of our DependencyProperty.
                typeof(string), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    default(string) //<-Default value of our DependencyProperty.
                ));

        /// <summary>
        /// ItemsSource, SelectedIndex, DisplayMemberPath and SelectedItem share ComboBox's names
        /// but are separate properties of this control.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
                "ItemsSource", //<-The name of our DependencyProperty.
                typeof(IEnumerable), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                null //<-No metadata for our DependencyProperty.
                );

        /// <summary>
        /// Defaults to 0, the first item, not ComboBox's -1.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
                "SelectedIndex", //<-The name of our DependencyProperty.
                typeof(int), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    0 //<-Default value of our DependencyProperty.
                ));

        /// <summary>
        /// Empty means items are shown with no member path applied.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
                "DisplayMemberPath", //<-The name of our DependencyProperty.
                typeof(string), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                new UIPropertyMetadata(string.Empty) //<-Default value of our DependencyProperty.
                );

        /// <summary>
        /// Plain metadata, so bindings to this or SelectedIndex are one-way unless Mode=TwoWay is
        /// written. A pick made in the control would not reach the source.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
                "SelectedItem", //<-The name of our DependencyProperty.
                typeof(object), //<-The type of our DependencyProperty.
                typeof(LabeledCombo), //<-The type of this control the property belongs to.
                null //<-No metadata for our DependencyProperty.
                );

        [System.ComponentModel.Category("Custom Properties")]
        public double ComboWidth
        {
            get
            {
                return ((double)(this.GetValue(ComboWidthProperty)));
            }
            set
            {
                this.SetValue(ComboWidthProperty, value);
            }
        }
        [System.ComponentModel.Category("Custom Properties")]
        public double TextAfterWidth
        {
            get
            {
                return ((double)(this.GetValue(TextAfterWidthProperty)));
            }
            set
            {
                this.SetValue(TextAfterWidthProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string TextAfterCombo
        {
            get
            {
                return ((string)(this.GetValue(TextAfterComboProperty)));
            }
            set
            {
                this.SetValue(TextAfterComboProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string BaseLineText
        {
            get
            {
                return ((string)(this.GetValue(BaseLineTextProperty)));
            }
            set
            {
                this.SetValue(BaseLineTextProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string SubscriptText
        {
            get
            {
                return ((string)(this.GetValue(SubscriptTextProperty)));
            }
            set
            {
                this.SetValue(SubscriptTextProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)(this.GetValue(ItemsSourceProperty));
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public int SelectedIndex
        {
            get
            {
                return ((int)(this.GetValue(SelectedIndexProperty)));
            }
            set
            {
                this.SetValue(SelectedIndexProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public string DisplayMemberPath
        {
            get
            {
                return ((string)(this.GetValue(DisplayMemberPathProperty)));
            }
            set
            {
                this.SetValue(DisplayMemberPathProperty, value);
            }
        }

        [System.ComponentModel.Category("Custom Properties")]
        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// InitializeComponent loads the XAML part, so it must run before any named element of the
        /// control is used.
        /// </summary>
        public LabeledCombo()
        {
            this.InitializeComponent();
        }
    }
}
