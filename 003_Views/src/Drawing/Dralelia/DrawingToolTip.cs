/*
 * Builds a WPF tooltip laid out as a grid. Row 0 holds the title, and each AddValue call appends a
 * row of name, right-aligned value and unit. The tooltip and its grid are created together,
 * lazily, the first time either property is read. After that, rows are added in call order using a
 * running row counter.
 */
using Common.Language;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Views.Drawing.Dralelia
{
    public class DrawingToolTip
    {
        #region Fields

        private string _name;
        private ToolTip _internalCommonToolTip;
        private Grid _internalToolTipContent;
        /// <summary>
        /// Starts at 1 because row 0 is taken by the title. Add increments it after each row.
        /// </summary>
        private int _currentRow = 1;

        #endregion

        #region Constructors

        public DrawingToolTip(string name)
        {
            _name = name;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The first read builds the tooltip and grid together, even when no rows were added.
        /// </summary>
        public ToolTip CommonToolTip
        {
            get
            {
                if (_internalCommonToolTip == null)
                {
                    SetToolTip();
                }

                return _internalCommonToolTip;
            }
        }

        /// <summary>
        /// Add and AddValue go through this property, so the first row added also creates the title
        /// row and the tooltip.
        /// </summary>
        private Grid _toolTipContent
        {
            get
            {
                if (_internalToolTipContent == null)
                {
                    SetToolTip();
                }

                return _internalToolTipContent;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Three auto-width columns hold the name, value and unit. The title text gets the
        /// application's "TitleTextBlock" style.
        /// </summary>
        private void SetToolTip()
        {
            _internalCommonToolTip = new ToolTip();

            // The field must be set before the _toolTipContent property is read below. Otherwise
            // the property's null check would run SetToolTip again.
            _internalToolTipContent = new Grid();

            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            _internalToolTipContent.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            _toolTipContent.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            TextBlock text = new TextBlock() { Text = _name };
            text.Style = Application.Current.FindResource("TitleTextBlock") as Style;
            Grid.SetColumnSpan(text, 6);
            Grid.SetRow(text, 0);
            Grid.SetColumn(text, 0);

            _toolTipContent.Children.Add(text);

            _internalCommonToolTip.Content = _toolTipContent;
        }

        /// <summary>
        /// Adds a grid row, then places the name, value and unit in columns 0 to 2 of _currentRow.
        /// The name gets an 8 px left and 10 px right margin, and the unit an 8 px left margin.
        /// </summary>
        private void Add(TextBlock tbName, string value, string unit)
        {
            int column = 0;

            _toolTipContent.RowDefinitions.Add(new RowDefinition());

            Thickness thickness = tbName.Margin;
            thickness.Left = 8;
            thickness.Right = 10;
            tbName.Margin = thickness;

            Grid.SetColumn(tbName, column);
            Grid.SetRow(tbName, _currentRow);

            TextBlock tbValue = new TextBlock() { Text = value, TextAlignment = TextAlignment.Right };

            Grid.SetColumn(tbValue, column + 1);
            Grid.SetRow(tbValue, _currentRow);

            TextBlock tbUnit = new TextBlock() { Text = unit };
            thickness = tbUnit.Margin;
            thickness.Left = 8;
            tbUnit.Margin = thickness;
            Grid.SetColumn(tbUnit, column + 2);
            Grid.SetRow(tbUnit, _currentRow);

            _toolTipContent.Children.Add(tbName);
            _toolTipContent.Children.Add(tbValue);
            _toolTipContent.Children.Add(tbUnit);

            _currentRow++;
        }

        /// <summary>
        /// Shows the name at normal size followed by a smaller, lowered subscript, as in "Z" with
        /// "top". Both font sizes come from application resources and are cast to double.
        /// </summary>
        public void AddValue(string name, string subscript, string value, string unit)
        {
            TextBlock tbName = new TextBlock();
            Run runName = new Run();
            runName.Text = name;
            runName.BaselineAlignment = BaselineAlignment.Baseline;
            runName.FontSize = (double)Application.Current.FindResource("FontSizeApp");
            tbName.Inlines.Add(runName);

            Run runIndex = new Run();
            runIndex.Text = subscript;
            runIndex.BaselineAlignment = BaselineAlignment.Subscript;
            runIndex.FontSize = (double)Application.Current.FindResource("FontSizeSubscript");
            tbName.Inlines.Add(runIndex);

            Add(tbName, value, unit);
        }

        /// <summary>
        /// The plain form: the name has no subscript, and the unit defaults to empty.
        /// </summary>
        public void AddValue(string name, string value, string unit = "")
        {
            TextBlock tbName = new TextBlock() { Text = name };
            Add(tbName, value, unit);
        }

        #endregion
    }
}
