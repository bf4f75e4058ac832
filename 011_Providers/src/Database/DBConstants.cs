/*
 * Holds, as compile-time string constants, the table and column names of the piles database. Each
 * region covers one table and opens with its *_TABLE_NAME entry, followed by that table's column
 * names. Nothing is computed here. A few entries carry a {0} placeholder for string.Format, and
 * two EPD entries begin with a space. Many column texts repeat across tables, such as "Order",
 * "Id", "dA" and "KingPile". They stay separate constants, so editing one table's entry never
 * changes another's.
 */
namespace Providers.Database
{
    /// <summary>
    /// Every member is public const, so the C# compiler copies each value into every assembly that
    /// references it. A changed name only takes effect in another project once that project is
    /// rebuilt. A value naming a table or column has to equal that name exactly, including spaces,
    /// commas, slashes, apostrophes and case.
    /// </summary>
    public class DBConstants
    {
        #region SheetPiles
        /// <summary>
        /// The Serie column below carries the same text as SERIE_TABLE_NAME, "Serie". The two are
        /// separate constants, so renaming the Serie table here does not rename this column.
        /// </summary>
        public const string SHEETPILES_TABLE_NAME = "SheetPiles";
        public const string SHEETPILES_KINGPILE = "KingPile";
        public const string SHEETPILES_SERIE = "Serie";
        public const string SHEETPILES_WALL = "Wall";
        public const string SHEETPILES_ORDER = "Order";
        public const string SHEETPILES_BSYST = "Bsyst";
        public const string SHEETPILES_HEIGHT = "Height";
        public const string SHEETPILES_TF = "tflange";
        public const string SHEETPILES_TW = "tweb";
        public const string SHEETPILES_B = "bflange";
        public const string SHEETPILES_B_OUT = "bout";
        public const string SHEETPILES_B_IN = "bin";
        public const string SHEETPILES_BC = "bc";
        public const string SHEETPILES_ALPHA = "alpha";
        public const string SHEETPILES_R0 = "r0";
        public const string SHEETPILES_SX = "Sx";
        public const string SHEETPILES_WEIGHT = "Weight";
        /// <summary>
        /// "c ant" and "l ec" contain a space, and "F Rd,int" and "Fec,355" contain a comma; both
        /// characters are part of the stored text and must be kept verbatim.
        /// </summary>
        public const string SHEETPILES_CANT = "c ant";
        public const string SHEETPILES_LEC = "l ec";
        public const string SHEETPILES_F_RDINT = "F Rd,int";
        /// <summary>
        /// This and the next three entries are composite format strings.
        /// string.Format(SHEETPILES_A, 0) gives "A0". string.Format(SHEETPILES_INERTIA, 0) gives
        /// "Ix0", the exact text of HZM_AZ_I0, and string.Format(SHEETPILES_WXEL, 0) gives
        /// "Wx,el0", the text of HZM_AZ_Wx0. Used without formatting, these values still contain
        /// the literal braces.
        /// </summary>
        public const string SHEETPILES_A = "A{0}";
        public const string SHEETPILES_INERTIA = "Ix{0}";
        public const string SHEETPILES_WXEL = "Wx,el{0}";
        public const string SHEETPILES_WXPL = "Wx,pl{0}";
        public const string SHEETPILES_MAX_L = "Max L";
        public const string SHEETPILES_KL = "kl";
        public const string SHEETPILES_FEC355 = "Fec,355";
        // Fields added to handle DraleLia definition
        public const string SHEETPILES_SY = "Sy";
        public const string SHEETPILES_EI = "EI";
        public const string SHEETPILES_DEFAULT_HA = "Default ha";
        public const string SHEETPILES_DEFAULT_BA = "Default ba";
        public const string SHEETPILES_DEFAULT_TA = "Default ta";
        public const string SHEETPILES_MIN_BA = "Min ba";
        public const string SHEETPILES_MAX_BA = "Max ba";
        public const string SHEETPILES_C = "c";
        #endregion

        #region Serie
        public const string SERIE_TABLE_NAME = "Serie";
        public const string SERIE_NAME = "SerieName";
        #endregion

