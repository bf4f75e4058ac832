/*
 * Provides the shared drawing resources for printing: Arial fonts at fixed sizes and styles,
 * string alignment formats, and pens and brushes. Each class creates its objects once, on first
 * use, and every caller then shares those same instances. Disposing one of them, or changing a
 * property of one of the mutable StringFormat objects, therefore affects every later drawing that
 * uses it.
 */
using System.Drawing;

namespace KReaBusinessLibrary.Printing
{
    public class FontsConfigPrinting
    {
        public static readonly Font VersionFont = new Font("Arial", 7, FontStyle.Bold);
        public static readonly Font HeaderFont = new Font("Arial", 10, FontStyle.Bold);
        public static readonly Font HeaderFontAssistants = new Font("Arial", 8, FontStyle.Bold);
        public static readonly Font FooterFont = new Font("Arial", 9, FontStyle.Bold);
        public static readonly Font TitleFont = new Font("Arial", 12, FontStyle.Bold);
        public static readonly Font DataHeaderFont = new Font("Arial", 6, FontStyle.Bold);
        public static readonly Font DataFontSynthese = new Font("Arial", 8, FontStyle.Regular);
        public static readonly Font DataFont = new Font("Arial", 6, FontStyle.Regular);
        public static readonly Font DataFontMini = new Font("Arial", 4, FontStyle.Regular);
        public static readonly Font ChartFooterFont = new Font("Arial", 7, FontStyle.Regular);
        public static readonly Font ChartLegendFont = new Font("Arial", 8, FontStyle.Bold);
        public static readonly Font FooterPageFont = new Font("Arial", 6, FontStyle.Regular);
        /// <summary>
        /// The style flags combine bitwise, so this font is both bold and underlined.
        /// </summary>
        public static readonly Font VerifPhaseTitleFont = new Font("Arial", 7, FontStyle.Bold | FontStyle.Underline);
        public static readonly Font VerifTitleFont = new Font("Arial", 6, FontStyle.Bold | FontStyle.Underline);
        public static readonly Font VerifResultFont = new Font("Arial", 6, FontStyle.Bold);
    }

    public class SformatsConfigPrinting
    {
        /// <summary>
        /// Only the vertical centring is set here. Horizontal alignment keeps the StringFormat
        /// default of Near, so in practice this format draws like LeftMiddleStringFormat.
        /// </summary>
        public static StringFormat DefaultStringFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Center
        };
        public static StringFormat LeftMiddleStringFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Center,
            Alignment = StringAlignment.Near
        };
        public static StringFormat CenterStringFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Center,
            Alignment = StringAlignment.Center
        };
        public static StringFormat RightMiddleStringFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Center,
            Alignment = StringAlignment.Far
        };
        /// <summary>
        /// LineAlignment Near places the text at the top of the layout rectangle, and Alignment
        /// Center centres it horizontally.
        /// </summary>
        public static StringFormat LineUpStringCenterFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Near,
            Alignment = StringAlignment.Center
        };
        /// <summary>
        /// Far line alignment with Near alignment pins the text to the bottom-left corner of the
        /// rectangle.
        /// </summary>
        public static StringFormat LineLowerFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Far,
            Alignment = StringAlignment.Near
        };
        public static StringFormat LineUpFormat = new StringFormat
        {
            LineAlignment = StringAlignment.Near,
            Alignment = StringAlignment.Near
        };
    }

    public class PensConfigPrinting
    {
        /// <summary>
        /// This zero width is paired with a transparent colour in InvisiblePen, so outlines drawn
        /// with that pen leave no visible mark.
        /// </summary>
        public static readonly float InvisibleBorderSize = 0f;
        public static readonly float FineBorderSize = 0.5f;
        public static readonly float LargeBorderSize = 1f;
        public static readonly Color DefaultColor = Color.Black;
        /// <summary>
        /// The background colour is transparent, so cells drawn with it show whatever lies
        /// underneath.
        /// </summary>
        public static readonly Color DefaultBackColor = Color.Transparent;
        public static readonly Color ErrorColor = Color.Red;

        public static readonly Pen InvisiblePen = new Pen(Color.Transparent, InvisibleBorderSize);
        public static readonly Pen FinePen = new Pen(DefaultColor, FineBorderSize);
        public static readonly Pen LargePen = new Pen(DefaultColor, LargeBorderSize);
        public static readonly Brush DefaultBrush = new SolidBrush(DefaultColor);
        /// <summary>
        /// The error brush draws in red, whereas DefaultBrush draws in black.
        /// </summary>
        public static readonly Brush ErrorBrush = new SolidBrush(ErrorColor);
    }
}
