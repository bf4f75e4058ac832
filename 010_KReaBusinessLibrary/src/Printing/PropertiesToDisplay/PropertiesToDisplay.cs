/*
 * Describes one printed column: the source property name, cell width and height, whether it is
 * shown, whether it is an index, and its cell type. Every constructor eventually reaches the
 * parameterless one, which sets the defaults, and only afterwards applies its own arguments, so
 * any value a constructor does not take keeps its default.
 */
namespace KReaBusinessLibrary.Printing.PropertiesToDisplay
{
    public class PropertiesToDisplay : IPropertiesToDisplay
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public string Property { get; set; }
        public bool Display { get; set; }
        public bool IsIndex { get; set; }
        public TypCell TypCell { get; set; }

        /// <summary>
        /// The defaults are 44 wide and 13 high (DataWidth and DataHeight), an empty property name,
        /// displayed, not an index, and TypCell.unique.
        /// </summary>
        public PropertiesToDisplay() {
            Height = ConfigPrinting.DataHeight;
            Width = ConfigPrinting.DataWidth;
            Property = "";
            Display = true;
            IsIndex = false;
            TypCell = TypCell.unique;
        }
        public PropertiesToDisplay(string property, TypCell typCell = TypCell.unique) : this()
        {
            Property = property;
            TypCell = typCell;
        }
        public PropertiesToDisplay(string property, int width, TypCell typCell = TypCell.unique) : this(property, typCell)
        {
            Width = width;
        }
        public PropertiesToDisplay(string property, int width, int height, TypCell typCell = TypCell.unique) : this(property,width, typCell) {
            Height = height;
        }
        /// <summary>
        /// This chains through (property, width) and (property) down to the defaults. For example,
        /// ("X", false, 60) yields Property X, width 60, height 13 and Display false.
        /// </summary>
        public PropertiesToDisplay(string property, bool display, int width, TypCell typCell = TypCell.unique) : this(property, width, typCell)
        {
            Display = display;
        }
        /// <summary>
        /// This overload chains only to (property, typCell), then sets width, height, display and
        /// index itself on top of the defaults.
        /// </summary>
        public PropertiesToDisplay(int width, int height, string property, bool display, bool isIndex, TypCell typCell = TypCell.unique) : this(property, typCell)
        {
            Display = display;
            Width = width;
            Height = height;
            IsIndex = isIndex;
        }
    }
}