        #region Steel Grade
        /// <summary>
        /// The table name and the next entry, the name column, are both "Steel Grades", with a
        /// space. They are separate constants, so a change to one leaves the other as it is.
        /// </summary>
        public const string STEEL_GRADE_TABLE_NAME = "Steel Grades";
        public const string STEEL_GRADE_NAME = "Steel Grades";
        /// <summary>
        /// The yield value is stored in two columns, FyMetric and FyImperial, one per unit system,
        /// with SteelGradeType between them in this list.
        /// </summary>
        public const string STEEL_GRADE_FY_METRIC = "FyMetric";
        public const string STEEL_GRADE_TYPE = "SteelGradeType";
        public const string STEEL_GRADE_FY_IMPERIAL = "FyImperial";
        /// <summary>
        /// "Order" is the text of five constants here: SheetPiles, Steel Grades, SteelGradeTypes,
        /// HzmAzCombinations and SheetPileTypes. In SQL text, ORDER is a reserved word and a bare
        /// column of that name needs quoting.
        /// </summary>
        public const string STEEL_GRADE_ORDER = "Order";
        #endregion

        #region Steel Grade Types
        /// <summary>
        /// "Id" and "Type" here are the same texts as the EPDType columns, and "Type" is also the
        /// SheetPileTypes column.
        /// </summary>
        public const string STEEL_GRADE_TYPES_TABLE_NAME = "SteelGradeTypes";
        public const string STEEL_GRADE_TYPES_TYPE = "Type";
        public const string STEEL_GRADE_TYPES_ID = "Id";
        public const string STEEL_GRADE_TYPES_ORDER = "Order";
        #endregion

        #region Allowed Steel grade
        public const string ALLOWEDSTEELGRADE_TABLE_NAME = "AllowedSteelGrade";
        public const string ALLOWEDSTEELGRADE_SHEETPILENAME = "SheetPileName";
        public const string ALLOWEDSTEELGRADE_STEELGRADENAME = "SteelGradeName";
        public const string ALLOWEDSTEELGRADE_STATUS = "Status";
        #endregion

        #region Texts

        public const string TEXTS_TABLE_NAME = "Texts";
        public const string TEXTS_ID_TEXT = "id_text";
        /// <summary>
        /// The value contains the non-ASCII ç. The source file's encoding must keep it, or the
        /// string no longer equals "français".
        /// </summary>
        public const string TEXTS_FRANCAIS = "français";
        public const string TEXTS_ENGLISH = "english";
        public const string TEXTS_ALIAS_NAME = "Name";
        public const string TEXTS_ALIAS_C1_NAME = "Name1";
        public const string TEXTS_ALIAS_C2_NAME = "Name2";
        public const string TEXTS_ALIAS_CF_NAME = "NameF";

        #endregion

        #region Steel grade - Notes

        /// <summary>
        /// The name contains spaces and a hyphen, "Steel Grade - Notes", and is a different text
        /// from the "Steel Grades" table above.
        /// </summary>
        public const string STEEL_GRADE_NOTES_TABLE_NAME = "Steel Grade - Notes";
        public const string STEEL_GRADE_NOTES_ID = "Id";
        public const string STEEL_GRADE_NOTES_DESCRIPTION = "Description";

        #endregion

        #region HzmPiles

        public const string HZM_PILES_TABLE_NAME = "HzmPiles";
        public const string HZM_PILES_HZM_PILE_NAME = "HzmPileName";

        #endregion

        #region HzmAzCombinations
        public const string HZM_AZ_COMBINATIONS_TABLE_NAME = "HzmAzCombinations";
        public const string HZM_AZ_SOLUTION = "HzmSolution";
        /// <summary>
        /// Same text as SHEETPILES_KINGPILE. The Wall, Bsyst and Weight entries of this table
        /// likewise repeat the SheetPiles column texts exactly.
        /// </summary>
        public const string HZM_AZ_KINGPILE = "KingPile";
        public const string HZM_AZ_INFILLSHEET = "InfillSheet";
        public const string HZM_AZ_ORDER = "Order";
        public const string HZM_AZ_WALL = "Wall";
        public const string HZM_AZ_I0 = "Ix0";
        public const string HZM_AZ_BSYST = "Bsyst";
        public const string HZM_AZ_Wx0 = "Wx,el0";
        public const string HZM_AZ_WEIGHT = "Weight";
        #endregion

        #region Soil

