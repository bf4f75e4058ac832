/*
 * Holds the fixed layout measurements used for printing: page and cartouche sizes, and header and
 * data cell sizes for the data, assistant, structure, result and verification pages, plus three
 * shared fonts. Every member is static, so all callers read one shared set of values. Most fields
 * are readonly ints, while DefaultFont and MinimizedFont can be reassigned. Derived values, such
 * as EnteteDataHeight and the two fonts built from DefaultFont, are computed once, in declaration
 * order, when the class is first used.
 */
using System.Drawing;

namespace KReaBusinessLibrary.Printing
{

    public class ConfigPrinting
    {
        #region Cartouche
        /// <summary>
        /// Width 1169 is greater than height 826, so the page rectangle is already in landscape
        /// orientation, matching LandscapePrinting below.
        /// </summary>
        public static readonly Rectangle A4 = new Rectangle(0, 0, 1169, 826);
        public static readonly int DefaultWidthCartouche = 1047;
        public static readonly int DefaultHeightCartouche = 708;
        /// <summary>
        /// The minimum cartouche size (1010 by 683) is kept smaller than the default size above
        /// (1047 by 708).
        /// </summary>
        public static readonly int MinWidthCartouche = 1010;
        public static readonly int MinHeightCartouche = 683;
        public static readonly int HeightFooterPage = 12;
        public static readonly int FooterPageNumWitdh = 47;
        public static readonly int FooterHeight = 59;
        public static readonly int FooterImgWidth = 263;
        public static readonly int FooterRealisWidth = 337;

        public static readonly int VersionHeight = 48;
        public static readonly int VersionWidth = 264;

        public static readonly int TitleHeight = 24;
        public static readonly int TitleLeftPadding = 10;
        public static readonly bool LandscapePrinting = true;

        public static readonly int MarginTop = 18;
        #endregion

        #region DrawingArea
        /// <summary>
        /// This field is not readonly, but reassigning it later does not change MinimizedFont or
        /// DefaultDrawingAreaFont, because they copied its family once during static
        /// initialization.
        /// </summary>
        public static Font DefaultFont = SystemFonts.DefaultFont;
        /// <summary>
        /// It reads DefaultFont's family during static initialization, so it must stay declared
        /// after DefaultFont.
        /// </summary>
        public static Font MinimizedFont = new Font(DefaultFont.FontFamily, 6);
        public static readonly Font DefaultDrawingAreaFont = new Font(DefaultFont.FontFamily, 14);
        #endregion

        #region Genérique
        public static readonly int GenColHeight = 18;
        public static readonly int GenColWidth = 230;
        #endregion

        #region PageDonnées
        public static readonly int TitleTabHeight = 43;
        public static readonly int TitleTabWidth = 787;

        public static readonly int DonGenSoilWidthdc = 49;
        public static readonly int DonGenSoilWidthkh = 51;
        public static readonly int DonGenSoilWidthdkh = 60;
        public static readonly int DonGenWallWidth = 60;

        public static readonly int CellUpEnteteDataHeight = 16;
        public static readonly int CellDwEnteteDataHeight = 15;
        /// <summary>
        /// This evaluates to 16 + 15 = 31. Static initializers run in textual order, so both cell
        /// heights must stay declared above this line; if they were moved below, they would still
        /// read 0 here and the sum would be 0.
        /// </summary>
        public static readonly int EnteteDataHeight = CellUpEnteteDataHeight + CellDwEnteteDataHeight;
        public static readonly int EnteteDataWidth = 44;
        public static readonly int FirstEnteteDataWidth = 145;
        public static readonly int FirstEnteteSoilDataWidth = 145;

        /// <summary>
        /// This is the same 44 as EnteteDataWidth, so data cells line up under their header cells.
        /// PropertiesToDisplay uses this value and DataHeight as its default cell size.
        /// </summary>
        public static readonly int DataWidth = 44;
        public static readonly int DataHeight = 13;
        public static readonly int DataMarginLeftRight = 1;

        public static readonly int FooterTabEnteteWidth = 165;
        public static readonly int FooterTabHeigth = 16;
        public static readonly int FooterTabWidth = 165;

        public static readonly int CombinaisonActionDescriptionWidth = 220;
        public static readonly int CombinaisonPonderationWidth = 88;
        #endregion

        #region PageDonnées assistants
        public static readonly int TitleTabHeightAssistant = 35;
        /// <summary>
        /// Every column of the rows in LineToPrintWizardAncrageLiaison and LineToPrintWizardButon
        /// uses this width.
        /// </summary>
        public static readonly int EnteteDataAssistantWidth = 55;
        public static readonly int FirstEnteteDataAssistantWidth = 170;
        public static readonly int EnteteDataSurAncWidth = 65;
        public static readonly int FirstEnteteDataSurAncWidth = 170;
        #endregion

        #region PageStructure
        public static readonly int PhasLibHeight = 19;
        public static readonly int PhasColHeight = 236;
        public static readonly int PhasActionColHeight = 276;
        public static readonly int PhasColWidth = 264;
        public static readonly int PhasLibHeightRenom = 39;
        /// <summary>
        /// Unlike its pixel-size neighbours, this value is a character count.
        /// </summary>
        public static readonly int LimitCaractComment = 300;
        public static readonly int PhasMarginTop = 2;
        public static readonly int PhasMarginLeft = 5;
        public static readonly int PhasMarginRight = 10;
        #endregion

        #region PageRésultats
        public static readonly int GraphResWidth = 264;
        public static readonly int GraphResHeight = 448; 
        public static readonly int GraphFooterGroupedChartLegendOffset = 24;
        public static readonly int GraphFooterResHeight = 86;
        public static readonly int ChartLegendHeight = 30;
        public static readonly int ResultTabTitleHeight = 31; 
        /// <summary>
        /// EffortAncragePropertiesToDisplay uses this as its fixed cell width, with
        /// SyntheseResRowHeight as the height.
        /// </summary>
        public static readonly int SyntheseResColWidth = 69;
        public static readonly int SyntheseResRowHeight = 18;
        #endregion

        #region PageVérifications
        public static readonly int DataVerifHeight = 22;
        public static readonly int DataVerifWidth = 45;
        public static readonly int DataVerifFirstColWidth = 152;
        public static readonly int MarginVerifWidth = 19;


        /// <summary>
        /// These are three indentation steps, each double the previous one: 5, 10 and 20.
        /// </summary>
        public static readonly int Offset1Width = 5;
        public static readonly int Offset2Width = 10;
        public static readonly int Offset3Width = 20;


        public static readonly int DataButeeWidth = 100;
        public static readonly int DataButeeMelWidth = 120;
        public static readonly int DataContreButeeWidth = 300;

        public static readonly int DataCoefWidth = 225;

        public static readonly int DataKranzWidth = 330;
        #endregion

    }
}
