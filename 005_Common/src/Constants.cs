using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Enums;

namespace Common
{
    public static class Constants
    {
        /// <summary>
        /// Excel filtred file selection.
        /// </summary>
        public const string FilterExcelFile =
            "Excel file (*.xls,*.xlsx) | *.xls; *.xlsx;";
        
        /// <summary>
        /// "en-US".
        /// </summary>
        public const string DefaultLanguageValue = "en-US";
        
        /// <summary>
        /// <see cref="UnitSystem.Metric"/>.
        /// </summary>
        public const UnitSystem DefaultUnitSystem = UnitSystem.Metric;

        /// <summary>
        /// <see cref="CalculationMethod.EC3"/>.
        /// </summary>
        public const CalculationMethod DefaultCalculationMethod =
            CalculationMethod.EC3;

        /// <summary>
        /// Name for the resources dll.
        /// </summary>
        public const string ResourcesAssembly = "Resources";
        
        /// <summary>
        /// 3.28084 ratio conversion.
        /// </summary>
        public const double MetersToFeetRatio = 3.28084;

        // Number of digits to be shown for numbers in the UI
        /// <summary>
        /// "N2" ratio conversion.
        /// </summary>
        public const string DoubleToStringFormat = "N2";

        /// <summary>
        /// "F2" ratio conversion.
        /// </summary>
        public const string ImperialDoubleToStringFormat = "F2";

        /// <summary>
        /// "F2" ratio conversion.
        /// </summary>
        public const string LatexDoubleToStringFormat = "F2";

        /// <summary>
        /// name of the project in tool and Anchor Wall Project files in .fenleren.
        /// </summary>
        public const string ProjectName = "FENLEREN";

        /// <summary>
        /// FIle extension for ARC project.
        /// </summary>
        public const string FileExtension = "FENLEREN";

        /// <summary>
        /// .AM2 extension (AM retain project).
        /// </summary>
        public const string PelviRenProjectFileExtension = "AM2";

        /// <summary>
        /// .AM2R extention (AM retain result file).
        /// </summary>
        public const string PelviRenResultFileExtension = "AM2R";
        
        /// <summary>
        /// -imp suffix used to differenciate image for sheet piles.
        /// </summary>
        public const string SheetPileImageImperialSuffix = "-imp";

        /// <summary>
        /// "SheetPiles" folder contening all the images for sheet piles.
        /// </summary>
        public const string SheetPileImageFolder = "SheetPiles";

        /// <summary>
        /// Z is a default value if sheet pile has no profile type or witdh.
        /// </summary>
        public const string SheetPileImageDefaultAZ = "Z";

        /// <summary>
        /// U is a default value used in case of problem with sheet pile type.
        /// </summary>
        public const string SheetPileImageDefaultU = "U";

        /// <summary>
        /// Folder "Icons".
        /// </summary>
        public const string ImageFolder = "Icons";

        /// <summary>
        /// Folder "AnchorCase".
        /// </summary>
        public const string AnchorCasesFolder = "AnchorCase";

        /// <summary>
        /// "1" Index for NbSheetPiles to be computed notification.
        /// </summary>
        public const string NbSheetPilesNotifIndex = "1";

        /// <summary>
        /// "2" Index for NbSteelGrades to be computed notification.
        /// </summary>
        public const string NbSteelGradesNotifIndex = "2";

        /// <summary>
        /// AMLoCor SteelGrade.
        /// </summary>
        public const string AmLocorSteelGrade = "AMLoCor";
        
        /// <summary>
        /// "A 690".
        /// </summary>
        public const string A690SteelGrade = "A 690";

        /// <summary>
        /// Float comparison precision.
        /// </summary>
        public const double Epsilon = 1e-5;

        /// <summary>
        /// Precision after round.
        /// </summary>
        public const int nbDecimalRound = 9;
        
        /// <summary>
        /// ZCoef.
        /// </summary>
        public const double ZCoefClass2 = 45.49;
        
        /// <summary>
        /// ZFactor.
        /// </summary>
        public const double ZFactorClass3 = 66.49;
        
        /// <summary>
        /// UCoef.
        /// </summary>
        public const double UCoefClass2 = 37.49;
        
        /// <summary>
        /// UFactor.
        /// </summary>
        public const double UFactorClass3 = 49.49;

        /// <summary>
        /// Min value.
        /// </summary>
        public const double DefaultMinValue = -2e+8;
        
        /// <summary>
        /// Max value.
        /// </summary>
        public const double DefaultMaxValue = 2e+8;

        /// <summary>
        /// Folder Beta_Standard.
        /// </summary>
        public const string BetaStandardFolder = "Beta_Standard";
        
        /// <summary>
        /// _picture.
        /// </summary>
        public const string BetaStandardPictureSuffix = "_picture";
        
        /// <summary>
        /// Used for installation mode in Anchor Wall computation. (T).
        /// </summary>
        public const Key NewLineShortCut = Key.T;
        
        /// <summary>
        /// Max value for corrosion.
        /// </summary>
        public const int MaxCorrosion = 7;