        public const string SOIL_TABLE_NAME = "Soil";
        public const string SOIL_SOIL_NAME = "SoilName";
        public const string SOIL_GAMMA = "Gamma";
        public const string SOIL_GAMMAD = "GammaD";
        public const string SOIL_GAMMA_PRIME = "GammaPrime";
        public const string SOIL_C = "C";
        public const string SOIL_PHI = "Phi";
        /// <summary>
        /// The slash is part of the column name; this entry and DeltaP/PhiPrime must be kept
        /// verbatim.
        /// </summary>
        public const string SOIL_DELTA_A_PHI_PRIME = "DeltaA/PhiPrime";
        public const string SOIL_KA_GAMMA = "KaGamma";
        public const string SOIL_KAC = "Kac";
        public const string SOIL_KA_GAMMA_MIN = "KaGammaMin";
        public const string SOIL_DELTA_P_PHI_PRIME = "DeltaP/PhiPrime";
        public const string SOIL_KP_GAMMA = "KpGamma";
        public const string SOIL_KPC = "Kpc";

        #endregion

        #region EPD

        public const string EPD_TABLE_NAME = "EPD";
        public const string EPD_UNIT = "Unit";
        public const string EPD_IMPERIALUNIT = "ImperialUnit";
        public const string EPD_CONVERSIONFACTOR = "ConversionFactor";
        public const string EPD_ID = "Id";
        public const string EPD_ID_TYPE = "IdType";
        public const string EPD_CODE = "Code";
        public const string EPD_PARAMETER = "Parameter";
        public const string EPD_A1_A3 = "A1-A3";
        public const string EPD_C1 = "C1";
        public const string EPD_C2 = "C2";
        public const string EPD_C3 = "C3";
        public const string EPD_C4 = "C4";
        public const string EPD_D = "D";
        /// <summary>
        /// string.Format(EPD_A4, x) puts x after "A4" and a space, so an argument of 1 gives "A4
        /// 1".
        /// </summary>
        public const string EPD_A4 = "A4 {0}";
        public const string EPD_VALUE_OF_SCRAP = "Value of scrap";
        /// <summary>
        /// This value and EPD_GU start with a space. EPD_A1_A3 + EPD_ECO gives "A1-A3 ECO", and
        /// trimming the space would give "A1-A3ECO" instead.
        /// </summary>
        public const string EPD_ECO = " ECO";
        public const string EPD_GU = " GU";

        #endregion

        #region EPD Type
        public const string EPD_TYPE_TABLE_NAME = "EPDType";
        public const string EPD_TYPE_ID = "Id";
        public const string EPD_TYPE_TYPE = "Type";
        #endregion

        #region EPDTransport
        public const string EPDTRANSPORT_TABLE_NAME = "EPDTransport";
        public const string EPDTRANSPORT_TRANSPORT = "Transport";
        public const string EPDTRANSPORT_EPD = "EPD";
        public const string EPDTRANSPORT_VALUE = "Value";
        public const string EPDTRANSPORT_ID = "Id";

        #endregion

        #region SheetPileTypeParameters

        public const string SHEETPILE_TYPES_TABLE_NAME = "SheetPileTypes";
        public const string SHEETPILE_TYPES_ORDER = "Order";
        public const string SHEETPILE_TYPES_TYPE = "Type";

        #endregion

        #region BetaStandards

        public const string BETASTANDARD_TABLE_NAME = "BetaStandard"; 
        public const string BETASTANDARD_NAME = "Name"; 
        public const string BETASTANDARD_LANGUAGE = "Language"; 
        public const string BETASTANDARD_FILE = "File"; 
        public const string BETASTANDARD_ENGLISHFILE = "EnglishFile"; 
        public const string BETASTANDARD_OFFICIALTRANSLATION = "OfficialTranslation"; 
        #endregion

        #region GammaStandards

        public const string GAMMASTANDARD_TABLE_NAME = "GammaStandard"; 
        public const string GAMMASTANDARD_GAMMA_M0 = "GammaM0";
        public const string GAMMASTANDARD_ID = "Id";
        public const string GAMMASTANDARD_CODE = "Code";
        public const string GAMMASTANDARD_GAMMA_M1 = "GammaM1";
        public const string GAMMASTANDARD_GAMMA_M2 = "GammaM2";
        public const string GAMMASTANDARD_GAMMA_MTSER = "GammaMtSer";
        #endregion

        #region Anchors

