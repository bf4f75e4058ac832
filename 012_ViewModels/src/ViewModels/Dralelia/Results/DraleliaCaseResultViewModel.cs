/*
 * Turns one or two wall calculation results into chart data: E, rotation, MEd, VEd, NEd and
 * pressure profiles against elevation, with axis bounds, tick graduations and labels. With two
 * entries in DraleliaCaseResult, entry 0 is reported as ULS and entry 1 as SLS, and the second
 * adds overlay series on the first one's axes. Update drives everything: it refreshes child view
 * models, then Draw resets the extrema, lets DrawLoads and DrawLoads2 fill series and widen
 * ranges, rounds the ranges and builds graduations, and Update finally raises change
 * notifications. Scenario data comes from _scenarioManager, which SetProjectContext also hands to
 * every child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using ChartControl.Data;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages.Shared;
using ViewModels.Shared;
using ViewModels.ViewModels.Dralelia.Shared;
using Unity;
using CommonServiceLocator;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;

namespace ViewModels.ViewModels.Dralelia.Results
{
    /// <summary>
    /// Holds the case results and the per-level child view models built from the first one. Every
    /// chart property is recomputed by Draw and published by Update, so before the first Update the
    /// series are null and the numeric bounds are zero.
    /// </summary>
    public class DraleliaCaseResultViewModel :
        HandleConversionViewModel<IDraleliaScenario>, IDraleliaCaseResultViewModel
    {
        #region Public properties


        #endregion

        #region Private variables

        /// <summary>
        /// Backing field for ShowOptionsCommand, created on first read and reused afterwards.
        /// </summary>
        private ICommand _showOptionsCommand;
        /// <summary>
        /// One index serves two lists: it selects the entry in BoussinesqName and the value in each
        /// level's BoussinesqLoads.
        /// </summary>
        private int _boussinesqSelectedIndex;
        /// <summary>
        /// The _realMin* fields keep the raw minima found by DrawLoads and DrawLoads2 before Draw
        /// widens and symmetrises the axis bounds; the Real* strings format them for display, and
        /// their maximum counterparts are the _realMax* properties.
        /// </summary>
        private double _realMinE;
        private double _realMinMEd;
        private double _realMinRotation;
        private double _realMinVEd;
        private double _realMinNEd;
        private double _realMinPressure;

        /// <summary>
        /// One view model per level of the first result, filled by the constructor; Update
        /// refreshes them and skips Draw entirely when this list is empty.
        /// </summary>
        public List<IDraleliaLevelResultViewModel> LevelResults { get;  set; } = new List<IDraleliaLevelResultViewModel>();


        #endregion

        #region Public properties
        #region Commands
        #endregion
        /// <summary>
        /// Viewmodel for results
        /// </summary>
        public DraleliaCaseResultViewModel()
            : base(null, default(RegisterToken))
        {
        }

        /// <summary>
        /// Constructor used by Unity. ResultDetails and LevelResults both come from entry 0, so the
        /// list needs at least one entry; a second entry feeds the overlay series, the combined
        /// labels and the shared bottom elevation.
        /// </summary>
        [InjectionConstructor]
        public DraleliaCaseResultViewModel(IMessenger messenger, List<IDraleliaCaseResult> draleliaCaseResult)
            : base(messenger, RegisterToken.Dralelia)
        {
            // The list is kept by reference and indexed by most properties on each read, so later
            // reads see its current contents.
            DraleliaCaseResult = draleliaCaseResult;

            ResultDetails = new DraleliaCaseResultDetailsViewModel(messenger, draleliaCaseResult[0]);

            if (draleliaCaseResult != null)
            {
                foreach (IDraleliaLevelResult levelResult in draleliaCaseResult[0].LevelResults)
                {
                    DraleliaLevelResultViewModel draleliaLevelModule = new DraleliaLevelResultViewModel(messenger, levelResult);

                    LevelResults.Add(draleliaLevelModule);
                }
            }
        }

        /// <summary>
        /// The command parameter is the window that becomes the parent of the options dialog.
        /// </summary>
        public ICommand ShowOptionsCommand
        {
            get
            {
                return _showOptionsCommand ?? (_showOptionsCommand = new RelayCommand<Window>
                  (x =>
                  {
                      ShowOptions(x);
                  }));
            }
        }

        /// <summary>
        /// Child panel to select different detail of results
        /// </summary>
        public IDraleliaCaseResultDetailsViewModel ResultDetails { get; }

        public bool IsDepth => _scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Depth;

        public bool HasBoussinesq
        {
            get
            {
                // Looks only at the first level of the first result: Boussinesq is offered when
                // there is exactly one result, it has at least one level, and that level's
                // BoussinesqLoads list is non-empty. Two results always give false, which matches
                // DrawLoads leaving Boussinesq out in that case.
                if (DraleliaCaseResult?[0].LevelResults != null && DraleliaCaseResult.Count == 1 && DraleliaCaseResult[0].LevelResults.Count > 0
                    && DraleliaCaseResult?[0].LevelResults[0].BoussinesqLoads != null)
                    return DraleliaCaseResult[0].LevelResults[0].BoussinesqLoads.Count > 0;

                return false;
            }
        }
        /// <summary>
        /// When IsProjectTypeHeadWallAndAnchorWall is false both wall drawings are fully opaque;
        /// otherwise only the drawing matching this result's wall type is, and the other is faded
        /// to 0.7.
        /// </summary>
        public double AnchorWallDrawingOpacity
        {
            get
            {
                if (!_scenarioManager.CurrentScenario.IsProjectTypeHeadWallAndAnchorWall)
                    return 1;
                if (DraleliaCaseResult[0].WallType == WallDisplayType.AnchorWall)
                    return 1;
                return 0.7;
            }
        }

        /// <summary>
        /// Mirror of AnchorWallDrawingOpacity for the head wall drawing.
        /// </summary>
        public double HeadWallDrawingOpacity
        {
            get
            {
                if (!_scenarioManager.CurrentScenario.IsProjectTypeHeadWallAndAnchorWall)
                    return 1;
                if (DraleliaCaseResult[0].WallType == WallDisplayType.HeadWall)
                    return 1;
                return 0.7;
            }
        }

        public bool IsSls => ResultDetails.IsSls;
        /// <summary>
        /// Empty when the calculation method is not Eurocode 7 or when two results are combined in
        /// one view.
        /// </summary>
        public string TitleExtension
        {
            get
            {
                // if not show bottom
                if (!IsCalculaMethodEurocode ||
                    DraleliaCaseResult.Count == 2)
                {
                    return "";
                }
                // The localized "Sls" text for an SLS result, the plain suffix "d" for any other.
                return IsSls ? LanguageProvider.Get("Sls") : "d";
            }
        }

        public bool ShowDisplacement => ResultDetails.ShowDisplacement;

        /// <summary>
        /// True for a HeadWallAndAnchorWall project whatever this result's wall type, and for an
        /// AnchorWall project only when this result is of anchor wall type; other project types
        /// never show it.
        /// </summary>
        public bool ShowAnchorWall => (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)||
            (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall
            && DraleliaCaseResult[0].WallType == WallDisplayType.AnchorWall);

        /// <summary>
        /// For an AnchorWall project the head wall shows only when this result is of head wall
        /// type; otherwise it shows for every project type except HeadWallAndAnchorWall, where
        /// ShowAnchorWall is true instead.
        /// </summary>
        public bool ShowHeadWall => (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall) ? (DraleliaCaseResult[0].WallType == WallDisplayType.HeadWall) :
            (_scenarioManager.CurrentScenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall); 

        /// <summary>
        /// Reads the head wall's wave loads whatever wall this result is about.
        /// </summary>
        public bool ShowWaveLoads => _scenarioManager.CurrentScenario.HeadWall.WaveLoads.IsActive;

        /// <summary>
        /// Localization key built from a fixed prefix and the first result's ResultCase value.
        /// </summary>
        public string ResultCaseName => LanguageProvider.Get("DraleliaResultCase_" + DraleliaCaseResult[0].ResultCase);

        public bool IsCalculaMethodEurocode => _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7;

        /// <summary>
        /// Two results share one combined label; a single result shows the localized description of
        /// its own combination.
        /// </summary>
        public string CombinationName
        {
            get
            {
                if (DraleliaCaseResult.Count == 2)
                {
                    return LanguageProvider.Get("UlsAndSls");
                }
                return LanguageProvider.Get(DraleliaCaseResult[0].Combination.GetDescription());
                    
            }
        }

        /// <summary>
        /// With one result, true when it carries any error; with two, true only when both failed,
        /// so a single failing half does not count as in error although its message still appears
        /// in ErrorToDisplay.
        /// </summary>
        public bool IsInError => DraleliaCaseResult.Count == 1 ? (DraleliaCaseResult[0].Error != DraleliaKernelErrorType.NoError)
            : (DraleliaCaseResult[0].Error != DraleliaKernelErrorType.NoError && DraleliaCaseResult[1].Error != DraleliaKernelErrorType.NoError);

        /// <summary>
        /// With two results the ULS message comes first and the SLS one second, each prefixed by
        /// its localized label and appended one after the other; with no error the text is empty.
        /// </summary>
        public string ErrorToDisplay
        {
            get
            {
                string error = "";
                if (DraleliaCaseResult.Count == 1)
                {
                    return DraleliaCaseResult[0].Error != DraleliaKernelErrorType.NoError ? LanguageProvider.GetError(DraleliaCaseResult[0].Error.GetDescription()) : "";
                }
                else
                {
                    if (DraleliaCaseResult[0].Error != DraleliaKernelErrorType.NoError)
                    {
                        error += LanguageProvider.Get("ULS") + " : " + LanguageProvider.GetError(DraleliaCaseResult[0].Error.GetDescription());
                    }
                    if (DraleliaCaseResult[1].Error != DraleliaKernelErrorType.NoError)
                    {
                        error += LanguageProvider.Get("SLS") + " : " + LanguageProvider.GetError(DraleliaCaseResult[1].Error.GetDescription());
                    }
                    return error;
                }
            }
        }

        public List<IDraleliaCaseResult> DraleliaCaseResult { get; }

        /// <summary>
        /// Update itself raises a change for this property, so the equality check keeps an
        /// identical value written back from triggering another full redraw.
        /// </summary>
        public int BoussinesqSelectedIndex
        {
            get => _boussinesqSelectedIndex;
            set
            {
                if (_boussinesqSelectedIndex == value)
                    return;

                _boussinesqSelectedIndex = value;
                Update();
            }
        }

        /// <summary>
        /// Rebuilt on every read from the scenario wall matching the first result's wall type:
        /// back-side loads first, then front-side loads, each labelled with its side and number.
        /// DrawLoads reads this list and each level's BoussinesqLoads with the same index and takes
        /// the side from this list, so the two are matched position by position. Returns null when
        /// there are no results.
        /// </summary>
        public List<Pair<string, IBoussinesqLoads>> BoussinesqName
        {
            get
            {
                List<Pair<string, IBoussinesqLoads>> boussinesqName = new List<Pair<string, IBoussinesqLoads>>();
                IWall selectedWall = null;
                if (DraleliaCaseResult == null)
                    return null;

                if (DraleliaCaseResult[0].WallType == WallDisplayType.HeadWall)
                    selectedWall = _scenarioManager.CurrentScenario.HeadWall;
                else
                    selectedWall = _scenarioManager.CurrentScenario.AnchorWall;

                foreach (var boussinesqLoad in selectedWall.BackSideProperties.BoussinesqLoads)
                {
                    boussinesqName.Add(new Pair<string, IBoussinesqLoads>("Boussinesq " + LanguageProvider.Get("Back_") + " " + boussinesqLoad.Number, boussinesqLoad));
                }

                foreach (var boussinesqLoad in selectedWall.FrontSideProperties.BoussinesqLoads)
                {
                    boussinesqName.Add(new Pair<string, IBoussinesqLoads>("Boussinesq " + LanguageProvider.Get("Front_") + " " + boussinesqLoad.Number, boussinesqLoad));
                }

                return boussinesqName;
            }
        }

        public double MinE { get;  set; }
        public string RealMinE => GetFormatedValue(_realMinE, 2, true);

        /// <summary>
        /// Raw maximum exposed as a public auto property despite its field-style name; Draw sets it
        /// together with _realMinE.
        /// </summary>
        public double _realMaxE { get; set; }
        public string RealMaxE => GetFormatedValue(_realMaxE, 2, true);

        public double MaxE { get;  set; }
        public Series LoadsE { get;  private set; }
        public Series GraduationsE { get;  private set; }
        public double ThickStepE { get; set; }
        /// <summary>
        /// Returns a standard numeric format string: "N" when the larger magnitude of the raw
        /// extrema exceeds 0.01, otherwise scientific "E"; for example raw extrema -0.004 and 0.003
        /// give "E".
        /// </summary>
        public string ThickStepFormatE => Math.Max(Math.Abs(_realMaxE), Math.Abs(_realMinE)) > 0.01 ? "N" : "E";

        public double MinMEd { get;  set; }
        public string RealMinMEd => GetFormatedValue(_realMinMEd, 2, true);

        public double _realMaxMEd { get; set; }
        public string RealMaxMEd => GetFormatedValue(_realMaxMEd, 2, true);

        public double MaxMEd { get;  set; }
        public Series LoadsMEd { get;  private set; }
        public Series LoadsMEd2 { get;  private set; }
        public Series GraduationsMEd { get;  private set; }
        public double ThickStepMEd { get;  private set; }
        /// <summary>
        /// MEd, VEd and NEd use a threshold of 1 instead, so raw extrema of -0.8 and 0.5 already
        /// switch to scientific format.
        /// </summary>
        public string ThickStepFormatMEd => Math.Max(Math.Abs(_realMaxMEd), Math.Abs(_realMinMEd)) > 1 ? "N" : "E";


        public double MinRotation { get;  set; }
        public string RealMinRotation => GetFormatedValue(_realMinRotation, 2, false);

        public double _realMaxRotation { get; set; }
        public string RealMaxRotation => GetFormatedValue(_realMaxRotation, 2, false);

        public double MaxRotation { get;  set; }
        public Series LoadsRotation { get;  private set; }
        public Series GraduationsRotation { get;  private set; }
        public double ThickStepRotation { get;  private set; }
        public string ThickStepFormatRotation => Math.Max(Math.Abs(_realMaxRotation), Math.Abs(_realMinRotation)) > 0.01 ? "N" : "E";


        public double MinVEd { get;  set; }
        public double MaxVEd { get;  set; }
        public string RealMinVEd => GetFormatedValue(_realMinVEd, 2, true);

        public double _realMaxVEd { get; set; }
        public string RealMaxVEd => GetFormatedValue(_realMaxVEd, 2, true);

        public Series LoadsVEd { get;  private set; }
        public Series LoadsVEd2 { get;  private set; }
        public Series GraduationsVEd { get;  private set; }
        public double ThickStepVEd { get;  private set; }
        public string ThickStepFormatVEd => Math.Max(Math.Abs(_realMaxVEd), Math.Abs(_realMinVEd)) > 1 ? "N" : "E";


        public double MinNEd { get;  set; }
        public double MaxNEd { get;  set; }
        public string RealMinNEd => GetFormatedValue(_realMinNEd, 2, true);

        public double _realMaxNEd { get; set; }
        public string RealMaxNEd => GetFormatedValue(_realMaxNEd, 2, true);

        public Series LoadsNEd { get;  private set; }
        public Series LoadsNEd2 { get;  private set; }
        public Series GraduationsNEd { get;  private set; }
        public double ThickStepNEd { get;  private set; }
        public string ThickStepFormatNEd => Math.Max(Math.Abs(_realMaxNEd), Math.Abs(_realMinNEd)) > 1 ? "N" : "E";


        public double MinPressure { get;  set; }
        public double MaxPressure { get;  set; }
        /// <summary>
        /// Pressure bounds are shown as magnitudes, since DrawLoads negates left water and passive
        /// earth pressures to plot them on the negative side of the axis.
        /// </summary>
        public string RealMinPressure => GetFormatedValue(Math.Abs(_realMinPressure), 2, true);

        public double _realMaxPressure { get; set; }
        public string RealMaxPressure => GetFormatedValue(Math.Abs(_realMaxPressure), 2, true);

        public Series LoadsLeftWaterPressure { get;  private set; }
        public Series LoadsLeftWaterPressure2 { get;  private set; }
        public Series LoadsRightWaterPressure { get;  private set; }
        public Series LoadsRightWaterPressure2 { get;  private set; }
        public Series LoadsPassiveEarthPressure { get;  private set; }
        public Series LoadsPassiveEarthPressure2 { get;  private set; }
        public Series LoadsActiveEarthPressure { get;  private set; }
        public Series LoadsActiveEarthPressure2 { get;  private set; }
        public Series BoussinesqPressure { get;  private set; }
        public Series DifferentialPressure { get;  private set; }
        public Series DifferentialPressure2 { get;  private set; }
        public Series GraduationsPressure { get;  private set; }
        public double ThickStepPressure { get;  private set; }
        /// <summary>
        /// Only the raw maximum decides the pressure format; the raw minimum is not considered.
        /// </summary>
        public string ThickStepFormatPressure => Math.Abs(_realMaxPressure) > 1 ? "N" : "E";

        /// <summary>
        /// Orange for an SLS result, black otherwise; a new brush is created on each read.
        /// </summary>
        public Brush MethodColor => IsSls ? new SolidColorBrush(Color.FromArgb(255, 255, 70, 13)) : Brushes.Black;
        #region Drawing
        /// <summary>
        /// The vertical axis of every chart sits at x = 0, and ticks and the centre line are placed
        /// relative to it.
        /// </summary>
        private double CenterX => 0;
        /// <summary>
        /// Top elevation in metres that clips the displayed levels. With one result it comes from
        /// that result, with two from the wall's sheet pile top, and with no results from the wall
        /// geometry. NaN means nothing can be drawn: Draw falls back to fixed ranges and
        /// IsLoadToDisplay rejects every level. It is recomputed on every read, including once per
        /// level during filtering.
        /// </summary>
        private double _ztop
        {
            get
            {

                if (!(DraleliaCaseResult == null))
                {
                    var result = DraleliaCaseResult.Count == 1 ? DraleliaCaseResult[0].GetZtop() : _wall.Geometry.ZTopSheetPile;
                    // NaN when any result in use has no level list or when the chosen top is
                    // itself NaN.
                    if ((DraleliaCaseResult.Count == 1 &&
                        (DraleliaCaseResult?[0].LevelResults == null ||
                        double.IsNaN(result))) ||
                        (DraleliaCaseResult.Count == 2 &&
                         (DraleliaCaseResult?[0].LevelResults == null ||
                          DraleliaCaseResult?[1].LevelResults == null ||
                          double.IsNaN(result))))
                        return double.NaN;
                    return result;
                }
                return _wall.Geometry.ZTopSheetPile;
            }
        }

        /// <summary>
        /// The top converted by FromMetersOrFeet for CurrentSystemUnit, formatted and parsed back
        /// as a number; when the text does not parse the value falls back to 1.
        /// </summary>
        public double ZTop
        {
            get
            {
                if (double.TryParse(Length.FromMeters(_ztop).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"), out var result))
                    return result;
                return 1;
            }
        }

        public double ZBottom
        {
            get
            {
                if (!(DraleliaCaseResult == null))
                {
                    // With two results the lower of the two bottoms is used so that both profiles
                    // fit on the chart.
                    var result = DraleliaCaseResult.Count == 1 ? DraleliaCaseResult[0].GetZBottom() : Math.Min(DraleliaCaseResult[0].GetZBottom(), DraleliaCaseResult[1].GetZBottom());
                    if ((DraleliaCaseResult.Count == 1 &&
                       (DraleliaCaseResult?[0].LevelResults == null ||
                       double.IsNaN(result))) ||
                       (DraleliaCaseResult.Count == 2 &&
                        (DraleliaCaseResult?[0].LevelResults == null ||
                         DraleliaCaseResult?[1].LevelResults == null ||
                         double.IsNaN(result))))
                        return double.NaN;

                    // A missing level list, a NaN bottom, text that does not parse or having no
                    // results all give NaN.
                    if (double.TryParse(Length.FromMeters(result).FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"), out var roundedBotttom))
                        return roundedBotttom;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// Star width of the right part of the pressure chart, set in Draw from the ratio of the
        /// pressure bounds.
        /// </summary>
        public GridLength RightPartRatio { get; set; }
        /// <summary>
        /// Vertical line at x = 0 spanning the displayed wall, rebuilt by Draw.
        /// </summary>
        public Series CenterLine { get; private set; }
        #endregion
        #endregion

        #region Private methods

        /// <summary>
        /// Formats with fixed decimals, or in scientific notation for small non-zero magnitudes,
        /// using the current culture. With roundToZero, anything strictly between -0.01 and 0.01
        /// prints as zero: 0.004 gives "0.00". Without it, 0.004 gives "4.00E-003" and 12.3456
        /// gives "12.35". Exactly ±0.01 takes the scientific branch in both modes, giving
        /// "1.00E-002".
        /// </summary>
        private string GetFormatedValue(double value, int numberOfDecimal, bool roundToZero)
        {
            if (roundToZero && value > -0.01 && value < 0.01)
            {
                return 0.ToString($"F{numberOfDecimal}");
            }
            else
            {
                return value == 0 || (value < -0.01 || value > 0.01) ? value.ToString($"F{numberOfDecimal}")
                    : value.ToString($"E{numberOfDecimal}");
            }
        }

        /// <summary>
        /// Recomputes every axis range, load series, graduation, the centre line and the pressure
        /// split. Order matters: extrema are reset, DrawLoads and DrawLoads2 widen them, the raw
        /// values are saved for the Real* labels, and only then are the bounds rounded, because
        /// rounding first would lose the raw extrema. Called only from Update, which publishes the
        /// results afterwards.
        /// </summary>
        private void Draw()
        {
            // Each minimum starts at double.MaxValue and each maximum at double.MinValue, the most
            // negative double, so the first sample sets both.
            MinMEd = double.MaxValue;
            MaxMEd = double.MinValue;

            MinE = double.MaxValue;
            MaxE = double.MinValue;

            MinRotation = double.MaxValue;
            MaxRotation = double.MinValue;

            MinVEd = double.MaxValue;
            MaxVEd = double.MinValue;

            MinNEd = double.MaxValue;
            MaxNEd = double.MinValue;

            MinPressure = double.MaxValue;
            MaxPressure = double.MinValue;

            // Without a usable top no level qualifies, so every axis gets a fixed -1 to 1 range;
            // the load series and the Real* values are not recomputed in this branch.
            if (double.IsNaN(_ztop))
            {
                MinE = -1;
                MaxE = 1;

                MinRotation = -1;
                MaxRotation = 1;

                MinMEd = -1;
                MaxMEd = 1;

                MinVEd = -1;
                MaxVEd = 1;

                MinNEd = -1;
                MaxNEd = 1;

                MinPressure = -1;
                MaxPressure = 1;
            }
            else
            {
                // DrawLoads runs first and DrawLoads2 adds the second result's values to the same
                // extrema, so both profiles share one axis per quantity.
                DrawLoads();
                DrawLoads2();

                _realMinE = MinE;
                _realMaxE = MaxE;

                _realMinRotation = MinRotation;
                _realMaxRotation = MaxRotation;

                _realMinMEd = MinMEd;
                _realMaxMEd = MaxMEd;

                _realMinVEd = MinVEd;
                _realMaxVEd = MaxVEd;

                _realMinNEd = MinNEd;
                _realMaxNEd = MaxNEd;

                _realMinPressure = MinPressure;
                _realMaxPressure = MaxPressure;

                // A flat range, where every value is equal, would give a zero-width axis: it is
                // made symmetric around zero, and an all-zero range becomes -1 to 1. For example
                // MinMEd = MaxMEd = -5 becomes -5 to 5.
                if (MinMEd == MaxMEd)
                {
                    if (MaxMEd == 0)
                        MaxMEd = 1;
                    MaxMEd = Math.Abs(MaxMEd);
                    MinMEd = -Math.Abs(MaxMEd);
                }

                if (MinE == MaxE)
                {
                    if (MaxE == 0)
                        MaxE = 1;
                    MaxE = Math.Abs(MaxE);
                    MinE = -Math.Abs(MaxE);
                }

                if (MinRotation == MaxRotation)
                {
                    if (MaxRotation == 0)
                        MaxRotation = 1;
                    MaxRotation = Math.Abs(MaxRotation);
                    MinRotation = -Math.Abs(MaxRotation);
                }

                if (MinVEd == MaxVEd)
                {
                    if (MaxVEd == 0)
                        MaxVEd = 1;
                    MaxVEd = Math.Abs(MaxVEd);
                    MinVEd = -Math.Abs(MaxVEd);
                }

                if (MinNEd == MaxNEd)
                {
                    if (MaxNEd == 0)
                        MaxNEd = 1;
                    MaxNEd = Math.Abs(MaxNEd);
                    MinNEd = -Math.Abs(MaxNEd);
                }

                if (MinPressure == MaxPressure)
                {
                    if (MaxPressure == 0)
                        MaxPressure = 1;
                    MaxPressure = Math.Abs(MaxPressure);
                    MinPressure = -Math.Abs(MaxPressure);
                }

                // Each axis is made symmetric about the centre line using the larger magnitude
                // passed through Utils.GetNewMax, and that value also becomes the tick step. For
                // example MinMEd -30 and MaxMEd 12 give GetNewMax(30) as both bound and step.
                var maxEditedMEd = Math.Max(Math.Abs(MinMEd), Math.Abs(MaxMEd));
                maxEditedMEd = Utils.GetNewMax(maxEditedMEd);
                MaxMEd = maxEditedMEd;
                MinMEd = -maxEditedMEd;
                ThickStepMEd = maxEditedMEd;

                // Rotation is made symmetric like the others, but its bound is not passed through
                // Utils.GetNewMax.
                var maxEditedRotation = Math.Max(Math.Abs(MinRotation), Math.Abs(MaxRotation));
                MaxRotation = maxEditedRotation;
                MinRotation = -maxEditedRotation;
                ThickStepRotation = maxEditedRotation;

                var maxEditedEd = Math.Max(Math.Abs(MinE), Math.Abs(MaxE));
                maxEditedEd = Utils.GetNewMax(maxEditedEd);
                MaxE = maxEditedEd;
                MinE = -maxEditedEd;
                ThickStepE = maxEditedEd;

                var maxEditedVEd = Math.Max(Math.Abs(MinVEd), Math.Abs(MaxVEd));
                maxEditedVEd = Utils.GetNewMax(maxEditedVEd);
                MaxVEd = maxEditedVEd;
                MinVEd = -maxEditedVEd;
                ThickStepVEd = maxEditedVEd;

                var maxEditedNEd = Math.Max(Math.Abs(MinNEd), Math.Abs(MaxNEd));
                maxEditedNEd = Utils.GetNewMax(maxEditedNEd);
                MaxNEd = maxEditedNEd;
                MinNEd = -maxEditedNEd;
                ThickStepNEd = maxEditedNEd;

                // Pressure is not made symmetric: each side goes through Utils.GetNewMax on its
                // own magnitude, so the chart can be wider on one side than the other.
                MinPressure = -Utils.GetNewMax(-MinPressure);
                MaxPressure = Utils.GetNewMax(MaxPressure);
                // The step is half the negative side's magnitude times how many double-widths of
                // it the positive side needs, and the maximum is then rounded up to a whole number
                // of steps. With bounds -20 and 50: step = 20 * ceil(50 / 40) / 2 = 20 and max =
                // ceil(50 / 20) * 20 = 60. With -40 and 30: step = 40 * 1 / 2 = 20 and max = 40.
                ThickStepPressure = -MinPressure * Math.Ceiling(MaxPressure / (-MinPressure * 2)) / 2;
                MaxPressure = Math.Ceiling(MaxPressure / ThickStepPressure) * ThickStepPressure;
            }

            CenterLine = new Series(new[] { CenterX, CenterX }, new[] { ZBottom, ZTop });

            // With the bounds -20 and 60 from the example above, the right part gets 60 / 20 = 3
            // star units; a 0 / 0 ratio is NaN and falls back to 1.
            var rightRatio = Math.Abs(MaxPressure) / Math.Abs(MinPressure);
            if (double.IsNaN(rightRatio))
                rightRatio = 1;
            RightPartRatio = new GridLength(1 * rightRatio, GridUnitType.Star);

            // Four array slots per graduation tick. In metric a tick goes at each whole unit
            // between the truncated top and bottom; otherwise only every fifth unit gets one, with
            // room for one extra tick. For example top 10 and bottom -5 in metric give 15 * 4 = 60
            // slots; top 30 and bottom -10 otherwise give 40 * 4 / 5 + 4 = 36.
            int count = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric
                ? (((int)ZTop - (int)ZBottom)) * 4
                : (((int)ZTop - (int)ZBottom)) * 4 / 5 + 4;

            // An empty or inverted span returns here, so the graduation series from an earlier
            // draw are not reassigned.
            if (count <= 0)
                return;

            double[] ZAbsissaEMedNEdVEdGraudation = new double[count];
            double[] EGraduationValues = new double[count];
            double[] RotationGraduationValues = new double[count];
            double[] MEdGraduationValues = new double[count];
            double[] VEdGraduationValues = new double[count];
            double[] NEdGraduationValues = new double[count];
            double[] LoadsPassiveGraduationValues = new double[count];
            int i = 0;
            // Walks whole units downward from the truncated top while still above the bottom; i
            // counts every step, including steps that get no tick.
            for (int z = (int)ZTop; z > ZBottom; z--)
            {
                if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric || z % 5 == 0)
                {
                    // Slot of the tick: metric uses four slots per step; otherwise steps are
                    // scaled by 4/5 with integer division, so ticks five units apart land four
                    // slots apart. With a top of 32, z = 30 is step 2 giving slot 1, and z = 25 is
                    // step 7 giving slot 5.
                    var j = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? i * 4 : i * 4 / 5;
                    if (j + 2 > count)
                        break;
                    // The four points of a tick share one elevation and run centre, right end,
                    // left end, back to centre, so consecutive ticks are joined along the axis and
                    // each shows as a short horizontal stroke; slots no tick reaches stay at 0.
                    ZAbsissaEMedNEdVEdGraudation[j] = z;
                    ZAbsissaEMedNEdVEdGraudation[j + 1] = z;
                    ZAbsissaEMedNEdVEdGraudation[j + 2] = z;
                    ZAbsissaEMedNEdVEdGraudation[j + 3] = z;

                    // Each tick reaches 1% of the axis bound on each side, so a MaxE of 200 draws
                    // it from -2 to 2.
                    EGraduationValues[j] = CenterX;
                    EGraduationValues[j + 1] = CenterX + MaxE / 100;
                    EGraduationValues[j + 2] = CenterX - MaxE / 100;
                    EGraduationValues[j + 3] = CenterX;

                    RotationGraduationValues[j] = CenterX;
                    RotationGraduationValues[j + 1] = CenterX + MaxRotation / 100;
                    RotationGraduationValues[j + 2] = CenterX - MaxRotation / 100;
                    RotationGraduationValues[j + 3] = CenterX;

                    MEdGraduationValues[j] = CenterX;
                    MEdGraduationValues[j + 1] = CenterX + MaxMEd / 100;
                    MEdGraduationValues[j + 2] = CenterX - MaxMEd / 100;
                    MEdGraduationValues[j + 3] = CenterX;

                    VEdGraduationValues[j] = CenterX;
                    VEdGraduationValues[j + 1] = CenterX + MaxVEd / 100;
                    VEdGraduationValues[j + 2] = CenterX - MaxVEd / 100;
                    VEdGraduationValues[j + 3] = CenterX;

                    NEdGraduationValues[j] = CenterX;
                    NEdGraduationValues[j + 1] = CenterX + MaxNEd / 100;
                    NEdGraduationValues[j + 2] = CenterX - MaxNEd / 100;
                    NEdGraduationValues[j + 3] = CenterX;

                    LoadsPassiveGraduationValues[j] = CenterX;
                    LoadsPassiveGraduationValues[j + 1] = CenterX + MaxPressure / 100;
                    LoadsPassiveGraduationValues[j + 2] = CenterX - MaxPressure / 100;
                    LoadsPassiveGraduationValues[j + 3] = CenterX;
                }

                i++;
            }

            // All six graduation series share one elevation array and differ only in tick width.
            GraduationsE = new Series(EGraduationValues, ZAbsissaEMedNEdVEdGraudation);
            GraduationsRotation = new Series(RotationGraduationValues, ZAbsissaEMedNEdVEdGraudation);
            GraduationsMEd = new Series(MEdGraduationValues, ZAbsissaEMedNEdVEdGraudation);
            GraduationsNEd = new Series(NEdGraduationValues, ZAbsissaEMedNEdVEdGraudation);
            GraduationsVEd = new Series(VEdGraduationValues, ZAbsissaEMedNEdVEdGraudation);
            GraduationsPressure = new Series(LoadsPassiveGraduationValues, ZAbsissaEMedNEdVEdGraudation);
        }

        /// <summary>
        /// Builds the first result's series, one point per displayable level, and widens the shared
        /// extrema that Draw has reset. Each quantity is converted to the current unit system; E,
        /// rotation and Boussinesq pressure come from this result only, since DrawLoads2 builds no
        /// such series.
        /// </summary>
        private void DrawLoads()
        {
            // Without levels every first-result series is cleared, and the extrema keep the values
            // they held on entry.
            if (DraleliaCaseResult?[0].LevelResults == null || DraleliaCaseResult[0].LevelResults.Count == 0)
            {
                LoadsMEd = null;
                LoadsRotation = null;
                LoadsE = null;
                LoadsVEd = null;
                LoadsNEd = null;
                LoadsLeftWaterPressure = null;
                LoadsRightWaterPressure = null;
                LoadsPassiveEarthPressure = null;
                LoadsActiveEarthPressure = null;
                BoussinesqPressure = null;
                DifferentialPressure = null;
            }
            else
            {
                // One point per level to display, so a skipped level leaves no point at depth 0.
                var levels = DraleliaCaseResult[0].LevelResults.Where(IsLoadToDisplay).ToList();
                // loadsWidths holds each level's elevation in display units and is the vertical
                // coordinate shared by every series built here.
                var loadsWidths = new double[levels.Count];
                var loadsMEd = new double[levels.Count];
                var loadsE = new double[levels.Count];
                var loadsRotation = new double[levels.Count];
                var loadsVEd = new double[levels.Count];
                var loadsNEd = new double[levels.Count];
                var loadsLeftWaterPressure = new double[levels.Count];
                var loadsRightWaterPressure = new double[levels.Count];
                var loadsPassiveEarthPressure = new double[levels.Count];
                var loadsActiveEarthPressure = new double[levels.Count];
                var loadsBoussinesqPressure = new double[levels.Count];
                var loadsTotalDifferentialPressure = new double[levels.Count];

                for (var i = 0; i < levels.Count; i++)
                {
                    var level = levels[i];

                    if (IsLoadToDisplay(level))
                    {
                        // Elevation goes through the same format-and-parse conversion as ZTop and
                        // ZBottom.
                        loadsWidths[i] = Double.Parse(Length.FromMeters(level.Z)
                            .FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"));

                        #region MEd E Rotation VEd NEd

                        // E is a length converted from metres by FromMillimetersOrInches before
                        // plotting.
                        var e = Double.Parse(Length.FromMeters(level.E)
                            .FromMillimetersOrInches(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"));
                        loadsE[i] = e;
                        MinE = Math.Min(MinE, e);
                        MaxE = Math.Max(MaxE, e);

                        // Rotation is plotted as stored, with no unit conversion.
                        var rotation = level.Rotation;
                        loadsRotation[i] = rotation;
                        MinRotation = Math.Min(MinRotation, rotation);
                        MaxRotation = Math.Max(MaxRotation, rotation);
                        // MEd uses NumFromKNewtonsOrKips, while VEd and NEd below use
                        // NumFromKNewtonsOrKipsByMetersOrFeet.
                        var m = Force.FromKilonewtons(level.MEd).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
                        loadsMEd[i] = m;
                        MinMEd = Math.Min(MinMEd, m);
                        MaxMEd = Math.Max(MaxMEd, m);

                        var v = Force.FromKilonewtons(level.VEd).NumFromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);

                        loadsVEd[i] = v;
                        MinVEd = Math.Min(MinVEd, v);
                        MaxVEd = Math.Max(MaxVEd, v);

                        var n = Force.FromKilonewtons(level.NEd).NumFromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
                        loadsNEd[i] = n;
                        MinNEd = Math.Min(MinNEd, n);
                        MaxNEd = Math.Max(MaxNEd, n);

                        #endregion

                        #region Pressure

                        // Left water pressure is negated so it plots on the negative side,
                        // opposite right water pressure; passive earth pressure below is negated
                        // the same way and active earth pressure is kept, so each pair sits on
                        // opposite sides of the axis.
                        var leftWaterPressure = -level.LeftWaterPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsLeftWaterPressure[i] = leftWaterPressure;
                        MinPressure = Math.Min(MinPressure, leftWaterPressure);
                        MaxPressure = Math.Max(MaxPressure, leftWaterPressure);
                        var rightWaterPressure = level.RightWaterPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsRightWaterPressure[i] = rightWaterPressure;
                        MinPressure = Math.Min(MinPressure, rightWaterPressure);
                        MaxPressure = Math.Max(MaxPressure, rightWaterPressure);

                        var passiveEarthPressure = -level.PassiveEarthPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsPassiveEarthPressure[i] = passiveEarthPressure;
                        MinPressure = Math.Min(MinPressure, passiveEarthPressure);
                        MaxPressure = Math.Max(MaxPressure, passiveEarthPressure);

                        var activeEarthPressure = level.ActiveEarthPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsActiveEarthPressure[i] = activeEarthPressure;
                        MinPressure = Math.Min(MinPressure, activeEarthPressure);
                        MaxPressure = Math.Max(MaxPressure, activeEarthPressure);

                        double totalPressure;
                        // no boussinesq if scenario 2 => 2 results
                        if (BoussinesqSelectedIndex >= 0 && level.BoussinesqLoads != null && level.BoussinesqLoads.Count > 0 && DraleliaCaseResult.Count < 2)
                        {
                            // Reached only for a single result with a non-negative selection and
                            // loads on this level; otherwise this level's Boussinesq slot keeps 0.
                            double boussinesq = 0;
                            // A selection beyond this level's own list contributes 0.
                            if (BoussinesqSelectedIndex < level.BoussinesqLoads.Count)
                            {
                                boussinesq = level.BoussinesqLoads[BoussinesqSelectedIndex].ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                            }
                            // The sign follows the side of the selected entry in BoussinesqName:
                            // front-side loads plot negative and back-side loads positive,
                            // matching the water and earth convention above.
                            if (BoussinesqName[BoussinesqSelectedIndex].Second.Side == SideType.FrontSide)
                                boussinesq = -Math.Abs(boussinesq);
                            else
                                boussinesq = Math.Abs(boussinesq);
                            loadsBoussinesqPressure[i] = boussinesq;

                            MinPressure = Math.Min(MinPressure, boussinesq);
                            MaxPressure = Math.Max(MaxPressure, boussinesq);
                        }

                        // The net pressure is plotted as given, with no sign change, and widens
                        // the pressure range for every displayed level.
                        totalPressure = level.TotalPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);

                        loadsTotalDifferentialPressure[i] = totalPressure;

                        MinPressure = Math.Min(MinPressure, totalPressure);
                        MaxPressure = Math.Max(MaxPressure, totalPressure);

                        #endregion
                    }
                }

                // Each series pairs the value array with the elevation array, one point per
                // displayed level.
                LoadsE = new Series(loadsE, loadsWidths);
                LoadsRotation = new Series(loadsRotation, loadsWidths);
                LoadsMEd = new Series(loadsMEd, loadsWidths);
                LoadsVEd = new Series(loadsVEd, loadsWidths);
                LoadsNEd = new Series(loadsNEd, loadsWidths);

                // Water series are built only when that side's water reaches above this result's
                // bottom; otherwise the property is not reassigned here, although the values still
                // count in the pressure range.
                if (DisplayWaterPressure(DraleliaCaseResult[0], SideType.FrontSide))
                    LoadsLeftWaterPressure = new Series(loadsLeftWaterPressure, loadsWidths);

                if (DisplayWaterPressure(DraleliaCaseResult[0], SideType.BackSide))
                    LoadsRightWaterPressure = new Series(loadsRightWaterPressure, loadsWidths);

                LoadsPassiveEarthPressure = new Series(loadsPassiveEarthPressure, loadsWidths);
                LoadsActiveEarthPressure = new Series(loadsActiveEarthPressure, loadsWidths);

                // The Boussinesq series is built only when HasBoussinesq is true, which needs
                // exactly one result.
                if (HasBoussinesq)
                    BoussinesqPressure = new Series(loadsBoussinesqPressure, loadsWidths);

                DifferentialPressure = new Series(loadsTotalDifferentialPressure, loadsWidths);
            }
        }

        /// <summary>
        /// Builds overlay series for the second result and widens the same extrema, so both results
        /// share each axis. It makes no E, rotation or Boussinesq series, so those axes and labels
        /// reflect the first result alone. With fewer than two results, or no levels in the second,
        /// every overlay is cleared.
        /// </summary>
        private void DrawLoads2()
        {
            if (DraleliaCaseResult.Count < 2 || DraleliaCaseResult?[1].LevelResults == null || DraleliaCaseResult[1].LevelResults.Count == 0)
            {
                LoadsMEd2 = null;
                LoadsVEd2 = null;
                LoadsNEd2 = null;
                LoadsLeftWaterPressure2 = null;
                LoadsRightWaterPressure2 = null;
                LoadsPassiveEarthPressure2 = null;
                LoadsActiveEarthPressure2 = null;
                DifferentialPressure2 = null;
            }
            else
            {
                // One point per level to display, so a skipped level leaves no point at depth 0.
                var levels = DraleliaCaseResult[1].LevelResults.Where(IsLoadToDisplay).ToList();
                var loadsMEd = new double[levels.Count];
                var loadsVEd = new double[levels.Count];
                var loadsNEd = new double[levels.Count];
                var loadsLeftWaterPressure = new double[levels.Count];
                var loadsRightWaterPressure = new double[levels.Count];
                var loadsPassiveEarthPressure = new double[levels.Count];
                var loadsActivePressure = new double[levels.Count];
                var loadsTotalDifferencialPressure = new double[levels.Count];
                var loadsWidths = new double[levels.Count];

                for (var i = 0; i < levels.Count; i++)
                {
                    var level = levels[i];

                    if (IsLoadToDisplay(level))
                    {
                        loadsWidths[i] = Double.Parse(Length.FromMeters(level.Z)
                            .FromMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit, "N2", "F2"));

                        #region MEd E Rotation VEd NEd

                        // Same conversions and sign conventions as DrawLoads, so both results plot
                        // on one scale.
                        var mEd = Force.FromKilonewtons(level.MEd).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit);
                        loadsMEd[i] = mEd;
                        MinMEd = Math.Min(MinMEd, mEd);
                        MaxMEd = Math.Max(MaxMEd, mEd);

                        var vEd = Force.FromKilonewtons(level.VEd).NumFromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);

                        loadsVEd[i] = vEd;
                        MinVEd = Math.Min(MinVEd, vEd);
                        MaxVEd = Math.Max(MaxVEd, vEd);

                        var nEd = Force.FromKilonewtons(level.NEd).NumFromKNewtonsOrKipsByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit);
                        loadsNEd[i] = nEd;
                        MinNEd = Math.Min(MinNEd, nEd);
                        MaxNEd = Math.Max(MaxNEd, nEd);

                        #endregion

                        #region Pressions

                        var leftWaterPressure = -level.LeftWaterPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsLeftWaterPressure[i] = leftWaterPressure;
                        MinPressure = Math.Min(MinPressure, leftWaterPressure);
                        MaxPressure = Math.Max(MaxPressure, leftWaterPressure);
                        var rightWaterPressure = level.RightWaterPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsRightWaterPressure[i] = rightWaterPressure;
                        MinPressure = Math.Min(MinPressure, rightWaterPressure);
                        MaxPressure = Math.Max(MaxPressure, rightWaterPressure);

                        var passiveEarthPressure = -level.PassiveEarthPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsPassiveEarthPressure[i] = passiveEarthPressure;
                        MinPressure = Math.Min(MinPressure, passiveEarthPressure);
                        MaxPressure = Math.Max(MaxPressure, passiveEarthPressure);

                        var activePressure = level.ActiveEarthPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsActivePressure[i] = activePressure;
                        MinPressure = Math.Min(MinPressure, activePressure);
                        MaxPressure = Math.Max(MaxPressure, activePressure);

                        var totalDifferencialPressure = level.TotalPressure.ToString().ToKiloNewtonM2OrLbfFt2(UndoRedoViewModel.CurrentSystemUnit);
                        loadsTotalDifferencialPressure[i] = totalDifferencialPressure;
                        MinPressure = Math.Min(MinPressure, totalDifferencialPressure);
                        MaxPressure = Math.Max(MaxPressure, totalDifferencialPressure);

                        #endregion
                    }
                }
                // Water overlays follow the same DisplayWaterPressure rule, checked against the
                // second result's bottom.
                LoadsMEd2 = new Series(loadsMEd, loadsWidths);
                LoadsVEd2 = new Series(loadsVEd, loadsWidths);
                LoadsNEd2 = new Series(loadsNEd, loadsWidths);

                if (DisplayWaterPressure(DraleliaCaseResult[1], SideType.FrontSide))
                    LoadsLeftWaterPressure2 = new Series(loadsLeftWaterPressure, loadsWidths);
                if (DisplayWaterPressure(DraleliaCaseResult[1], SideType.BackSide))
                    LoadsRightWaterPressure2 = new Series(loadsRightWaterPressure, loadsWidths);

                LoadsPassiveEarthPressure2 = new Series(loadsPassiveEarthPressure, loadsWidths);
                LoadsActiveEarthPressure2 = new Series(loadsActivePressure, loadsWidths);
                DifferentialPressure2 = new Series(loadsTotalDifferencialPressure, loadsWidths);
            }
        }

        /// <summary>
        /// Decides whether a side's water reaches above a result's bottom. The wall comes from the
        /// result's wall type and the side from sideType. A phreatic condition compares its level
        /// Zw; any other condition compares the highest Z among its pressure points. A level equal
        /// to the bottom gives false.
        /// </summary>
        private bool DisplayWaterPressure(IDraleliaCaseResult caseResult, SideType sideType)
        {
            var wall = caseResult.WallType == WallDisplayType.HeadWall
                ? _scenarioManager.CurrentScenario.HeadWall
                : _scenarioManager.CurrentScenario.AnchorWall;
            var sideProperty = sideType == SideType.FrontSide
                ? wall.FrontSideProperties
                : wall.BackSideProperties;
            if (sideProperty.HydraulicCondition.Condition == HydraulicConditionType.Phreatic)
                return sideProperty.HydraulicCondition.Zw > caseResult.GetZBottom();

            return sideProperty.HydraulicCondition.Pressures.Max(x => x.Z) > caseResult.GetZBottom();
        }

        /// <summary>
        /// A level is displayed when a top exists, the level lies at or below it, and Z, MEd, VEd,
        /// NEd and E are all numbers; rotation is not checked. Both the level filters and the loops
        /// call it, and each call reads _ztop afresh.
        /// </summary>
        private bool IsLoadToDisplay(Business.Durability.Interface.ILoads load)
        {
            return !double.IsNaN(_ztop) && load.Z <= _ztop && !(double.IsNaN(load.Z) || double.IsNaN(load.MEd) || double.IsNaN(load.VEd) || double.IsNaN(load.NEd) || double.IsNaN(load.E));
        }

        #endregion

        /// <summary>
        /// Runs the base first, then passes the same scenario manager to the details panel and
        /// every level view model so they all read the same scenario.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);

            ResultDetails.SetProjectContext(project);
            foreach (var level in LevelResults)
            {
                level.SetProjectContext(project);
            }
        }

        /// <summary>
        /// Disconnects this view model first, then the details panel and each level view model.
        /// </summary>
        public override void DisconnectFromMessenger() 
        {
            base.DisconnectFromMessenger();

            ResultDetails?.DisconnectFromMessenger();

            foreach (var level in LevelResults)
            {
                level.DisconnectFromMessenger();
            }
        }

        public override void ResetValues()
        {
            //no values
        }

        public override void SyncWithModel()
        {
            //no values
        }

        /// <summary>
        /// Refreshes the details panel and level view models, redraws when there is at least one
        /// level view model, then raises change notifications so bindings reread every derived
        /// value. Draw must run before the notifications because bindings read the recomputed
        /// bounds and series. With no level view models Draw is skipped, even if a second result
        /// has levels, and earlier series stay in place.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ElevationDefinition");

            RaisePropertyChanged(nameof(LevelResults));

            RaisePropertyChanged(nameof(BoussinesqName));
            RaisePropertyChanged(nameof(BoussinesqSelectedIndex));

            RaisePropertyChanged(nameof(ShowWaveLoads));

            // The details panel is updated first because IsSls, ShowDisplacement and the title
            // read their state from it.
            ResultDetails.Update();

            if (LevelResults.Count > 0)
            {
                foreach (var level in LevelResults)
                {
                    level.Update();
                }

                Draw();
            }
            // Raised whether or not Draw ran, so ranges, labels, visibility and opacity bindings
            // refresh together.
            RaisePropertyChanged(nameof(CenterLine));
            RaisePropertyChanged(nameof(RightPartRatio));
            RaisePropertyChanged(nameof(ZBottom));
            RaisePropertyChanged(nameof(ZTop));

            RaisePropertyChanged(nameof(MaxMEd));
            RaisePropertyChanged(nameof(MinMEd));
            RaisePropertyChanged(nameof(RealMaxMEd));
            RaisePropertyChanged(nameof(RealMinMEd));
            RaisePropertyChanged(nameof(LoadsMEd));
            RaisePropertyChanged(nameof(LoadsMEd2));
            RaisePropertyChanged(nameof(ThickStepMEd));
            RaisePropertyChanged(nameof(ThickStepFormatMEd));
            RaisePropertyChanged(nameof(GraduationsMEd));

            RaisePropertyChanged(nameof(MaxE));
            RaisePropertyChanged(nameof(MinE));
            RaisePropertyChanged(nameof(RealMaxE));
            RaisePropertyChanged(nameof(RealMinE));
            RaisePropertyChanged(nameof(LoadsE));
            RaisePropertyChanged(nameof(ThickStepE));
            RaisePropertyChanged(nameof(ThickStepFormatE));
            RaisePropertyChanged(nameof(GraduationsE));

            RaisePropertyChanged(nameof(MaxRotation));
            RaisePropertyChanged(nameof(MinRotation));
            RaisePropertyChanged(nameof(RealMaxRotation));
            RaisePropertyChanged(nameof(RealMinRotation));
            RaisePropertyChanged(nameof(LoadsRotation));
            RaisePropertyChanged(nameof(ThickStepRotation));
            RaisePropertyChanged(nameof(ThickStepFormatRotation));
            RaisePropertyChanged(nameof(GraduationsRotation));

            RaisePropertyChanged(nameof(MaxVEd));
            RaisePropertyChanged(nameof(MinVEd));
            RaisePropertyChanged(nameof(RealMaxVEd));
            RaisePropertyChanged(nameof(RealMinVEd));
            RaisePropertyChanged(nameof(LoadsVEd));
            RaisePropertyChanged(nameof(LoadsVEd2));
            RaisePropertyChanged(nameof(ThickStepVEd));
            RaisePropertyChanged(nameof(ThickStepFormatVEd));
            RaisePropertyChanged(nameof(GraduationsVEd));

            RaisePropertyChanged(nameof(MaxNEd));
            RaisePropertyChanged(nameof(MinNEd));
            RaisePropertyChanged(nameof(RealMaxNEd));
            RaisePropertyChanged(nameof(RealMinNEd));
            RaisePropertyChanged(nameof(LoadsNEd));
            RaisePropertyChanged(nameof(LoadsNEd2));
            RaisePropertyChanged(nameof(ThickStepNEd));
            RaisePropertyChanged(nameof(ThickStepFormatNEd));
            RaisePropertyChanged(nameof(GraduationsNEd));

            RaisePropertyChanged(nameof(MaxPressure));
            RaisePropertyChanged(nameof(MinPressure));
            RaisePropertyChanged(nameof(RealMaxPressure));
            RaisePropertyChanged(nameof(RealMinPressure));
            RaisePropertyChanged(nameof(LoadsLeftWaterPressure));
            RaisePropertyChanged(nameof(LoadsLeftWaterPressure2));
            RaisePropertyChanged(nameof(LoadsRightWaterPressure));
            RaisePropertyChanged(nameof(LoadsRightWaterPressure2));
            RaisePropertyChanged(nameof(GraduationsPressure));
            RaisePropertyChanged(nameof(LoadsPassiveEarthPressure));
            RaisePropertyChanged(nameof(LoadsPassiveEarthPressure2));
            RaisePropertyChanged(nameof(LoadsActiveEarthPressure));
            RaisePropertyChanged(nameof(LoadsActiveEarthPressure2));
            RaisePropertyChanged(nameof(BoussinesqPressure));
            RaisePropertyChanged(nameof(DifferentialPressure));
            RaisePropertyChanged(nameof(DifferentialPressure2));
            RaisePropertyChanged(nameof(ThickStepPressure));
            RaisePropertyChanged(nameof(ThickStepFormatPressure));
            RaisePropertyChanged(nameof(ErrorToDisplay));
            RaisePropertyChanged(nameof(IsInError));
            RaisePropertyChanged(nameof(IsDepth));
            RaisePropertyChanged(nameof(ShowDisplacement));
            RaisePropertyChanged(nameof(IsSls));
            RaisePropertyChanged(nameof(TitleExtension));
            RaisePropertyChanged(nameof(MethodColor));
            RaisePropertyChanged(nameof(HasBoussinesq));

            RaisePropertyChanged(nameof(ShowHeadWall));
            RaisePropertyChanged(nameof(ShowAnchorWall));

            RaisePropertyChanged(nameof(HeadWallDrawingOpacity));
            RaisePropertyChanged(nameof(AnchorWallDrawingOpacity));
        }

        /// <summary>
        /// Resolves the cut option view model through the service locator and sends it on the
        /// messenger together with the parent window; opening the dialog is left to the handler of
        /// OnOpenDialogMessage.
        /// </summary>
        public void ShowOptions(Window parent)
        {
            var optionWindow = ServiceLocator.Current.GetInstance<IDraleliaDrawingCutOptionViewModel>();
            Messenger.Send(new OnOpenDialogMessage(optionWindow, parent));
        }
    }
}
