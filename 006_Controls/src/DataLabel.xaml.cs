using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Controls
{
    public partial class DataLabel : UserControl
    {
        /// <summary>
        /// The text properties default to "" rather than null, so a label with nothing set shows
        /// empty text.
        /// </summary>
        public static readonly DependencyProperty DataBaseLineTextProperty =
            DependencyProperty.Register(
                "DataBaseLineText", //<-The name of our DependencyProperty.
                typeof(string), //<-The type of our DependencyProperty.
                typeof(DataLabel), //<-The type of this control the property belongs to.
                new PropertyMetadata(
                    "" //<-Default value of our DependencyProperty.
                ));
        public static readonly DependencyProperty DataSubscriptTextProperty =
        DependencyProperty.Register(
            "DataSubscriptText", //<-The name of our DependencyProperty.
            typeof(string), //<-The type of our DependencyProperty.
            typeof(DataLabel), //<-The type of this control the property belongs to.
            new PropertyMetadata(
                "" //<-Default value of our DependencyProperty.
            ));
        public static readonly DependencyProperty UnitProperty =
        DependencyProperty.Register(
            "Unit", //<-The name of our DependencyProperty.
            typeof(string), //<-The type of our DependencyProperty.
            typeof(DataLabel), //<-The type of this control the property belongs to.
            new PropertyMetadata(
                "" //<-Default value of our DependencyProperty.
            ));
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(
            "Text", //<-The name of our DependencyProperty.
            typeof(string), //<-The type of our DependencyProperty.
            typeof(DataLabel), //<-The type of this control the property belongs to.
            new PropertyMetadata(
                "" //<-Default value of our DependencyProperty.
            ));

        /// <summary>
        /// No metadata is given, so HandleUndo and HandleRedo default to null until a command is
        /// set.
        /// </summary>
        public static readonly DependencyProperty HandleUndoProperty =
        DependencyProperty.Register(
            "HandleUndo", //<-The name of our DependencyProperty.
            typeof(GalaSoft.MvvmLight.Command.RelayCommand), //<-The type of our DependencyProperty.
            typeof(DataLabel)); //<-The type of this control the property belongs to.
            

        public static readonly DependencyProperty HandleRedoProperty =
        DependencyProperty.Register(
            "HandleRedo", //<-The name of our DependencyProperty.
            typeof(GalaSoft.MvvmLight.Command.RelayCommand), //<-The type of our DependencyProperty.
            typeof(DataLabel)); //<-The type of this control the property belongs to.

        /// <summary>
        /// The default must stay an int literal to match typeof(int). A double default here would
        /// make registration throw.
        /// </summary>
        public static readonly DependencyProperty TextBoxWidthProperty =
        DependencyProperty.Register(
            "TextBoxWidth", //<-The name of our DependencyProperty.
            typeof(int), //<-The type of our DependencyProperty.
            typeof(DataLabel), //<-The type of this control the property belongs to.
            new PropertyMetadata(
                50 //<-Default value of our DependencyProperty.
            ));

        /// <summary>
        /// Category only groups the property in the designer's property grid and has no effect at
        /// run time.
        /// </summary>
        [Category("Custom Properties")]
        public GalaSoft.MvvmLight.Command.RelayCommand HandleUndo
        {
            get
            {
                return (GalaSoft.MvvmLight.Command.RelayCommand)this.GetValue(HandleUndoProperty);
            }
            set
            {
                this.SetValue(HandleUndoProperty, value);
            }
        }

        [Category("Custom Properties")]
        public GalaSoft.MvvmLight.Command.RelayCommand HandleRedo
        {
            get
            {
                return (GalaSoft.MvvmLight.Command.RelayCommand)this.GetValue(HandleRedoProperty);
            }
            set
            {
                this.SetValue(HandleRedoProperty, value);
            }
        }

        [Category("Custom Properties")]
        public string DataBaseLineText
        {
            get
            {
                return (string)this.GetValue(DataBaseLineTextProperty);
            }
            set
            {
                this.SetValue(DataBaseLineTextProperty, value);
            }
        }
        [Category("Custom Properties")]
        public string DataSubscriptText
        {
            get
            {
                return (string)this.GetValue(DataSubscriptTextProperty);
            }
            set
            {
                this.SetValue(DataSubscriptTextProperty, value);
            }
        }
        [Category("Custom Properties")]
        public string Unit
        {
            get
            {
                return (string)this.GetValue(UnitProperty);
            }
            set
            {
                this.SetValue(UnitProperty, value);
            }
        }

        [Category("Custom Properties")]
        public string Text
        {
            get
            {
                return (string)this.GetValue(TextProperty);
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Whole numbers only, unlike the double widths on the other controls.
        /// </summary>
        [Category("Custom Properties")]
        public int TextBoxWidth
        {
            get
            {
                return (int)this.GetValue(TextBoxWidthProperty);
            }
            set
            {
                this.SetValue(TextBoxWidthProperty, value);
            }
        }

        /// <summary>
        /// InitializeComponent loads the XAML part, so it must run before any named element of the
        /// control is used.
        /// </summary>
        public DataLabel()
        {
            InitializeComponent();
        }
    }
}