        public const string ANCHOR_TABLE_NAME = "Anchors";
        public const string ANCHOR_DA = "dA";
        public const string ANCHOR_NID = "nID";
        /// <summary>
        /// The column text is "Anchor Code", the same as NUTS_ANCHOR_CODE, even though this
        /// constant is named ANCHOR_NAME.
        /// </summary>
        public const string ANCHOR_NAME = "Anchor Code";
        public const string ANCHOR_FY = "fy";
        public const string ANCHOR_FUA = "fua";
        public const string ANCHOR_KT = "kt";
        public const string ANCHOR_OPTIMUM_SHAFT_DIAMETER = "Optimum Shaft diameter";
        public const string ANCHOR_AS_INI_ASDO = "Thread tensile stress area";
        public const string ANCHOR_NOMINAL_UPSET_THREAD_DIAMETER = "Nominal Upset thread diameter";
        public const string ANCHOR_AS_INI_TORREVAN = "Shaft gross area";
        /// <summary>
        /// The value is x followed by an apostrophe, and the apostrophe belongs to the name. If it
        /// is ever placed inside a single-quoted SQL literal, it has to be doubled.
        /// </summary>
        public const string ANCHORS_TOLERANCE = "x'";
        public const string ANCHORS_C = "C";
        public const string ANCHORS_E = "E";
        #endregion

        #region Table 6 Ancrage Excentrique

        /// <summary>
        /// The table name holds spaces. Several column texts below contain spaces, parentheses or
        /// an apostrophe, such as "d' (sans SP)".
        /// </summary>
        public const string TABLE_6_TABLE_NAME = "Table 6 Ancrage Excentrique";
        public const string TABLE_6_DSG = "dSG";
        public const string TABLE_6_E = "e";
        public const string TABLE_6_DA = "dA";
        public const string TABLE_6_D_WITHOUT_SWIVEL = "d (Plate sans Swivel plate)";
        public const string TABLE_6_D_PRIME_WITHOUT_SWIVEL = "d' (sans SP)";
        public const string TABLE_6_DSP = "dSP";
        public const string TABLE_6_D_WITH_SWIVEL = "d (Plate avec SP)";
        public const string TABLE_6_BSP = "bsp";
        public const string TABLE_6_HSP = "hsp";
        public const string TABLE_6_TSP = "tsp";
        public const string TABLE_6_WSP = "wsp";

        #endregion

        #region Swivel

        public const string SWIVEL_TABLE_NAME = "Swivel Plate";
        /// <summary>
        /// "dA" is the text of five constants, in Anchors, Table 6, Swivel, Nuts and Bolt.
        /// </summary>
        public const string SWIVEL_DA = "dA";
        /// <summary>
        /// This table writes "dsp" in lower case, while Table 6 writes "dSP"; likewise Nuts uses
        /// "dsg" and Table 6 "dSG". Each table's own constant carries that table's casing.
        /// </summary>
        public const string SWIVEL_DSP = "dsp";
        public const string SWIVEL_BSP = "bsp";
        public const string SWIVEL_HSP = "hsp";
        public const string SWIVEL_TSP = "tsp";
        public const string SWIVEL_WSP = "wsp";
        #endregion

        #region Nuts

        public const string NUTS_TABLE_NAME = "Nuts";
        public const string NUTS_ANCHOR_CODE = "Anchor Code";
        public const string NUTS_DA = "dA";
        public const string NUTS_DSG = "dsg";
        public const string NUTS_E = "e";
        #endregion

        #region Bolts

        public const string BOLT_TABLE_NAME = "Bolt";
        /// <summary>
        /// This table writes "ID" in capitals, whereas the other identifier columns in this class
        /// use "Id".
        /// </summary>
        public const string BOLT_ID = "ID";
        public const string BOLT_THREAD = "Thread";
        public const string BOLT_DA = "dA";
        public const string BOLT_FY = "fy";
        public const string BOLT_FUA = "fua";
        public const string BOLT_STRESS_ARE_ASP = "Stress Are Asp";
        public const string BOLT_DSG = "Width Across Flats dsg";
        #endregion

        #region Walings

        public const string WALING_TABLE_NAME = "Waling";
        public const string WALING_DESIGNATION = "Designation";
        public const string WALING_WY = "Wel,y";
        public const string WALING_A = "A";
        public const string WALING_B = "b";
        public const string WALING_H = "H";
        /// <summary>
        /// The stored text is "ss_cat", which shares no part with the constant's name. Searching
        /// the code for either one will not find the other.
        /// </summary>
        public const string WALING_SPRIME = "ss_cat";
        #endregion

        #region WalingSteelGrades

        public const string WALING_STEEL_GRADES_TABLE_NAME = "WalingSteelGrades";
        public const string WALING_STEEL_GRADES_STEEL_GRADE = "SteelGrade";
        public const string WALING_STEEL_GRADES_FY = "Fy";

