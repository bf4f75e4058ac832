using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace SelnozaAbsiWizardLibrary
{
    #region SoilWizard

    /// <summary>
    /// Abstract class use to calculate inclinated charge and horizontal charge
    /// </summary>
    public abstract class SoilWizard
    {
        #region Constructor

        /// <summary>
        /// Default Constructor of SoilWizard
        /// </summary>
        protected SoilWizard()
        {
        }

        #endregion

    }

    #endregion

    #region KayKpyWizard

    /// <summary>
    /// Abstract implementation of SoilWizard.
    /// Use to calculate Ka, Kphi and Ky value
    /// </summary>
    public abstract class KayKpyWizard : SoilWizard
    {
        #region Constructor

        /// <summary>
        /// Default Constructor of KayKpyWizard
        /// </summary>
        protected KayKpyWizard()
        {
        }

        #endregion
    }

    #endregion

    #region SelnozaAbsiWizard

    /// <summary>
    /// Implementation of SoilWizard interface, 
    /// use to calculate the inclinated charge and the horizontal charge if this value is empty
    /// </summary>
    public class SelnozaAbsiWizard : KayKpyWizard
    {
        #region Enumerations

        /// <summary>
        /// enumeration of different soils conditions
        /// </summary>
        public enum EnumConditions
        {
            ActivePressureWeighingCondition,
            PassivePressureWeighingCondition,
            NotWeighingCondition
        }

        #endregion

        #region Constants

        /// <summary>
        /// The Default Condition value : EnumConditions.ActivePressureWeighingCondition
        /// </summary>
        public const EnumConditions ConditionDefaultValue = EnumConditions.ActivePressureWeighingCondition;

        #endregion

        #region Properties

        /// <summary>
        /// Currently selected Condition in EnumConditions
        /// </summary>
        public EnumConditions SelectedCondition { get; set; }

        #endregion

        #region ConditionProperties

        /// <summary>
        /// A reference on ActivePassiveWeighingSelnozaAbsiWizard that contains all wizard page datas for Kay condition
        /// </summary>
        public ActivePassiveWeighingSelnozaAbsiWizard KayWizard { get; set; }

        /// <summary>
        /// A reference on ActivePassiveWeighingSelnozaAbsiWizard that contains all wizard page datas for Kpy condition
        /// </summary>
        public ActivePassiveWeighingSelnozaAbsiWizard KpyWizard { get; set; }

        /// <summary>
        /// A reference on NotWeighingSelnozaAbsiWizard that contains all wizard page datas for NotWeighting condition
        /// </summary>
        public NotWeighingSelnozaAbsiWizard NotWeighingWizard { get; set; }

        /// <summary>
        /// Last Result Calculation Type (Non, between 2 values or between 2 pages)
        /// </summary>
        public EnumResultType LastResultCalculationType { get; set; }

        #endregion

        #region Variables

        /// <summary>
        /// reader used to obtain the tabulated values
        /// </summary>
        private readonly SelnozaAbsiReader _reader;

        #endregion

        #region Constructor

        /// <summary>
        /// SelnozaAbsiWizard Constructor
        /// </summary>
        public SelnozaAbsiWizard(SelnozaAbsiReader reader)
        {
            _reader = reader;

            LastResultCalculationType = EnumResultType.NonInterpolated;
            // The Get methods take the condition as a parameter and do not read SelectedCondition.
            SelectedCondition = EnumConditions.ActivePressureWeighingCondition;

            //Initiate Wizard classes
            KayWizard = new ActivePassiveWeighingSelnozaAbsiWizard();
            // Active and passive inputs are kept in separate instances so one cannot overwrite the
            // other.
            KpyWizard = new ActivePassiveWeighingSelnozaAbsiWizard();
            NotWeighingWizard = new NotWeighingSelnozaAbsiWizard();
        }

        #endregion

        #region Helpers

        #region GetInclinedValue

        /// <summary>
        /// Call the appropriated method for calculating the inclinated load 
        /// depending of the condition passed in parameter
        /// </summary>
        /// <param name="condition">the actual EnumConditions condition</param>
        /// <returns>the inclinated load</returns>
        public double GetInclinedValue(EnumConditions condition)
        {
            // Stays NaN when the condition is not matched or phi is not positive. An unset (NaN)
            // phi fails the test.
            double result = Double.NaN;

            if (condition == EnumConditions.NotWeighingCondition)
            {
                // There is no phi guard here. A phi' of exactly 0 returns 1 from the reader.
                result = CalculateInclinatedValue(condition,
                     NotWeighingWizard.SoilFrictionAngle, NotWeighingWizard.AngleBetweenWallAndSoil,
                     NotWeighingWizard.ObliquityLoadQ, NotWeighingWizard.SoilStrainsObliquity);
            }
            else if (condition == EnumConditions.ActivePressureWeighingCondition)
            {
                // When this guard skips the lookup, LastResultCalculationType keeps the value from
                // the previous call.
                if (KayWizard.SoilFrictionAngle > 0)
                {
                    // The argument order must match Get: beta ratio, delta ratio, wall
                    // inclination, phi.
                    result = CalculateInclinatedValue(condition,
                        KayWizard.RatioBetweenSoilInclinationAndFrictionAngle, KayWizard.SoilPressureObliquity,
                        KayWizard.WallInclination, KayWizard.SoilFrictionAngle);
                }
            }
            else if (condition == EnumConditions.PassivePressureWeighingCondition)
            {
                if (KpyWizard.SoilFrictionAngle > 0)
                {
                    result = CalculateInclinatedValue(condition,
                        KpyWizard.RatioBetweenSoilInclinationAndFrictionAngle, KpyWizard.SoilPressureObliquity,
                        KpyWizard.WallInclination, KpyWizard.SoilFrictionAngle);
                }
            }

            return result;
        }

        #endregion

        #region GetHorizontalValue

        /// <summary>
        /// Call the appropriated method for calculating the horizontal load 
        /// depending of the condition passed in parameter only if the 
        /// inclinated load value was not already specified by the user
        /// </summary>
        /// <param name="condition">the actual EnumConditions condition</param>
        /// <returns>the inclinated load</returns>
        public double GetHorizontalValue(EnumConditions condition)
        {
            // Stays 1 for the weighing conditions when phi is below 10.
            double result = 1;
            // This call also updates LastResultCalculationType, even when its result is not used.
            double kay = GetInclinedValue(condition);

            if (condition == EnumConditions.NotWeighingCondition)
            {
                var rad = Tools.DegreesToRadians(NotWeighingWizard.SoilStrainsObliquity);
                // Example: a soil strains obliquity of 20° gives 0.940 × the inclined value.
                result = kay * Math.Cos(rad);
            }
            else
            {
                ActivePassiveWeighingSelnozaAbsiWizard wizard;
                if (condition == EnumConditions.PassivePressureWeighingCondition)
                    wizard = KpyWizard;
                else
                    wizard = KayWizard;

                // The phi table starts at 10. For a phi in (0, 10) the lookup still runs and gives
                // NaN, but the horizontal value stays 1. A NaN phi also fails this test.
                if (wizard.SoilFrictionAngle >= ActivePassiveWeighingSelnozaAbsiWizard.PhiTableStartValue)
                {
                    var soilFrictionAngle = Tools.DegreesToRadians(wizard.SoilFrictionAngle);
                    // SoilPressureObliquity is a ratio of phi, so the product is the obliquity
                    // angle. Example: phi 30 and obliquity 0.667 give about 20°, cos ≈ 0.940, so
                    // the horizontal value is 0.94 × the inclined value.
                    result = kay * Math.Cos(soilFrictionAngle * wizard.SoilPressureObliquity);
                }
            }

            return result;
        }

        #endregion

        #endregion

        #region Actions

        #region CalculateInclinedValue

        /// <summary>
        /// Calculate the inclinated load for the particular condition passed in parameter
        /// Set the LastResultCalculationType for saving the last calculation type
        /// </summary>
        /// <param name="condition">the actual EnumConditions condition</param>
        /// <param name="data1">first data</param>
        /// <param name="data2">second data</param>
        /// <param name="data3">third data</param>
        /// <param name="data4">fourth data</param>
        /// <returns>computed inclinated load</returns>
        private double CalculateInclinatedValue(EnumConditions condition,
            double data1, double data2, double data3, double data4)
        {
            double result = Double.NaN;

            // The reader returns the interpolation kind and gives the coefficient through the out
            // value.
            LastResultCalculationType = _reader.Get(
                condition, data1, data2, data3, data4, out result);

            return result;
        }

        #endregion

        #endregion

    }

    #endregion

    #region ActivePassiveWeighingSelnozaAbsiWizard

    /// <summary>
    /// A class of data for the wizard page Active/Passive Weighing
    /// </summary>
    public class ActivePassiveWeighingSelnozaAbsiWizard
    {
        #region Properties

        /// <summary>
        /// Wall Inclination data of the wizard
        /// </summary>
        public double WallInclination { get; set; }

        /// <summary>
        /// Soil friction angle data of the wizard
        /// </summary>
        public double SoilFrictionAngle { get; set; }

        /// <summary>
        /// Soil Surface Inclination value computed with the
        /// Ratio between the soil inclination and his friction angle and the soil friction angle
        /// </summary>
        public double SoilSurfaceInclination
        {
            // Example: ratio 0.333 with phi 30 gives about 10°.
            get { return (RatioBetweenSoilInclinationAndFrictionAngle * SoilFrictionAngle); }
        }

        /// <summary>
        /// Soil Pressure Inclination value computed with the
        /// soil pressure obliquity and the soil friction angle
        /// </summary>
        public double SoilPressureInclination
        {
            // Example: obliquity 0.667 with phi 30 gives about 20°.
            get { return (SoilPressureObliquity * SoilFrictionAngle); }
        }

        /// <summary>
        /// Ratio between soil inclination and friction angle data of the wizard
        /// </summary>
        public double RatioBetweenSoilInclinationAndFrictionAngle { get; set; }

        /// <summary>
        /// Soil Pressure Obliquity data of the wizard
        /// </summary>
        public double SoilPressureObliquity { get; set; }

        #endregion

        #region ConstantsPhi

        /// <summary>
        /// Phi table start value : 10 to 45
        /// </summary>
        public const int PhiTableStartValue = 10;

        /// <summary>
        /// Phi table end value : 10 to 45
        /// </summary>
        public const int PhiTableEndValue = 45;

        /// <summary>
        /// Phi table step
        /// </summary>
        public const int PhiTableStep = 5;

        #endregion

        #region ConstantsLambdaPassive

        /// <summary>
        /// Lambda table start value for passive : from 50 to -90
        /// </summary>
        public const int LambdaTableStartValuePassive = 50;

        /// <summary>
        /// Lambda table end value for passive
        /// </summary>
        public const int LambdaTableEndValuePassive = -90;

        /// <summary>
        /// Lambda table step
        /// </summary>
        public const int LambdaTableStepPassive = -5;

        #endregion

        #region ConstantsLambdaActive

        /// <summary>
        /// Lambda table start value
        /// </summary>
        public const int LambdaTableStartValueActive = 80;

        /// <summary>
        /// Lambda table end value
        /// </summary>
        public const int LambdaTableEndValueActive = -80;

        /// <summary>
        /// Lambda table step
        /// </summary>
        public const int LambdaTableStepActive = -5;

        #endregion

        #region ConstantsBeta

        /// <summary>
        /// List of Beta values for each Phi column
        /// </summary>
        public static double[] PassiveBetaOnPhiDefaultValues =
        {
            -1.000, -0.800, -0.667, -0.6, -0.4, -0.333, -0.2, 0.000, 0.2,
            0.333, 0.4, 0.6, 0.667, 0.8,  1.000
        };
        
        /// <summary>
        /// List of Beta values for each Phi column
        /// </summary>
        public static double[] ActiveBetaOnPhiDefaultValues =
        {
            -1.000, -0.800, -0.600, -0.4, -0.2, 0.000, 0.2, 0.4, 0.6, 0.8,  1.000
        };

        #endregion

        #region ConstantsDelta

        /// <summary>
        /// List of Delta values for each Phi column
        /// </summary>
        public static double[] PassiveDeltaOnPhiDefaultValues =
        { 
           -1.000, -0.667, -0.5, -0.333, 0, 0.333, 0.5, 0.667
        };

        /// <summary>
        /// List of Delta values for each Phi column
        /// </summary>
        public static double[] ActiveDeltaOnPhiDefaultValues =
        {
            -1.000, -0.667, 0 , 0.667, 1.000
        };
        
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ActivePassiveWeighingSelnozaAbsiWizard()
        {
            // NaN marks each input as unset until the page fills it in.
            WallInclination = Double.NaN;
            SoilFrictionAngle = Double.NaN;
            RatioBetweenSoilInclinationAndFrictionAngle = Double.NaN;
            SoilPressureObliquity = Double.NaN;
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Get a Lambda table default value for the passive pressure condition
        /// </summary>
        /// <returns></returns>
        public static double[] GetLambdaDefaultValuesButee()
        {
            List<double> result = new List<double>();

            // This gives 29 descending values, 50 down to -90. The page row is (lambda - 50) / -5,
            // so 50 is row 0 and -90 is row 28.
            for (double i = LambdaTableStartValuePassive;
                i >= LambdaTableEndValuePassive; i += LambdaTableStepPassive)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Get a Lambda table default value for the active pressure condition
        /// </summary>
        /// <returns></returns>
        public static double[] GetLambdaDefaultValuesPoussee()
        {
            List<double> result = new List<double>();

            // This gives 33 descending values, 80 down to -80, read as rows 0 to 32.
            for (double i = LambdaTableStartValueActive;
               i >= LambdaTableEndValueActive; i += LambdaTableStepActive)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Get a Phi table default value for each conditions
        /// </summary>
        /// <returns></returns>
        public static double[] GetPhiDefaultValues()
        {
            List<double> result = new List<double>();

            // This gives 8 values, 10 to 45, which are the page columns (phi - 10) / 5.
            for (double i = PhiTableStartValue;
               i <= PhiTableEndValue; i += PhiTableStep)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Set the default values for the automatic wizard
        /// </summary>
        public void SetDefautValuesForAutomaticWizard(double frictionAngle, double soilPressureInclination)
        {
            // Zero wall inclination and a zero beta ratio are both table entries, so those two
            // inputs are never interpolated.
            WallInclination = 0;
            SoilFrictionAngle = frictionAngle;
            RatioBetweenSoilInclinationAndFrictionAngle = 0.0;
            SoilPressureObliquity = soilPressureInclination;
        }

        #endregion

    }
    #endregion

    #region NotWeighingSelnozaAbsiWizard

    /// <summary>
    /// A class of data for the wizard page Not Weighing
    /// </summary>
    public class NotWeighingSelnozaAbsiWizard
    {
        #region Constants
        //Phi : colonnes
        private const double PhiPrimeStartValue = 5.0;
        private const double PhiPrimeEndValue = 45.0;
        private const double PhiPrimeStep = 5.0;

        //Omega lignes
        private const double OmegaStartValue = 10.0;
        private const double OmegaEndValue = 180.0;
        private const double OmegaStep = 5.0;


        //Alpha : Page
        public const int AlphaTableStartValue = -45;
        public const int AlphaTableStep = 5;
        public const int AlphaTableEndValue = 45;

        //Delta : Tables
        public const int DeltaTableStartValue = -45;
        public const int DeltaTableStep = 5;
        public const int DeltaTableEndValue = 45;
        #endregion

        #region Properties
        /// <summary>
        /// Userr Obliquity load data
        /// </summary>
        public double ObliquityLoadQ { get; set; }

        /// <summary>
        /// Soil strains obliquity data
        /// </summary>
        public double SoilStrainsObliquity { get; set; }

        /// <summary>
        /// Soil friction angle data
        /// </summary>
        public double SoilFrictionAngle { get; set; }

        /// <summary>
        /// Angle between Wall and the soil data
        /// </summary>
        public double AngleBetweenWallAndSoil { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public NotWeighingSelnozaAbsiWizard()
        {
            ObliquityLoadQ = double.NaN;
            SoilStrainsObliquity = double.NaN;
            SoilFrictionAngle = double.NaN;
            AngleBetweenWallAndSoil = double.NaN;
        }


        #endregion

        #region Static Methods

        /// <summary>
        /// Get a Phi table defaults values
        /// </summary>
        /// <returns></returns>
        public static double[] GetPhiPrimeDefaultValues()
        {
            List<double> result = new List<double>();

            // This gives 9 values, 5 to 45. The steps are whole numbers, so the double counter
            // adds up exactly.
            for (double i = PhiPrimeStartValue;
               i <= PhiPrimeEndValue; i += PhiPrimeStep)
            {
                result.Add(i);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Get a Omega table defaults values
        /// </summary>
        /// <returns></returns>
        public static double[] GetOmegaDefaultValues()
        {
            List<double> result = new List<double>();

            // This gives 35 values, 10 to 180.
            for (double i = OmegaStartValue;
               i <= OmegaEndValue; i += OmegaStep)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Get default table values for Delta
        /// </summary>
        /// <returns></returns>
        public static double[] GetDeltaDefaultValues()
        {
            List<double> result = new List<double>();

            // This gives 19 values, -45 to 45, which are the page columns (delta + 45) / 5.
            for (double i = DeltaTableStartValue;
               i <= PhiPrimeEndValue; i += PhiPrimeStep)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Get default table values for Alpha
        /// </summary>
        /// <returns></returns>
        public static double[] GetAlphaDefaultValues()
        {
            List<double> result = new List<double>();

            // This gives 19 values, -45 to 45, which are the page rows (alpha + 45) / 5.
            for (double i = AlphaTableStartValue;
               i <= PhiPrimeEndValue; i += PhiPrimeStep)
            {
                result.Add(i);
            }

            return result.ToArray();
        }

        #endregion
    }

    #endregion

    #region Configuration

    /// <summary>
    /// Class that hold default configuration values
    /// </summary>
    internal static class Configuration
    {
        #region File Paths

        #region File Folders

        /// <summary>
        /// Folder path to files that contain Configuration objects for future versions
        /// </summary>
        public const string ConfigurationFileFolder = @".\Config\";

        /// <summary>
        /// Folder path to files that contain Dynamic Library macros
        /// </summary>
        public const string DynamicLibraryFileFolder = @".\DynamicLibrary\";

        /// <summary>
        /// Folder path to files that contain information for Piles DataBase
        /// </summary>
        public const string PilesDataBaseFolder = @".\Piles\";

        /// <summary>
        /// Folder path to files that contain information for Ka, Kp wizard
        /// </summary>
        public const string KaKpDataFilesFolder = @".\PB\";

        /// <summary>
        /// Folder path to files that contain ka coefs
        /// </summary>
        public const string KaDataFilesFolder = @".\PB\P\";

        /// <summary>
        /// Folder path to files that contain kp coefs
        /// </summary>
        public const string KpDataFilesFolder = @".\PB\B\";

        /// <summary>
        /// Folder path to files that contain MNP wizard for Soil Properties
        /// </summary>
        public const string MnpDataFilesFolder = @".\PB\MNP\";

        #endregion

        #region File Types

        /// <summary>
        /// Different Paths used in Configuration and other classes
        /// </summary>
        public enum EnumFileType
        {
            /// <summary>
            /// Configuration file : Configuration folder + Configuration file name -> .xml
            /// </summary>
            ConfigurationFile,
            /// <summary>
            /// DynamicLibrary file : DynamicLibrary folder + macro file name -> .xml
            /// </summary>
            DynamicLibraryFile,
            /// <summary>
            /// PilesDataBase file : Piles folder + Piles library file name -> .xml
            /// </summary>
            PilesDataBaseFile,
            /// <summary>
            /// KaKp Index file : PB folder + index file name -> .xml
            /// </summary>
            KaKpIndexFile,
            /// <summary>
            /// Ka file : PB/P/ folder + file name -> .xml
            /// </summary>
            KaFile,
            /// <summary>
            /// Kp file : PB/B/ folder + file name -> .xml
            /// </summary>
            KpFile,
            /// <summary>
            /// MNP file : PB/MNP/ folder + file name -> .xml
            /// </summary>
            MNPFile
        }

        #endregion

        /// <summary>
        /// Return the full correct path of one file depending of his name and type in parameters
        /// </summary>
        /// <param name="fileName">the file name with extension</param>
        /// <param name="fileType">string format of the file type</param>
        /// <returns>file path</returns>
        public static string GetKaKpFilePath(string fileName, EnumFileType fileType)
        {
            return GetFilePath(fileName, fileType);
        }

        #region helper

        /// <summary>
        /// Helper to build a correct path
        /// </summary>
        /// <param name="fileName">the file name with extension</param>
        /// <param name="fileType">string format of the file type</param>
        /// <returns>file path</returns>
        private static string GetFilePath(string fileName, EnumFileType fileType)
        {
            string folderPath = string.Empty;

            //Choose Folder
            switch (fileType)
            {
                case EnumFileType.ConfigurationFile:
                    folderPath = ConfigurationFileFolder; break;
                case EnumFileType.DynamicLibraryFile:
                    folderPath = DynamicLibraryFileFolder; break;
                case EnumFileType.PilesDataBaseFile:
                    folderPath = PilesDataBaseFolder; break;
                case EnumFileType.KaKpIndexFile:
                    folderPath = KaKpDataFilesFolder; break;
                case EnumFileType.KaFile:
                    folderPath = KaDataFilesFolder; break;
                case EnumFileType.KpFile:
                    folderPath = KpDataFilesFolder; break;
                case EnumFileType.MNPFile:
                    folderPath = MnpDataFilesFolder; break;
            }

            //Build the correct path
            var result = string.Empty;
            // CodeBase is a file URI; its local path gives the assembly's folder on any system.
            var codebase = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            // GetDirectoryName returns null for a root path.
            if (codebase == null)
                throw new NullReferenceException();

            result = System.IO.Path.Combine(codebase, folderPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));

            if (!string.IsNullOrEmpty(fileName))
            {
                result = System.IO.Path.Combine(result, fileName);

                // Resolves the ".\" folder segment into an absolute path. With no file name the
                // folder path is returned as it stands.
                result = System.IO.Path.GetFullPath(result);
            }

            return result;
        }

        #endregion

        #endregion

        #region Const values

        /// <summary>
        /// Value used when a case is empty in KaKpResultTables
        /// </summary>
        public const double KaKpResultTablesEmptyCellValue = 999;

        /// <summary>
        /// Index file name to read Kp data
        /// </summary>
        public const string KpIndexFile = "Butee1.txt";
        
        /// <summary>
        /// Index file name to read Ka data
        /// </summary>
        public const string KaIndexFile = "Poussee1.txt";

        /// <summary>
        /// Index file name to read Mn data
        /// </summary>
        public const string MnpIndexFile = "Mnp1.txt";

        #endregion

    }

    #endregion

    #region SelnozaAbsiReader

    /// <summary>
    /// Class that implement the reader of the Selnozadata. it's a singleton.
    /// </summary>
    public sealed class SelnozaAbsiReader : ISelnozaAbsiReader
    {
        #region instance

        /// <summary>
        /// the instance of the reader
        /// </summary>
        private static readonly SelnozaAbsiReader m_Instance = new SelnozaAbsiReader();

        #endregion

        private class DoubleBorne
        {
            public double borneSup;
            public double borneInf;
            public double valeur;

            /// <summary>
            /// indique si la valeur d'origine est entre une borne sup et une borne inf
            /// du tableau foruni en parametre
            /// </summary>
            public bool estValid;
            /// <summary>
            /// inddique si la valeur d'origine est egale a une borne sup ou une borne inf
            /// du tableau fourni en parametre
            /// </summary>
            public bool estEgalAUneBorne;

            /// <summary>
            /// Finds the first pair of adjacent table entries that encloses the value. The table
            /// may be ascending or descending, so borneInf is the earlier entry, not the smaller
            /// one. Example: 77 in the active lambda table (80, 75, ...) gives borneInf 80 and
            /// borneSup 75, while 6 in (5, 10) gives 5 and 10. A value equal to an entry collapses
            /// both bounds onto it. NaN, a value out of range, or a table with fewer than two
            /// entries leaves estValid false.
            /// </summary>
            public DoubleBorne(double valeurBornee, double[] bornes)
            {
                bool borneTrouvee = false;
                int i = 0;

                this.valeur = valeurBornee;

                while (borneTrouvee == false && i < bornes.Length - 1)
                {
                    if ((valeurBornee >= bornes[i] && valeurBornee <= bornes[i + 1])
                        || (valeurBornee >= bornes[i + 1] && valeurBornee <= bornes[i]))
                    {
                        estEgalAUneBorne = false;

                        this.borneInf = bornes[i];
                        this.borneSup = bornes[i + 1];

                        // An entry matched exactly is reported as a bound. Later code then puts
                        // zero weight on the far side and, when both dimensions of a page are
                        // exact, reports no interpolation.
                        if (borneInf == valeurBornee)
                        {
                            borneSup = borneInf;
                            estEgalAUneBorne = true;
                        }
                        if (borneSup == valeurBornee)
                        {
                            borneInf = borneSup;
                            estEgalAUneBorne = true;
                        }

                        borneTrouvee = true;
                    }

                    ++i;
                }

                estValid = borneTrouvee;
            }
        }

        #region COORDONNEE RECTANGULAIRE
        /// <summary>
        /// Classe contenant une coordonnée avec des valeurs x et y
        /// </summary>
        private class SelnozaAbsiCoord
        {
            public double x;
            public double y;

            public SelnozaAbsiCoord(double x, double y)
            {
                this.x = x;
                this.y = y;
            }

            public SelnozaAbsiCoord()
            {

            }
        }
        #endregion COORDONNEE RECTANGULAIRE

        #region POINT SELNOZA ABSI (polaire)
        /// <summary>
        /// Conteneur qui agrège une valeur double et une coordonnée
        /// </summary>
        private class SelnozaAbsiValue
        {
            public double value;
            public SelnozaAbsiCoord coord;

            public SelnozaAbsiValue()
            {
                value = 0;
                coord = new SelnozaAbsiCoord();
            }

        }
        #endregion POINT SELNOZA ABSI (polaire)

        #region CARRE DE VALEURS INTERPOLEES
        /// <summary>
        /// Conteneur qui agrège quatre points (POINT SELNOZA ABSI)
        /// </summary>
        private class CarreDeValeur
        {
            public SelnozaAbsiValue pointHautGauche;
            public SelnozaAbsiValue pointHautDroit;
            public SelnozaAbsiValue pointBasGauche;
            public SelnozaAbsiValue pointBasDroit;

            #region METHODES PRIVEES

            /// <summary>
            /// Calculer le ratio entre deux valeur sur une cible.
            /// 
            /// </summary>
            private static double ratio(double valHaute, double valBasse, double valCible)
            {
                // Coincident bounds give a ratio of 0, so a collapsed dimension takes the value of
                // its "basse" side instead of dividing by zero. Example: ratio(10, 5, 6) = 0.2.
                double ht = 0;
                double denominateur = (valHaute - valBasse);

                if (denominateur != 0)
                    ht = ((valCible - valBasse) / denominateur);

                return ht;
            }

            /// <summary>
            /// Interpoler une valeur entre deux valeurs extremes a partir d'un ratio
            /// 
            /// </summary>
            private static double interpoleValeur(double valHaute, double valBasse, double ratio)
            {
                // Example: interpoleValeur(3, 1, 0.25) = 1.5. A ratio of 0 returns valBasse and a
                // ratio of 1 returns valHaute.
                return (valBasse + (valHaute - valBasse) * ratio);
            }
            #endregion METHODES PRIVEES

            public CarreDeValeur()
            {
                pointBasDroit = new SelnozaAbsiValue();
                pointBasGauche = new SelnozaAbsiValue();
                pointHautDroit = new SelnozaAbsiValue();
                pointHautGauche = new SelnozaAbsiValue();
            }

            #region METHODES PUBLICS
            /// <summary>
            /// Interpoler deux valeurs de coordonnees puis les doubles associées
            /// </summary>
            public double getValueAtTarget(SelnozaAbsiCoord target)
            {
                // Bilinear interpolation. The y weight comes from the right-hand column and the x
                // weight from the top-right and bottom-left corners, so all four corners must
                // share the same two x and two y values. Example: with y bounds 5 (haut) and 10
                // (bas) and target 6, the weight is 0.8 toward the haut value. With x bounds 0 and
                // 0.2 and target 0.1, the weight is 0.5.
                double nouvCoordY = ratio(pointHautDroit.coord.y, pointBasDroit.coord.y, target.y);
                double nouvCoordX = ratio(pointHautDroit.coord.x, pointBasGauche.coord.x, target.x);

                double nouvDoubleDroite = interpoleValeur(pointHautDroit.value, pointBasDroit.value, nouvCoordY);
                double nouvDoubleGauche = interpoleValeur(pointHautGauche.value, pointBasGauche.value, nouvCoordY);
                return interpoleValeur(nouvDoubleDroite, nouvDoubleGauche, nouvCoordX);
            }

            /// <summary>
            /// Teste de validation de ce carre
            /// </summary>
            public bool estValid()
            {
                // A NaN corner can come from an empty table cell (999) or an unparsable token. It
                // makes the square invalid, and the NaN then spreads through the outer square to
                // the final result.
                return (!double.IsNaN(pointHautGauche.value) &&
                    !double.IsNaN(pointHautDroit.value) &&
                        !double.IsNaN(pointBasDroit.value)
                            && !double.IsNaN(pointBasGauche.value));
            }
            #endregion METHODES PUBLICS
        }
        #endregion CARRE DE VALEURS INTERPOLEES

        /// <summary>
        /// The condition is kept in a field rather than passed down. GetValeurDansPage therefore
        /// works with whatever condition the latest Get call stored.
        /// </summary>
        private SelnozaAbsiWizard.EnumConditions typeMilieu;

        #region REDEFINED (INTERFACE)

        /// <summary>
        /// Retourner une page de tableau en tableau 2D simple
        /// </summary>
        public List<List<double>> GetPage(SelnozaAbsiWizard.EnumConditions typeMilieu, double value1, double value2)
        {
            List<List<double>> result = new List<List<double>>();

            //Sélectionner le fichier d'index en fonction du type demandé
            Configuration.EnumFileType typeDuFichierDonnee = Configuration.EnumFileType.KaFile;
            string fichierIndex = string.Empty;
            if (typeMilieu == SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition)
            {
                fichierIndex = Configuration.KpIndexFile;
                typeDuFichierDonnee = Configuration.EnumFileType.KpFile;
            }
            else if (typeMilieu == SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition)
            {
                fichierIndex = Configuration.KaIndexFile;
                typeDuFichierDonnee = Configuration.EnumFileType.KaFile;
            }
            else if (typeMilieu == SelnozaAbsiWizard.EnumConditions.NotWeighingCondition)
            {
                fichierIndex = Configuration.MnpIndexFile;
                typeDuFichierDonnee = Configuration.EnumFileType.MNPFile;
            }

            //Trouver le bon numero de fichier
            string indexFilePath = Configuration.GetKaKpFilePath(
                fichierIndex, Configuration.EnumFileType.KaKpIndexFile);
            int numeroFichier = -1;

            #region MNP File Choice

            // On sait que le fichier Index pour le fichier Mnp n'est pas utilise
            // donc on fait un premier tri qui est exact
            // pour trouver le premier numéro de fichier qui contient la valeur entre
            // 2 doubles fournis par l'utilisateur
            if (typeMilieu == SelnozaAbsiWizard.EnumConditions.NotWeighingCondition)
            {
                // MNP pages are numbered from value1 and value2 without the index file. With k =
                // (value2 - 5) / 5, below 20 the number is 36 * (value1 - 5) / 5 + k. For example,
                // value1 = 5 with value2 = 10 gives 1, and value1 = 15 with value2 = 180 gives
                // 107. Any value1 below 20, or exactly 20, 25, 30, 35, 40 or 45, sets a number.
                // Any other value1 leaves -1, which gives an empty page.
                if (value1 < 20)
                {
                    numeroFichier = Convert.ToInt32
                        (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + ((value2 - 5) / 5));
                }
                // The count continues after the previous band: value1 = 20 with value2 = 10 gives
                // 108, and with value2 = 180 it gives 142.
                if (value1 == 20)
                {
                    numeroFichier = Convert.ToInt32
                        (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 1));
                }
                if (value1 == 25)
                {
                    // value1 = 25 with value2 = 10 gives 143, straight after the last page of 20.
                    numeroFichier = Convert.ToInt32
                        (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 2));
                }
                if (value1 == 30)
                {
                    // value1 = 30 with value2 = 10 gives 178.
                    numeroFichier = Convert.ToInt32
                        (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 3));
                }
                if (value1 == 35)
                {
                    // From 35 upward the number advances by 2 per step of value2. value1 = 35
                    // gives 213 for value2 = 10 and 215 for value2 = 15. value1 = 40 starts at 283
                    // and value1 = 45 starts at 353.
                    numeroFichier = Convert.ToInt32
                        ((2 * (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 4))) - 213);
                }
                if (value1 == 40)
                {
                    numeroFichier = Convert.ToInt32
                        ((2 * (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 5))) - 213);
                }
                if (value1 == 45)
                {
                    numeroFichier = Convert.ToInt32
                        ((2 * (((value1 - 5) / 5) + ((value1 - 5) / 5) * 35 + (((value2 - 5) / 5) - 6))) - 213);
                }
            }
            else
            {
                // The index line must match value1 and value2 exactly. The beta and delta arrays
                // in code must therefore read back equal to the text in the index file, for
                // example 0.333 and not 1/3.
                GetFileNumber(indexFilePath, value1, value2, out numeroFichier);
            }

            #endregion

            // With no page number the result is an empty list. Callers that index into it will
            // throw.
            if (numeroFichier != -1)
            {
                // Page files are named "<number>.txt" in the folder for the condition's file type.
                string filePath = Configuration.GetKaKpFilePath(
                    numeroFichier.ToString() + ".txt", typeDuFichierDonnee);
                result = GetValues(filePath);
            }

            return result;
        }


        /// <summary>
        /// Obtenir une value sur le tableau 2D n°3
        /// </summary>
        public EnumResultType Get(SelnozaAbsiWizard.EnumConditions typeMilieu,
            double value1, double value2, double value3, double value4, out double resultat)
        {
            // This must be set before any interpolation, because GetValeurDansPage reads the field
            // to choose the page and the row and column formulas.
            this.typeMilieu = typeMilieu;

            // Le resultat de la séparation des doubles entre une valeur
            // inf et sup pour les quatres double passé en parametre
            // Exemple : x=6, xinf=5, xsup=10
            DoubleBorne xArrondi;
            DoubleBorne yArrondi;
            DoubleBorne zArrondi;
            DoubleBorne wArrondi;
            EnumResultType result;//Résultat sur le type d'interpolation

            // A phi' of exactly 0 lies outside the table, which starts at 5. It returns 1
            // directly, without reading any file.
            if (typeMilieu == SelnozaAbsiWizard.EnumConditions.NotWeighingCondition && value1 == 0)
            {
                resultat = 1;
                result = EnumResultType.NonInterpolated;
            }
            else
            {
                #region Setting Borders of values

                //initialiser la valeur avec les valeurs arrondie (inf et sup)
                switch (typeMilieu)
                {
                    case SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition:
                        {
                            // Argument order matters: value1 is bracketed by the beta/phi table,
                            // value2 by the delta/phi table, value3 by lambda and value4 by phi.
                            // value1 and value2 choose the page, while value3 and value4 choose
                            // the row and column inside it.
                            xArrondi = new DoubleBorne(value1, ActivePassiveWeighingSelnozaAbsiWizard.PassiveBetaOnPhiDefaultValues);
                            yArrondi = new DoubleBorne(value2, ActivePassiveWeighingSelnozaAbsiWizard.PassiveDeltaOnPhiDefaultValues);
                            zArrondi = new DoubleBorne(value3, ActivePassiveWeighingSelnozaAbsiWizard.GetLambdaDefaultValuesButee());
                            wArrondi = new DoubleBorne(value4, ActivePassiveWeighingSelnozaAbsiWizard.GetPhiDefaultValues());
                            break;
                        }
                    case SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition:
                        {
                            xArrondi = new DoubleBorne(value1, ActivePassiveWeighingSelnozaAbsiWizard.ActiveBetaOnPhiDefaultValues);
                            yArrondi = new DoubleBorne(value2, ActivePassiveWeighingSelnozaAbsiWizard.ActiveDeltaOnPhiDefaultValues);
                            zArrondi = new DoubleBorne(value3, ActivePassiveWeighingSelnozaAbsiWizard.GetLambdaDefaultValuesPoussee());
                            wArrondi = new DoubleBorne(value4, ActivePassiveWeighingSelnozaAbsiWizard.GetPhiDefaultValues());
                            break;
                        }
                    case SelnozaAbsiWizard.EnumConditions.NotWeighingCondition:
                        {
                            // value1 is phi', value2 is omega (these two choose the page), value3
                            // is alpha (row) and value4 is delta (column).
                            xArrondi = new DoubleBorne(value1, NotWeighingSelnozaAbsiWizard.GetPhiPrimeDefaultValues());
                            yArrondi = new DoubleBorne(value2, NotWeighingSelnozaAbsiWizard.GetOmegaDefaultValues());
                            zArrondi = new DoubleBorne(value3, NotWeighingSelnozaAbsiWizard.GetAlphaDefaultValues());
                            wArrondi = new DoubleBorne(value4, NotWeighingSelnozaAbsiWizard.GetDeltaDefaultValues());
                            break;
                        }
                    default:
                        {
                            // Only an enum value outside the three named conditions reaches this
                            // branch. It uses the passive tables.
                            xArrondi = new DoubleBorne(value1, ActivePassiveWeighingSelnozaAbsiWizard.PassiveBetaOnPhiDefaultValues);
                            yArrondi = new DoubleBorne(value2, ActivePassiveWeighingSelnozaAbsiWizard.PassiveDeltaOnPhiDefaultValues);
                            zArrondi = new DoubleBorne(value3, ActivePassiveWeighingSelnozaAbsiWizard.GetLambdaDefaultValuesButee());
                            wArrondi = new DoubleBorne(value4, ActivePassiveWeighingSelnozaAbsiWizard.GetPhiDefaultValues());
                            break;
                        }

                }
                #endregion

                //calculer la valeur
                if (xArrondi.estValid && yArrondi.estValid && zArrondi.estValid && wArrondi.estValid)
                {
                    // interpoler
                    resultat = GetValeurInterpolee(xArrondi, yArrondi, zArrondi, wArrondi);
                }
                else
                {
                    // If any input lies outside its table, the result is NaN and no file is read.
                    resultat = Double.NaN;
                }


                //déterminer quel genre de calcule a été utilisé pour 
                //savoir si on a pu faire un calcul
                if (xArrondi.estEgalAUneBorne && yArrondi.estEgalAUneBorne)
                {
                    // An input out of range leaves estEgalAUneBorne false, so an invalid call
                    // reports InterpolateBetweenSeveralPages alongside its NaN result.
                    if (zArrondi.estEgalAUneBorne && wArrondi.estEgalAUneBorne)
                    {
                        result = EnumResultType.NonInterpolated;
                    }
                    else
                    {
                        result = EnumResultType.InterpolateInsideOnePage;
                    }
                }
                else
                {
                    // Reached whenever the page-choosing value1 or value2 is not exactly on a
                    // table entry.
                    result = EnumResultType.InterpolateBetweenSeveralPages;
                }
            }

            return result;
        }

        #endregion REDEFINED (INTERFACE)

        #region METHODES UTILITAIRES

        /// <summary>
        /// Obtenir une value sur le tableau 2D n°3
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        ///<param name="value3"></param>
        ///<param name="value4"></param>
        /// <returns></returns>
        private double GetValeurInterpolee(DoubleBorne value1, DoubleBorne value2, DoubleBorne value3, DoubleBorne value4)
        {            
            double resultat;
            // x carries value2 and y carries value1, matching the corner layout below.
            SelnozaAbsiCoord coord = new SelnozaAbsiCoord(value2.valeur, value1.valeur);

            //composer le carré des valeurs
            CarreDeValeur valeurs = new CarreDeValeur();

            // Outer square: value1 runs along y, with the "haut" corners on its borneInf. value2
            // runs along x, with the "gauche" corners on its borneInf. Each corner is itself a
            // full in-page interpolation over value3 and value4, so one Get makes 16
            // GetValeurDansPage calls, each reading a page file. For the weighing conditions each
            // call also reads the index file. Collapsed bounds read the same page more than once.
            valeurs.pointHautGauche.coord.y = value1.borneInf;
            valeurs.pointHautGauche.coord.x = value2.borneInf;
            valeurs.pointHautGauche.value = GetValeurInterpoleeDansPage(value1.borneInf, value2.borneInf, value3, value4);

            valeurs.pointHautDroit.coord.y = value1.borneInf;
            valeurs.pointHautDroit.coord.x = value2.borneSup;
            valeurs.pointHautDroit.value = GetValeurInterpoleeDansPage(value1.borneInf, value2.borneSup, value3, value4);

            valeurs.pointBasGauche.coord.y = value1.borneSup;
            valeurs.pointBasGauche.coord.x = value2.borneInf;
            valeurs.pointBasGauche.value = GetValeurInterpoleeDansPage(value1.borneSup, value2.borneInf, value3, value4);

            valeurs.pointBasDroit.coord.y = value1.borneSup;
            valeurs.pointBasDroit.coord.x = value2.borneSup;      
            valeurs.pointBasDroit.value = GetValeurInterpoleeDansPage(value1.borneSup, value2.borneSup, value3, value4);
                        

            if (valeurs.estValid())
            {
                resultat = valeurs.getValueAtTarget(coord);
            }
            else
            {
                resultat = double.NaN;
            }
            return resultat;
        }

        private double GetValeurInterpoleeDansPage(double value1, double value2, DoubleBorne value3, DoubleBorne value4)
        {
            double resultat;
            // x carries value4 (column) and y carries value3 (row).
            SelnozaAbsiCoord coord = new SelnozaAbsiCoord(value4.valeur, value3.valeur);

            //composer le carré des valeurs
            CarreDeValeur valeurs = new CarreDeValeur();

            //1. point haut gauche ou inf X et inf Y
            valeurs.pointHautGauche.coord.y = value3.borneInf;
            // Every corner here is a single cell of the page chosen by value1 and value2.
            valeurs.pointHautGauche.coord.x = value4.borneInf;
            valeurs.pointHautGauche.value = GetValeurDansPage(value1, value2, value3.borneInf, value4.borneInf);

            //2. point haut droit ou inf Y et sup X
            valeurs.pointHautDroit.coord.y = value3.borneInf;
            valeurs.pointHautDroit.coord.x = value4.borneSup;
            valeurs.pointHautDroit.value = GetValeurDansPage(value1, value2, value3.borneInf, value4.borneSup);

            //3. point bas gauche ou sup Y et inf X
            valeurs.pointBasGauche.coord.y = value3.borneSup;
            valeurs.pointBasGauche.coord.x = value4.borneInf;       
            valeurs.pointBasGauche.value = GetValeurDansPage(value1, value2, value3.borneSup, value4.borneInf);

            //4. point bas droit ou sup Y et sup X
            valeurs.pointBasDroit.coord.y = value3.borneSup;
            valeurs.pointBasDroit.coord.x = value4.borneSup;
            valeurs.pointBasDroit.value = GetValeurDansPage(value1, value2, value3.borneSup, value4.borneSup);

            if (valeurs.estValid())
            {
                resultat = valeurs.getValueAtTarget(coord);
            }
            else
            {
                resultat = double.NaN;
            }
            return resultat;
        }

        /// <summary>
        /// A partir de deux doubles donnés par l'utilisateur,
        /// trouver dans les 2 colonnes lesquelles sont valides
        /// et retourner la valeur du milieu du tableau 2D n° 3
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="value3"></param>
        /// <param name="value4"></param>
        /// <returns></returns>
        private double GetValeurDansPage(double value1, double value2, double value3, double value4)
        {

            //Obtenir une page
            List<List<double>> tablePage = GetPage(this.typeMilieu, value1, value2);

            double resultat;

            int i = 0;
            int j = 0;


            switch (typeMilieu)
            {
                //Récupérer le bon index de ligne et de colonne
                case SelnozaAbsiWizard.EnumConditions.PassivePressureWeighingCondition:
                    {
                        //set index pour parcourir le tableau brute
                        i = (int)((value3 - ActivePassiveWeighingSelnozaAbsiWizard.LambdaTableStartValuePassive) / ActivePassiveWeighingSelnozaAbsiWizard.LambdaTableStepPassive);
                        // Example: passive lambda 40 gives row (40 - 50) / -5 = 2, and phi 45
                        // gives column 7.
                        j = (int)((value4 - ActivePassiveWeighingSelnozaAbsiWizard.PhiTableStartValue) / ActivePassiveWeighingSelnozaAbsiWizard.PhiTableStep);
                        break;
                    }
                case SelnozaAbsiWizard.EnumConditions.ActivePressureWeighingCondition:
                    {
                        //set index pour parcourir le tableau brute
                        i = (int)((value3 - ActivePassiveWeighingSelnozaAbsiWizard.LambdaTableStartValueActive) / ActivePassiveWeighingSelnozaAbsiWizard.LambdaTableStepActive);
                        // Example: active lambda -80 gives row 32, the last of 33 rows.
                        j = (int)((value4 - ActivePassiveWeighingSelnozaAbsiWizard.PhiTableStartValue) / ActivePassiveWeighingSelnozaAbsiWizard.PhiTableStep);

                        break;
                    }
                case SelnozaAbsiWizard.EnumConditions.NotWeighingCondition:
                    {
                        //set index pour parcourir le tableau brute
                        i = (int)((value3 - NotWeighingSelnozaAbsiWizard.AlphaTableStartValue) / NotWeighingSelnozaAbsiWizard.AlphaTableStep);
                        // Example: alpha -45 gives row 0, and delta 45 gives column 18.
                        j = (int)((value4 - NotWeighingSelnozaAbsiWizard.DeltaTableStartValue) / NotWeighingSelnozaAbsiWizard.DeltaTableStep);
                        break;
                    }
            }

            // i and j come only from table bounds, so they are whole indexes: row i counts
            // non-blank lines of the page file, and column j counts space-separated tokens. When
            // no page file was found the list is empty and this indexing throws
            // ArgumentOutOfRangeException.
            resultat = tablePage[i][j];

            return resultat;
        }

        /// <summary>
        /// Obtenir le numéro de fichier (index de fichier) correspondant au deux doubles d'entrée
        /// </summary>
        /// <param name="indexFilePath"></param>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <param name="filenumber"></param>
        /// <returns></returns>

        private bool GetFileNumber(string indexFilePath, double value1, double value2, out int filenumber)
        {
            filenumber = -1;

            // Format des nombres 
            NumberFormatInfo formatNumber = new NumberFormatInfo();
            // A decimal point is used whatever the current culture is.
            formatNumber.NumberDecimalSeparator = ".";

            // Each index line is read as "fileNumber value1 value2". A missing file makes OpenRead
            // throw.
            System.IO.FileStream file = System.IO.File.OpenRead(indexFilePath);
            System.IO.StreamReader fileReader = new System.IO.StreamReader(file);

            //Cherche si les valeurs passées en parametres sont valides sur une ligne
            while (!fileReader.EndOfStream)
            {
                string chCurrentLine = fileReader.ReadLine();
                string[] strtok = chCurrentLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                // Lines with fewer than three tokens, such as headers, are skipped.
                if (strtok.Length > 2)
                {
                    int nouvFileIndex;
                    double val1, val2;

                    //verifier que les deux valeurs de la ligne sont egale a
                    //value1 et value2
                    if (int.TryParse(strtok[0], out nouvFileIndex)
                        && double.TryParse(strtok[1], NumberStyles.Number, formatNumber, out val1)
                        && double.TryParse(strtok[2], NumberStyles.Number, formatNumber, out val2)
                        && val1 == value1 && val2 == value2)
                    {
                        // The first matching line wins. If nothing matches, the number stays -1.
                        filenumber = nouvFileIndex;
                        break;
                    }
                }
            }

            fileReader.Close();
            file.Close();

            return filenumber != int.MinValue;

        }

        /// <summary>
        /// Obtenir les valeurs d'un fichier d'index à une valeur filenumber donnée en parametre
        /// de cette fonction
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private List<List<double>> GetValues(string filePath)
        {
            List<List<double>> result = new List<List<double>>();

            // Format des nombres 
            NumberFormatInfo formatNumber = new NumberFormatInfo();
            formatNumber.NumberDecimalSeparator = ".";

            System.IO.FileStream file = System.IO.File.OpenRead(filePath);
            System.IO.StreamReader fileReader = new System.IO.StreamReader(file);
            string chCurrentLine = string.Empty;

            while (!fileReader.EndOfStream)
            {
                //obtenir chaque valeurs séparée par un espace sur une ligne
                chCurrentLine = fileReader.ReadLine();
                // Blank lines are not counted, so row indexes count only lines that hold values.
                if (!string.IsNullOrEmpty(chCurrentLine.Trim()))
                {
                    double val;

                    List<double> lignes = new List<double>();
                    // Only spaces separate values. A tab-separated pair forms one token that does
                    // not parse and becomes NaN.
                    foreach (var token in chCurrentLine.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        double insertedValue = double.NaN;

                        // An unparsable token still adds a NaN entry, which keeps the later
                        // columns in their positions.
                        if (double.TryParse(token, NumberStyles.Number, formatNumber, out val))
                        {
                            // 999 marks an empty cell and is stored as NaN, so any interpolation
                            // that touches it returns NaN.
                            if (val != Configuration.KaKpResultTablesEmptyCellValue)
                                insertedValue = val;
                        }
                        lignes.Add(insertedValue);
                    }
                    result.Add(lignes);
                }
            }

            fileReader.Close();
            file.Close();

            return result;
        }
        #endregion METHODES UTILITAIRES
    }

    #endregion

    #region SelnozaAbsiTools

    /// <summary>
    /// A static class used for common conversion and others methods
    /// </summary>
    public static class Tools
    {
        #region Static methods

        /// <summary>
        /// Convert an angle from degrees to radians
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static double DegreesToRadians(double angle)
        {
            // Example: 180 gives π.
            return (Math.PI * angle) / 180.0;
        }

        /// <summary>
        /// Convert an angle from radians to degrees
        /// </summary>
        /// <param name="angle"></param>
        /// <returns></returns>
        public static double RadiansToDegrees(double angle)
        {
            return angle * (180.0 / Math.PI);
        }

        #endregion
    }

    #endregion


    /// <summary>
    /// Enum for the different result types of ISelnozaAbsiReader.Get
    /// </summary>
    public enum EnumResultType
    {
        /// <summary>
        /// No interpolation
        /// </summary>
        NonInterpolated = 0,
        /// <summary>
        /// Interpolation between 2 values
        /// </summary>
        InterpolateInsideOnePage = 1,
        /// <summary>
        /// Interpolation between 2 matrix
        /// </summary>
        InterpolateBetweenSeveralPages = 2,
    }


    /// <summary>
    /// Interface for reading Selnozaabsi Wizard
    /// </summary>
    public interface ISelnozaAbsiReader
    {
        /// <summary>
        /// Obtenir une Page
        /// </summary>
        List<List<double>> GetPage(SelnozaAbsiWizard.EnumConditions typeMilieu, double value1, double value2);

        /// <summary>
        /// Obtenir une value sur le tableau 2D n°3
        /// </summary>
        EnumResultType Get(SelnozaAbsiWizard.EnumConditions typeMilieu,
            double value1, double value2, double value3, double value4, out double resultat);
    }
}
