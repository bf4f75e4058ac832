/*
 * Builds the chart data for a durability scenario. Most chart types plot one sheet pile section
 * property against loss of steel thickness; the MvRd chart instead plots reduced moment against
 * shear force at one chosen corrosion. Update runs on data-change and language messages and
 * switches an unavailable chart type back to Wx. It then calls UpdateSeries, which makes corroded
 * copies of the picked section, maps them to x/y values in the current unit system, marks which
 * points get labels and trims points that are NaN, zero or collapsed. The scenario
 * (_scenarioManager.CurrentScenario) and _wall are shared with the base class and read live on
 * every refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Business;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using ChartControl.Data;
using Common;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.Charts
{
    /// <summary>
    /// Child view models receive the same project context, reset, sync and update calls that this
    /// view model gets, so they stay in step with the chart.
    /// </summary>
    public class ChartsTabViewModel : HandleConversionViewModel<IDurabilityScenario>, IChartsTabViewModel
    {
        /// <summary>
        /// Sample and label spacing. Plain charts label every 10th sample; the McRd chart labels
        /// samples whose corrosion is a whole multiple of thick * thickstep hundredths of a
        /// millimetre. DeleteNullPoints also looks this many samples ahead when deciding to cut the
        /// curve.
        /// </summary>
        private const int thickstep = 10;

        /// <summary>
        /// Corroded copies of the picked section in ascending corrosion order. The list is null
        /// when nothing is picked, and GetSeriesFromSheetSection then returns a null series.
        /// </summary>
        private List<ISheetSection> _sheetSections;
        IDurabilityCalculationProvider _calculationProvider;
        private Series _series1;
        private Series _series2;
        /// <summary>
        /// Both Wx curves start visible. The ShowWel and ShowWpl setters never let both become
        /// false.
        /// </summary>
        private bool _showWel = true;
        private bool _showWpl = true;
        /// <summary>
        /// Corrosion used only by the MvRd chart. It is stored as a length and shown in mm or mils.
        /// </summary>
        private UnitsNet.Length _corrosion;
        /// <summary>
        /// Read from _wall.ChartPicker on every access, so it always reflects the current pick
        /// rather than a cached value.
        /// </summary>
        private ISheetSection _selectedSheetSection => _wall.ChartPicker.SheetSection;

        /// <summary>
        /// In design mode it returns at once. It wires no dependencies in either case, so runtime
        /// code must use the injection constructor.
        /// </summary>
        public ChartsTabViewModel()
        {
            if (IsInDesignMode)
            {
                return;
            }



        }
        [InjectionConstructor]
        public ChartsTabViewModel(ISectionClassViewModel SectionClassViewModel, IChartSheetPilePickerViewModel sheetPilePickerViewModel, IDurabilityCalculationProvider calculationProvider, IMessenger messenger) : base(messenger, RegisterToken.Durability)
        {
            SheetPilePickerViewModel = sheetPilePickerViewModel;
            // The picker is registered under the same Durability token that the base class uses,
            // so both listen on one message channel.
            SheetPilePickerViewModel.Register(RegisterToken.Durability);

            this.SectionClassViewModel = SectionClassViewModel;

            _calculationProvider = calculationProvider;


        }

        public ISectionClassViewModel SectionClassViewModel { get; set; }

        public IChartSheetPilePickerViewModel SheetPilePickerViewModel { get; set; }



        public ChartDisplayPropertyType DisplayType
        {
            get
            {
                return _scenarioManager.CurrentScenario.ChartDisplayPropertyType;
            }
            set
            {
                // The early return stops a same-value assignment from running a full Update, which
                // rebuilds every corroded section.
                if (_scenarioManager.CurrentScenario.ChartDisplayPropertyType == value)
                {
                    return;
                }
                _scenarioManager.CurrentScenario.ChartDisplayPropertyType = value;
                // Update may set DisplayType again to Wx when the new type is unavailable. The
                // guard above ends that nested call after one level.
                Update();

                RaisePropertyChanged(nameof(Corrosion));
                RaisePropertyChanged(nameof(IsMVRdSelected));
                RaisePropertyChanged(nameof(IsWxSelected));
                RaisePropertyChanged(nameof(DisplayType));
            }
        }

        /// <summary>
        /// Rebuilds _sheetSections by corroding a fresh copy of the picked section at each 0.1 step
        /// from 0 to Constants.MaxCorrosion. Copies keep the picked section unchanged.
        /// </summary>
        private void UpdateSheetSections()
        {
            if (_selectedSheetSection == null)
            {
                _sheetSections = null;
                return;
            }
            _sheetSections = new List<ISheetSection>();
            // These are the class limits converted from metres to millimetres, so they can be
            // compared with the loop counter, which is in millimetres.
            var corrosion2 = UnitsNet.Length.FromMeters(_wall.ChartPicker.SheetSection.TfMaxClass2()).Millimeters;
            var corrosion3 = UnitsNet.Length.FromMeters(_wall.ChartPicker.SheetSection.TfMaxClass3()).Millimeters;
            for (double i = 0; i <= Constants.MaxCorrosion; i += 0.1)
            {
                // Each step corrodes a new copy, so each list entry holds an independent corroded
                // state for its own thickness loss.
                var copy = _selectedSheetSection.CopyFrom();
                _calculationProvider.GetCorrodedSection(_scenarioManager.CurrentScenario, _wall, copy, i);
                _sheetSections.Add(copy);

                if (DisplayType.Equals(ChartDisplayPropertyType.McRd))
                {
                    // This matches the one 0.1 step that straddles the class 2 limit. For example,
                    // with corrosion2 = 2.35 it fires at i ≈ 2.3, because 2.3 <= 2.35 < 2.4. It
                    // then adds samples at 2.349 and 2.351 so the McRd jump at the class change is
                    // drawn as a near-vertical step.
                    if (i < Constants.MaxCorrosion && i <= corrosion2 && (i +0.1 > corrosion2))
                    {
                        var copy2 = _selectedSheetSection.CopyFrom();
                        // The extra samples go right after the step sample. This keeps the list in
                        // ascending corrosion order, as the x axis needs.
                        _calculationProvider.GetCorrodedSection(_scenarioManager.CurrentScenario, _wall, copy2, corrosion2 - 0.001);
                        _sheetSections.Add(copy2);

                        var copy3 = _selectedSheetSection.CopyFrom();
                        _calculationProvider.GetCorrodedSection(_scenarioManager.CurrentScenario, _wall, copy3, corrosion2 + 0.001);
                        _sheetSections.Add(copy3);
                    }
                }


            }


            // Every corroded copy is given the picked section's yield strength before any property
            // is charted.
            if (_selectedSheetSection.Grade != null)
            {
                _sheetSections.ForEach(x => x.Grade.Fy = _selectedSheetSection.Grade.Fy);
            }
        }



        /// <summary>
        /// Refreshes everything the chart binds to. The order is sections first, then series, then
        /// axis maxima and tick steps from those series, then change notices.
        /// </summary>
        public void UpdateSeries()
        {

            List<string> errors = new List<string>();
            UpdateSheetSections();

            // This is the default corrosion axis length. The MvRd case replaces it because its x
            // axis is shear force.
            MaxX = UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? UnitsNet.Length.FromMillimeters(Constants.MaxCorrosion).Millimeters : UnitsNet.Length.FromMillimeters(Constants.MaxCorrosion).Mils;

            // Each case sets the Y rounding, both series, and the axis and chart titles. The BMC
            // case sets no RoundedY, so it keeps whatever value the previous chart type left.
            switch (DisplayType)
            {
                case ChartDisplayPropertyType.Wx:

                    var title = string.Empty;
                    if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    {
                        RoundedY = 0.1;
                    }
                    else
                    {
                        RoundedY = 5;
                    }
                    // Wpl is drawn as Series1 and Wel as Series2. Either can be null when hidden,
                    // and both x maps use the same corrosion-to-units conversion.
                    if (ShowWpl)
                    {
                        Series1 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                            x => UnitsNet.Volume.FromCubicMeters(x.Wpl).NumFromCentimeters3OrInches3ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit));
                    }
                    else
                    {
                        Series1 = null;
                    }

                    if (ShowWel)
                    {
                        Series2 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                            x => UnitsNet.Volume.FromCubicMeters(x.Wel).NumFromCentimeters3OrInches3ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit));
                    }
                    else
                    {
                        Series2 = null;
                    }


                    // The title follows the visible curves. Because the toggles never allow both
                    // to be off, one of the three titles is normally chosen.
                    if (ShowWel)
                    {
                        if (ShowWpl)
                        {
                            title = LanguageProvider.Get("ChartTitleWelAndWpl");
                        }
                        else
                        {
                            title = LanguageProvider.Get("ChartTitleWel");
                        }
                    }
                    else if (ShowWpl)
                    {
                        title = LanguageProvider.Get("ChartTitleWpl");
                    }

                    TitleY = LanguageProvider.Get("SectionModulus") + " (" + UnitHandler.Instance.UnitCmOrInch3 + ")";

                    TitleX = LanguageProvider.Get("LossOfSteelThickness") + " (" + UnitHandler.Instance.UnitMmOrMils + ")";
                    ChartTitle = title;
                    break;

                case ChartDisplayPropertyType.Ly:
                    if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    {
                        RoundedY = 0.1;
                    }
                    else
                    {
                        RoundedY = 10;
                    }
                    Series1 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                        x => UnitsNet.AreaMomentOfInertia.FromMetersToTheFourth(x.I).NumFromCentimeters4OrInches4ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit));
                    Series2 = null;
                    TitleY = LanguageProvider.Get("MomentOfInertia") + " (" + UnitHandler.Instance.UnitCmOrInch4 + ")";
                    TitleX = LanguageProvider.Get("LossOfSteelThickness") + " (" + UnitHandler.Instance.UnitMmOrMils + ")";
                    ChartTitle = LanguageProvider.Get("ChartTitleLy");
                    break;

                case ChartDisplayPropertyType.A:
                    if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    {
                        RoundedY = 0.1;
                    }
                    else
                    {
                        RoundedY = 0.5;
                    }
                    Series1 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                        x => UnitsNet.Area.FromSquareMeters(x.Area).NumFromCentimeters2OrInches2ByMetersOrFeet(UndoRedoViewModel.CurrentSystemUnit));
                    Series2 = null;
                    TitleY = LanguageProvider.Get("CrossSectionnalArea") + " (" + UnitHandler.Instance.UnitCmOrInch3 + ")";
                    TitleX = LanguageProvider.Get("LossOfSteelThickness") + " (" + UnitHandler.Instance.UnitMmOrMils + ")";
                    ChartTitle = LanguageProvider.Get("ChartTitleA");
                    break;

                case ChartDisplayPropertyType.McRd:
                    if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    {
                        RoundedY = 0.1;
                    }
                    else
                    {
                        RoundedY = 1;

                    }
                    // The lambda runs when GetSeriesFromSheetSection materialises the values, so
                    // any GetMcRd errors are already in errors by the time errors.Count is checked
                    // below. The McRd result is multiplied by 1000 and taken as kilonewtons before
                    // conversion to kN or kips.
                    Series1 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                        x => UnitsNet.Force.FromKilonewtons((_calculationProvider.GetMcRd(x, BetaB, Gamma0, errors)) * 1000).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit));

                    Series2 = null;
                    TitleY = "M[c,Rd] (" + UnitHandler.Instance.UnitKNmOrKipsFt + ")";
                    TitleX = LanguageProvider.Get("LossOfSteelThickness") + " (" + UnitHandler.Instance.UnitMmOrMils + ")";
                    ChartTitle = LanguageProvider.Get("ChartTitleMcRd");
                    break;

                case ChartDisplayPropertyType.MvRd:
                    if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                    {
                        RoundedY = 0.1;
                    }
                    else
                    {
                        RoundedY = 1;

                    }
                    // This sets Series1 directly. A missing section or calculation errors leave
                    // Series1 null.
                    GetPointsForMVRd();
                    Series2 = null;
                    // For MvRd, the x axis runs over shear force, so the maximum comes from the
                    // series' x range. It is GetNewMax(0) when Series1 is null.
                    MaxX = Utils.GetNewMax(Math.Max(Series1 != null ? Series1.GetRangeMax() : 0, Series2 != null ? Series2.GetRangeMax() : 0));

                    TitleY = "M[V,Rd] (" + UnitHandler.Instance.UnitKNmOrKipsFt + ")";
                    TitleX = LanguageProvider.Get("ShearForceVEd") + " (" + UnitHandler.Instance.UnitKNOrKips + ")";
                    ChartTitle = LanguageProvider.Get("ChartTitleMvRd");
                    break;

                // This uses the scenario factor Fs. Calculation errors are gathered in the same
                // errors list and clear Series1 below.
                case ChartDisplayPropertyType.BMC:
                    Series1 = GetSeriesFromSheetSection(_sheetSections, x => UnitsNet.Length.FromMillimeters(x.Corrosion).NumFromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit),
                        x => UnitsNet.Force.FromKilonewtons((_calculationProvider.GetBMC(x, Fs, errors)) * 1000).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit));
                    Series2 = null;
                    TitleY = "BMC" + " (" + UnitHandler.Instance.UnitKNmOrKipsFt + ")";
                    TitleX = LanguageProvider.Get("LossOfSteelThickness") + " (" + UnitHandler.Instance.UnitMmOrMils + ")";
                    ChartTitle = LanguageProvider.Get("ChartTitleBMC");

                    break;
                default:
                    break;
            }
            // Any calculation error in McRd or BMC hides the whole curve rather than plotting part
            // of it.
            if (errors.Count > 0)
            {
                Series1 = null;
            }
            // The Y maximum comes from the largest value on either curve. Null series count as 0.
            MaxY = Utils.GetNewMax(Math.Max(Series1 != null ? Series1.GetDomainMax() : 0, Series2 != null ? Series2.GetDomainMax() : 0));

            // Tick steps are derived from the final maxima, so they must be computed after both
            // MaxX and MaxY are settled.
            ThickStepY = Utils.GetThicks(MaxY);
            ThickStepX = Utils.GetThicks(MaxX);

            RaisePropertyChanged(nameof(ThickStepY));
            RaisePropertyChanged(nameof(MaxY));
            RaisePropertyChanged(nameof(TitleY));
            RaisePropertyChanged(nameof(ThickStepX));
            RaisePropertyChanged(nameof(RoundedY));
            RaisePropertyChanged(nameof(MaxX));
            RaisePropertyChanged(nameof(TitleX));
            RaisePropertyChanged(nameof(Series1));
            RaisePropertyChanged(nameof(Series2));
            RaisePropertyChanged(nameof(ChartTitle));
            RaisePropertyChanged(nameof(SheetPileInfo));
            RaisePropertyChanged(nameof(MaxCorrosion));
        }
        public string ChartTitle { get; set; }
        /// <summary>
        /// When no section is picked, this yields just the separator, because each null part
        /// becomes an empty string.
        /// </summary>
        public string SheetPileInfo => _selectedSheetSection?.Name + " | " + _selectedSheetSection?.Grade?.Name;

        /// <summary>
        /// Wx always maps to "Wpl" here, whichever Wx curves are visible. Types not listed return
        /// an empty string.
        /// </summary>
        public string SerieName
        {
            get
            {
                switch (DisplayType)
                {
                    case ChartDisplayPropertyType.A:
                        return "A";
                    case ChartDisplayPropertyType.BMC:
                        return "BMC";
                    case ChartDisplayPropertyType.Ly:
                        return "Iy";
                    case ChartDisplayPropertyType.McRd:
                        return "McRd";
                    case ChartDisplayPropertyType.MvRd:
                        return "MvRd";
                    case ChartDisplayPropertyType.Wx:
                        return "Wpl";
                }

                return "";
            }
        }

        public string TitleY { get; set; }

        public string TitleX { get; set; }

        public double ThickStepY { get; set; }

        public double ThickStepX { get; set; }

        public double RoundedY { get; set; }

        public double MaxY { get; set; }

        public double MaxX { get; set; }

        /// <summary>
        /// When this is NaN, McRd and MvRd are unavailable, as IsMcRdAndMVRdEnabled and Update both
        /// check.
        /// </summary>
        public double Gamma0
        {
            get
            {
                return _scenarioManager.CurrentScenario.GammaStandard.GammaFactor.Gamma0;
            }
        }

        public double BetaB
        {
            get
            {
                return _wall.BetaFactors.BetaB;
            }
        }

        public double Fs
        {
            get
            {
                return _scenarioManager.CurrentScenario.FS;
            }
        }

        public Series Series1
        {
            get
            {
                return _series1;
            }
            set
            {
                _series1 = value;
                RaisePropertyChanged(nameof(Series1));
            }
        }

        public Series Series2
        {
            get
            {
                return _series2;
            }
            set
            {
                _series2 = value;
                RaisePropertyChanged(nameof(Series2));
            }
        }
        public bool IsMVRdSelected => DisplayType == ChartDisplayPropertyType.MvRd;

        public bool IsWxSelected => DisplayType == ChartDisplayPropertyType.Wx;

        /// <summary>
        /// Turning both curves off is not allowed. For example, with ShowWpl already false,
        /// clearing ShowWel switches ShowWpl back on before the chart is rebuilt.
        /// </summary>
        public bool ShowWel
        {
            get
            {
                return _showWel;
            }
            set
            {
                if (value == _showWel)
                {
                    return;
                }
                _showWel = value;
                RaisePropertyChanged(nameof(ShowWel));
                // The backing field is set directly, so the ShowWpl setter does not run a second
                // UpdateSeries.
                if (!_showWpl && !_showWel)
                {
                    _showWpl = true;
                    RaisePropertyChanged(nameof(ShowWpl));
                }
                UpdateSeries();
            }
        }
        public bool ShowWpl
        {
            get
            {
                return _showWpl;
            }
            set
            {
                if (value == _showWpl)
                {
                    return;
                }
                _showWpl = value;
                RaisePropertyChanged(nameof(ShowWpl));
                if (!_showWpl && !_showWel)
                {
                    _showWel = true;
                    RaisePropertyChanged(nameof(ShowWel));
                }
                UpdateSeries();
            }
        }

        public CalculationMethod CalculationMethod
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod;
            }
        }

        public bool IsCalculationMethodEC3
        {
            get
            {
                return this.CalculationMethod == CalculationMethod.EC3;
            }
        }

        /// <summary>
        /// This checks only NaN inputs. The calculation-method rule for these charts lives in
        /// Update.
        /// </summary>
        public bool IsMcRdAndMVRdEnabled => !double.IsNaN(Gamma0) && !double.IsNaN(BetaB);
        public bool IsBMCEnabled => !double.IsNaN(Fs);

        /// <summary>
        /// The imperial axis limit is a fixed literal, not a conversion of Constants.MaxCorrosion,
        /// so changing that constant changes only the metric bound.
        /// </summary>
        public double MaxCorrosion
        {
            get
            {
                return UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial ? 276 : Constants.MaxCorrosion;
            }
        }

        /// <summary>
        /// This is a numeric view of _corrosion in mils or millimetres. Setting it goes through the
        /// string setter, so it gets the same validation and refresh.
        /// </summary>
        public double CorrosionDouble
        {
            get
            {

                if (UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Imperial)
                {
                    return _corrosion.Mils;
                }
                return _corrosion.Millimeters;
            }
            set
            {
                Corrosion = value.ToString();
            }
        }

        public string Corrosion
        {
            get
            {
                // Each read also re-runs the error check for the field, so the binding's error
                // state follows the stored value.
                CheckFieldInError(nameof(Corrosion), _corrosion, x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), DataValueType.CorrosionTotalLoss, null);
                return _corrosion.FromMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit, "N2", "N0");
            }
            set
            {
                // Invalid or empty input is stored as zero (UnitsNet holds no NaN), so the MvRd
                // curve is always computed with a usable corrosion.
                _corrosion = SetProperty(value, _corrosion, Corrosion, nameof(Corrosion), DataValueType.CorrosionTotalLoss,
                            UnitsNet.Length.Zero,
                            x => x.ToMillimetersOrMils(UndoRedoViewModel.CurrentSystemUnit), x => x.IsNaN(), LanguageProvider.GetError("CorrosionTotalError"));
                if (double.IsNaN(_corrosion.Millimeters))
                {
                    _corrosion = UnitsNet.Length.Zero;
                }
                RaisePropertyChanged(nameof(Corrosion));
                RaisePropertyChanged(nameof(CorrosionDouble));
                // Any corrosion change rebuilds the chart, even when another chart type is shown.
                UpdateSeries();
            }
        }

        /// <summary>
        /// Builds the M-V interaction curve for the section corroded by _corrosion. The first point
        /// is at zero shear with McRd, followed by shear values from half of VplRd up to just below
        /// VplRd.
        /// </summary>
        private void GetPointsForMVRd()
        {
            if (_selectedSheetSection == null)
            {
                return;
            }
            var errors = new List<String>();
            var copysheetsectiononcorroded = _selectedSheetSection.CopyFrom();
            // Errors from corroding are collected in the same list as the later calculation
            // errors, so any of them hides the curve.
            _calculationProvider.GetCorrodedSection(_scenarioManager.CurrentScenario, _wall, copysheetsectiononcorroded, _corrosion.Millimeters, errors: errors);

            var xx = new List<double>();
            var yy = new List<double>();
            // The zero-shear point is added first so the curve starts at the full McRd value.
            xx.Add(0);
            yy.Add(UnitsNet.Force.FromKilonewtons((_calculationProvider.GetMcRd(copysheetsectiononcorroded, BetaB, Gamma0, errors) * 1000)).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit));

            var vmax = _calculationProvider.GetVplRd(copysheetsectiononcorroded, Gamma0, errors);

            // This takes 10 steps of vmax/20 starting at vmax/2. For example, vmax = 400 gives
            // 200, 220, …, 380. A zero, negative or NaN vmax fails the loop test at once, leaving
            // only the zero-shear point.
            for (var i = vmax / 2; i < vmax; i += vmax / 20)
            {
                xx.Add(UnitsNet.Force.FromKilonewtons((i * 1000)).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit));
                yy.Add(UnitsNet.Force.FromKilonewtons((_calculationProvider.GetMvRd(copysheetsectiononcorroded, BetaB, Gamma0, i, errors) * 1000)).NumFromKNewtonsOrKips(UndoRedoViewModel.CurrentSystemUnit));
            }

            // Point labels use no decimals in metric and one decimal in imperial.
            var descriptions = yy.Select(x => x.ToString(UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? "N0" : "N1")).ToList();

            // With thick = 2 and DisplayType MvRd, every second point and the last point are
            // labelled.
            var displayedPoints = GetDisplayedPoints(xx, 2);

            // A length mismatch or any NaN drops the whole curve.
            if (!DeleteNullPoints(xx, yy, descriptions, displayedPoints))
            {
                Series1 = null;
                return;
            }
            if (errors.Count > 0)
            {
                Series1 = null;
                return;
            }
            Series1 = new Series(xx.ToArray(), yy.ToArray(), descriptions.ToArray(), displayedPoints.ToArray());
        }

        /// <summary>
        /// Returns one flag per x value saying whether that point shows its label. The last point
        /// is always labelled.
        /// </summary>
        private List<bool> GetDisplayedPoints(List<double> range, int thick)
        {
            var displayedPoints = new List<bool>();
            // Mils are converted back to millimetres so the McRd test works on the same millimetre
            // grid in both unit systems.
            Func<double, double> toMillimeters = x => UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? x : UnitsNet.Length.FromMils(x).Millimeters;
            for (var j = 0; j < range.Count; j++)
            {
                if (DisplayType == ChartDisplayPropertyType.McRd)
                {
                    // Here x is scaled to hundredths of a millimetre and rounded, then tested
                    // against thick * thickstep. For example, with thick = 10, 3.0 mm gives 300 %
                    // 100 = 0 and is labelled, while the class-limit sample at 2.349 gives 235 %
                    // 100 = 35 and is not.
                    if (Math.Round(toMillimeters(range[j]) * 100) % (thick * thickstep) == 0 || j == range.Count - 1)
                    {
                        displayedPoints.Add(true);
                        continue;
                    }

                    displayedPoints.Add(false);
                    continue;
                }
                else
                {
                    // Other chart types label by index. For example, thick = 10 labels samples 0,
                    // 10, 20 and so on.
                    if (j % thick == 0 | j == range.Count - 1)
                    {
                        displayedPoints.Add(true);
                        continue;
                    }

                    displayedPoints.Add(false);
                    continue;
                }
            }
            return displayedPoints;
        }

        /// <summary>
        /// Projects each section to an x value (RangeFunc) and a y value (DomainFunc). It then adds
        /// labels and display flags, trims the result, and returns null when nothing is picked or
        /// the data is invalid.
        /// </summary>
        private Series GetSeriesFromSheetSection(List<ISheetSection> sheetSections, Func<ISheetSection, double> RangeFunc, Func<ISheetSection, double> DomainFunc)
        {
            if (sheetSections == null)
            {
                return null;
            }
            // Both projections are materialised here, so any errors the lambdas add to a shared
            // list exist before the series is built.
            var range = sheetSections.Select(RangeFunc).ToList();
            var domain = sheetSections.Select(DomainFunc).ToList();
            var descriptions = domain.Select(x => x.ToString(UndoRedoViewModel.CurrentSystemUnit == UnitSystem.Metric ? "N0" : "N1")).ToList();

            // Passing thickstep as thick gives the 10-sample or whole-millimetre labelling
            // described in GetDisplayedPoints.
            var displayedPoints = GetDisplayedPoints(range, thickstep);
            if (!DeleteNullPoints(range, domain, descriptions, displayedPoints))
            {
                return null;
            }

            return new Series(range.ToArray(), domain.ToArray(), descriptions.ToArray(), displayedPoints.ToArray());
        }

        /// <summary>
        /// Trims all four parallel lists in place and keeps them aligned. It returns false when the
        /// data cannot be charted, and true otherwise, including when the lists end up empty.
        /// </summary>
        private bool DeleteNullPoints(List<double> ranges, List<double> domains, List<string> descriptions, List<bool> displayedPoints)
        {
            // Only the x and y lists are compared. descriptions and displayedPoints are assumed to
            // have the same length as domains.
            if (ranges.Count != domains.Count)
            {
                return false;
            }
            for (int i = 0; i < domains.Count; i++)
            {
                // A single NaN in either coordinate rejects the whole series rather than removing
                // one point.
                if (double.IsNaN(domains[i]) || double.IsNaN(ranges[i]))
                {
                    return false;
                }
                // Every thickstep-th sample (every 1.0 mm at 0.1 mm spacing) looks one label
                // interval ahead. If the value there is effectively zero, everything after i + keptPoints
                // is cut. This ends the curve once the property has collapsed instead of plotting
                // a long flat tail.
                if (i % thickstep == 0)
                {
                    if (domains.Count > i + thickstep && Math.Abs(domains[i + thickstep]) <= 1e-05)
                    {
                        // For example, at i = 20 with a zero at index 30, plain charts keep
                        // indices 0..20. McRd keeps up to 22, so the two extra samples near the
                        // class limit can still show the drop.
                        int keptPoints = 1;
                        if (DisplayType == ChartDisplayPropertyType.McRd)
                        {
                            keptPoints = 3;
                        }
                        ranges.RemoveRange(i + keptPoints, domains.Count - i - keptPoints);
                        descriptions.RemoveRange(i + keptPoints, domains.Count - i - keptPoints);
                        displayedPoints.RemoveRange(i + keptPoints, domains.Count - i - keptPoints);
                        domains.RemoveRange(i + keptPoints, domains.Count - i - keptPoints);
                        break;
                    }
                }
                // Points whose y is exactly zero are removed one by one. Stepping i back
                // re-examines the element that moved into this slot.
                if (domains[i] == 0)
                {
                    domains.RemoveAt(i);
                    ranges.RemoveAt(i);
                    descriptions.RemoveAt(i);
                    displayedPoints.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            return true;
        }

        /// <summary>
        /// Re-running Update re-fetches every localised title through LanguageProvider.
        /// </summary>
        private void ChangeLanguage()
        {
            Update();
        }
        /// <summary>
        /// Resets only the child view models. The chart's own series are rebuilt by the next
        /// Update.
        /// </summary>
        public override void ResetValues()
        {
            this.SectionClassViewModel.ResetValues();
            this.SheetPilePickerViewModel.ResetValues();
        }
        public override void SyncWithModel()
        {
            this.SectionClassViewModel.SyncWithModel();
            this.SheetPilePickerViewModel.SyncWithModel();
        }

        /// <summary>
        /// The base class registrations run first. After that, every data change triggers a full
        /// chart rebuild and a language change re-titles the chart.
        /// </summary>
        public override void ConnectToMessenger()
        {
            base.ConnectToMessenger();

            Messenger.Register<OnDataChangedMessage>(this, x =>
            {
                Update();
            });

            Messenger.Register<OnChangeLanguageMessage>(this, x => { ChangeLanguage(); });
        }

        /// <summary>
        /// Charts whose inputs are missing (NaN factors) or that do not apply to the current
        /// calculation method fall back to Wpl. McRd and MvRd are unavailable under ASD,
        /// and BMC is unavailable under EC3. The DisplayType setter itself calls Update, so a
        /// fallback triggers one nested refresh before this one finishes.
        /// </summary>
        public override void Update()
        {
            // The children are refreshed before this view model checks chart availability and
            // rebuilds its own series.
            SectionClassViewModel.Update();
            SheetPilePickerViewModel.Update();
            if (DisplayType == ChartDisplayPropertyType.McRd || DisplayType == ChartDisplayPropertyType.MvRd)
            {
                if (double.IsNaN(Gamma0) || double.IsNaN(BetaB) || CalculationMethod == CalculationMethod.ASD)
                {
                    DisplayType = ChartDisplayPropertyType.Wx;
                }
            }
            else if (DisplayType == ChartDisplayPropertyType.BMC)
            {
                if (double.IsNaN(Fs) || CalculationMethod == CalculationMethod.EC3)
                {
                    DisplayType = ChartDisplayPropertyType.Wx;
                }
            }


            // This runs after any fallback, so the series match the final DisplayType. A fallback
            // means UpdateSeries also ran once inside the nested Update.
            UpdateSeries();

            RaisePropertyChanged(nameof(ZIndex));
            RaisePropertyChanged(nameof(DisplayType));
            RaisePropertyChanged(nameof(IsCalculationMethodEC3));
            RaisePropertyChanged(nameof(IsMcRdAndMVRdEnabled));
            RaisePropertyChanged(nameof(IsBMCEnabled));
            RaisePropertyChanged(nameof(Corrosion));
            RaisePropertyChanged(nameof(CorrosionDouble));
            RaisePropertyChanged(nameof(MaxCorrosion));
            RaisePropertyChanged(nameof(SerieName));
            
        }

        /// <summary>
        /// The base context is set before the children receive the same project, so this view model
        /// and its children share one scenario manager.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            this.SectionClassViewModel.SetProjectContext(project);
            this.SheetPilePickerViewModel.SetProjectContext(project);
        }

    }
}