        #endregion

        #region Boundaries

        public const string BOUNDARIES_TABLE_NAME = "Boundaries";
        public const string BOUNDARIES_VARIABLE_NAME = "VariableName";
        /// <summary>
        /// Each bound is stored once per unit system, as MinMetric, MaxMetric and InitialMetric
        /// beside MinImperial, MaxImperial and InitialImperial, next to the VariableName column.
        /// </summary>
        public const string BOUNDARIES_MIN_METRIC = "MinMetric";
        public const string BOUNDARIES_MAX_METRIC = "MaxMetric";
        public const string BOUNDARIES_INITIAL_METRIC = "InitialMetric";
        public const string BOUNDARIES_MIN_IMPERIAL = "MinImperial";
        public const string BOUNDARIES_MAX_IMPERIAL = "MaxImperial";
        public const string BOUNDARIES_INITIAL_IMPERIAL = "InitialImperial";
        #endregion

        #region TableEN1993-1-1

        public const string TABLE_EN_1993_TABLE_NAME = "TableEN1993-1-1";
        public const string TABLE_EN_1993_STEEL_GRADE = "Steel Grade";
        public const string TABLE_EN_1993_ID = "Id";
        /// <summary>
        /// Thirteen fy columns follow. Each holds its thickness bound in the text, written with
        /// "&lt;=" and "mm", from 3 mm up to 250 mm. A new bound needs a constant in exactly this
        /// form.
        /// </summary>
        public const string TABLE_EN_1993_FY_T_LESS_THAN_3 = "fy t <= 3 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_16 = "fy t <= 16 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_40 = "fy t <= 40 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_50 = "fy t <= 50 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_63 = "fy t <= 63 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_80 = "fy t <= 80 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_90 = "fy t <= 90 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_100 = "fy t <= 100 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_125 = "fy t <= 125 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_140 = "fy t <= 140 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_150 = "fy t <= 150 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_200 = "fy t <= 200 mm";
        public const string TABLE_EN_1993_FY_T_LESS_THAN_250 = "fy t <= 250 mm";
        #endregion

        #region Eurocode_7_1_Factors

        /// <summary>
        /// The eight load factor columns come in Favorable and UnFavorable pairs for soil and wall
        /// under both G and Q. The capital F in "UnFavorable" is part of the stored text.
        /// </summary>
        public const string EUROCODE71FACTORS_TABLE_NAME = "Eurocode_7_1_Factors";
        public const string EUROCODE71FACTORS_APPROACH_NAME = "ApproachName";
        public const string EUROCODE71FACTORS_GAMMA_PA = "GammaPa";
        public const string EUROCODE71FACTORS_GAMMA_PA_STB = "GammaPaStb";
        public const string EUROCODE71FACTORS_GAMMA_PB = "GammaPb";
        public const string EUROCODE71FACTORS_GAMMA_PW_DST = "GammaPwDst";
        public const string EUROCODE71FACTORS_GAMMA_PW_STB = "GammaPwStb";
        public const string EUROCODE71FACTORS_GAMMA_W = "GammaW";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_SOIL_G_FAVORABLE = "GammaLoadsSoilGFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_SOIL_G_UNFAVORABLE = "GammaLoadsSoilGUnFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_SOIL_Q_FAVORABLE = "GammaLoadsSoilQFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_SOIL_Q_UNFAVORABLE = "GammaLoadsSoilQUnFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_WALL_G_FAVORABLE = "GammaLoadsWallGFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_WALL_G_UNFAVORABLE = "GammaLoadsWallGUnFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_WALL_Q_FAVORABLE = "GammaLoadsWallQFavorable";
        public const string EUROCODE71FACTORS_GAMMA_LOADS_WALL_Q_UNFAVORABLE = "GammaLoadsWallQUnFavorable";
        public const string EUROCODE71FACTORS_DRAINED_GAMMA_PHI = "DrainedGammaPhi";
        public const string EUROCODE71FACTORS_DRAINED_GAMMA_C = "DrainedGammaC";
        public const string EUROCODE71FACTORS_UNDRAINED_GAMMA_PHI = "UndrainedGammaPhi";
        public const string EUROCODE71FACTORS_UNDRAINED_GAMMA_C = "UndrainedGammaC";
        public const string EUROCODE71FACTORS_GAMMA_ANC = "GammaAnc";
        public const string EUROCODE71FACTORS_GAMMA_KRZ = "GammaKrz";
        #endregion
    }
}