        /// <summary>
        /// So str cannot be re-calculated.
        /// Normalize(D).ToString()) != "U+00AD"
        /// </summary>
        public const char MagicInvisibleChar = '\u00AD';
        
        /// <summary>
        /// Number of elements to equal a standard harm gamma.
        /// </summary>
        public const int ProjectSpecificGammaStandard = 4;

        /// <summary>
        /// kBa score min value.
        /// </summary>
        public const double kBaMinValue08 = 0.8;
        
        /// <summary>
        /// kBa score min value.
        /// </summary>
        public const double kBaMinValue09 = 0.9;
        
        /// <summary>
        /// kBa score min value.
        /// </summary>
        public const double kBaMinValue1 = 1.0;

        /// <summary>
        /// Default plate E.
        /// </summary>
        public const double DefaultPlateE = 40 / 1000.0;
        
        /// <summary>
        /// "S 355".
        /// </summary>
        public const string TorrevanPlateSteelGrade = "S 355";

        /// <summary>
        /// Double accuracy.
        /// </summary>
        public const double DoubleAccuracy = 0.0001;
        
        /// <summary>
        /// Zlimit for Jarzperel 2016.
        /// </summary>
        public const double ZpileLmin = 0.0193;

        /// <summary>
        /// TakLimitValueStep2.
        /// </summary>
        public const double TaLimitValueStep2 = 0.01225;

        /// <summary>
        /// Defalt lenght for sminLength.
        /// </summary>
        public const double SminLengthDelta = 0.04;

        /// <summary>
        /// Defalt lenght for smaxLengt.
        /// </summary>
        public const double SmaxLenghtDelta1 = 0.04;

        /// <summary>
        /// Defalt lenght for smaxLengt.
        /// </summary>
        public const double SmaxLenghtDelta2 = 0.06;
        
        /// <summary>
        /// EPD Manufacturing EcoSheetPile(s) in kgCO2/m2.
        /// </summary>
        public const double EPDManufacturingEcoSheetPile = -1192;

        /// <summary>
        /// EPD Manufacturing SheetPile(s) in kgCO2/m2.
        /// </summary>
        public const double EPDManufacturingSheetPile = -167;

        /// <summary>
        /// The Eco sheet pile document.
        /// </summary>
        public const string EPDEcoSheetPileDocument =
            "EPD_EcoSheetPile_EN_23.pdf";

        /// <summary>
        /// The EcoSheetPilePlus document.
        /// </summary>
        public const string EPDEcoSheetPilePlusDocument =
            "EPD_EcoSheetPile_Plus_EN_23.pdf";

        /// <summary>
        /// "Industrial sheet pile document".
        /// </summary>
        public const string SteelSheetPilesDocument = "EPD_Dabrowa_Sheetpiles_Final.pdf";

        /// <summary>
        /// ASD Sismical value.
        /// </summary>
        public const double ASDSismicalValue = 1.15;

        /// <summary>
        /// Durability user manual file name
        /// </summary>
        public const string DurabilityUserManual = "Durability_Part_A_User_manual.pdf";

        /// <summary>
        /// Durability technical manual file name
        /// </summary>
        public const string DurabilityTechnicalManual = "Durability_Part_B_Technical_manual.pdf";

        /// <summary>
        /// Durability examples file name
        /// </summary>
        public const string DurabilityExamples = "Durability_Part_C_Examples.pdf";

        /// <summary>
        /// Dralelia user manual file name
        /// </summary>
        public const string DraleliaUserManual = "Dralelia_Part_A_User_manual.pdf";

        /// <summary>
        /// Dralelia technical manual file name
        /// </summary>
        public const string DraleliaTechnicalManual = "Dralelia_Part_B_Technical_manual.pdf";

        /// <summary>
        /// Dralelia examples file name
        /// </summary>
        public const string DraleliaExamples = "Dralelia_Part_C_Examples.pdf";

        /// <summary>
        /// Unit weight front of the water.
        /// </summary>
        public const double WaterWeightFront = 10;

        /// <summary>
        /// Unit weight back of water.
        /// </summary>
        public const double WaterWeightBack = 10;

        /// <summary>
        /// G.
        /// </summary>
        public const double G = 9.81;

        /// <summary>
        /// Maximum number of iterations.
        /// </summary>
        public const int MaximumNumberOfIterations = 500;

        /// <summary>
        /// E.
        /// </summary>
        public const double E = 210000000;

        /// <summary>
        /// Delta length beyond found level to be reached
        /// </summary>
        public const double DeltaLengthForLevelToBeCrossed1 = 0.01d;

        /// <summary>
        /// Delta length beyond found level to be reached
        /// </summary>
        public const double DeltaLengthForLevelToBeCrossed2 = 0.2d;

        /// <summary>
        /// List of admissible CIR types in CBS.
        /// </summary>
        public static readonly string[] CIRTypes =
        {
            "WATER_4", "WATER_3"
        };

        /// <summary>
        /// Values for kW or kT.
        /// </summary>
        public static readonly List<double> KtValues = new List<double> {0.6, 0.9 };
    }
}
