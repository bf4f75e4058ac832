/*
 * Presents one Dralelia case result to a details view as formatted text and visibility flags.
 * Lengths held in meters and forces held in kilonewtons go through UnitsNet and the
 * FromMetersOrFeet or FromKNewtonsOrKips extensions to match CurrentSystemUnit. The flags combine
 * the result's combination and wall type with the current scenario's calculation method, project
 * type, earth support and factors approach. No property caches anything: each get reads
 * DraleliaCaseResult and _scenarioManager.CurrentScenario again, so bindings see new values only
 * after Update raises PropertyChanged. With no result, most value strings are empty, result-based
 * flags are false and the pass/fail checks report true.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using UnitsNet;
using Unity;
using ViewModels.Shared;
using Common.Language;
using Common.Extensions;
using Business.Dralelia;
using Business.Shared;


namespace ViewModels.ViewModels.Dralelia.Results
{
    /// <summary>
    /// _scenarioManager and CurrentSystemUnit are not declared in this class, so they come from
    /// HandleConversionViewModel. Every getter below depends on them, on DraleliaCaseResult, or on
    /// both.
    /// </summary>
    public class DraleliaCaseResultDetailsViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaCaseResultDetailsViewModel
    {
        #region Constructor
        /// <summary>
        /// With this constructor DraleliaCaseResult stays null, so the result-based flags are false
        /// and the result values are empty.
        /// </summary>
        public DraleliaCaseResultDetailsViewModel() 
        {
        }

        /// <summary>
        /// The attribute makes Unity use this constructor when it resolves the view model. The base
        /// class receives the messenger with RegisterToken.Dralelia, and the case result is stored
        /// once.
        /// </summary>
        [InjectionConstructor]
        public DraleliaCaseResultDetailsViewModel(IMessenger messenger, IDraleliaCaseResult draleliaCaseResult)
            : base(messenger, RegisterToken.Dralelia)
        {
            DraleliaCaseResult = draleliaCaseResult;
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Get-only, so the reference is fixed after construction and a different case needs a new
        /// instance. It is null when the parameterless constructor was used, and every getter that
        /// reads it checks for null first.
        /// </summary>
        public IDraleliaCaseResult DraleliaCaseResult { get; }
        

        /// <summary>
        /// Only the Sls combination counts. Any other CombinationType, or no result, gives false.
        /// </summary>
        public bool IsSls
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                return DraleliaCaseResult.Combination == CombinationType.Sls;
            }
        }
        /// <summary>
        /// Shown for SLS results under any method, and for every result under the classical method.
        /// For example, a non-SLS combination under the classical method still shows it, because
        /// IsClassicalMethod alone is enough, even with no result loaded.
        /// </summary>
        public bool ShowDisplacement
        {
            get { return IsSls || IsClassicalMethod; }
        }
        public bool IsClassicalMethod
        {
            // Reads the current scenario on every get, with no check on DraleliaCaseResult. The
            // project type flags below need a current scenario even when no case result is loaded.
            get { return _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod; }
        }
        /// <summary>
        /// The design-value wording is chosen exactly in the IsSlsEurocode case: SLS and not
        /// classical. Every other case, including no result, gets the plain wording, and the
        /// horizontal and vertical descriptions below use the same rule.
        /// </summary>
        public string TaAxialDescription
        {
            get {
                if (!IsClassicalMethod && IsSls)
                    return LanguageProvider.Get("TaAxialDescriptionDesignValue");
                else
                    return LanguageProvider.Get("TaAxialDescription"); 
                    }
        }
        public string TaHorizontalDescription
        {
            get
            {
                if (!IsClassicalMethod && IsSls)
                    return LanguageProvider.Get("TaHorizontalDescriptionDesignValue");
                else
                    return LanguageProvider.Get("TaHorizontalDescription");
            }
        }
        public string TaVerticalDescription
        {
            get
            {
                if (!IsClassicalMethod && IsSls)
                    return LanguageProvider.Get("TaVerticalDescriptionDesignValue");
                else
                    return LanguageProvider.Get("TaVerticalDescription");
            }
        }
        /// <summary>
        /// When IsSls is true, exactly one of IsSlsEurocode and IsClassicalMethod holds. When IsSls
        /// is false, both this flag and the design-value descriptions are off.
        /// </summary>
        public bool IsSlsEurocode
        {
            get { return IsSls && !IsClassicalMethod; }
        }
        /// <summary>
        /// Scenario-only flag: it ignores DraleliaCaseResult, so it can be true with no result
        /// loaded, and the same holds for IsPropped and IsAnchored.
        /// </summary>
        public bool IsCantilever
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.CantileverWall; }
        }
        public bool IsPropped
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ProppedWall; }
        }
        public bool IsAnchored
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall; }
        }
        /// <summary>
        /// AnchorWall and HeadWallAndAnchorWall projects do not count here, whereas the head-wall
        /// flags below also accept HeadWallAndAnchorWall.
        /// </summary>
        public bool IsAnchoredOrPropped
        {
            get { return _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall
                    || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ProppedWall; }
        }
        /// <summary>
        /// Reads only the result's wall type, not the project type or the earth support.
        /// </summary>
        public bool IsHeadWall
        {
            get { return DraleliaCaseResult != null && DraleliaCaseResult.WallType == WallDisplayType.HeadWall; }
        }
        public bool IsAnchoredOrProppedOrHeadWallFree
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                // True only for a head wall with free earth support in an AnchoredWall, ProppedWall or
                // HeadWallAndAnchorWall project. Any other combination gives false.
                if (DraleliaCaseResult.WallType == WallDisplayType.HeadWall
                    && _scenarioManager.CurrentScenario.HeadWall.EarthSupport == EarthSupportType.Free)
                {
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ProppedWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                        return true;
                }
                return false;
            }
        }
        public bool IsAnchoredOrHeadWallFree
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                // && binds tighter than ||, so this reads as (head wall with free earth support)
                // or (any anchor wall), whatever the anchor wall's earth support. Only the
                // AnchoredWall and HeadWallAndAnchorWall project types can then pass; Propped never does
                // here.
                if (DraleliaCaseResult.WallType == WallDisplayType.HeadWall
                    && _scenarioManager.CurrentScenario.HeadWall.EarthSupport == EarthSupportType.Free
                    || DraleliaCaseResult.WallType == WallDisplayType.AnchorWall)
                {
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall)
                        return true;
                    // In a HeadWallAndAnchorWall project the flag also depends on
                    // KranzResults.CalculationDone. A free head wall there therefore stays false
                    // until the Kranz calculation is done, while an AnchoredWall project returns
                    // true without that check.
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                        return DraleliaCaseResult.KranzResults.CalculationDone;
                }
                return false;
            }
        }
        /// <summary>
        /// Mirror of IsAnchoredOrProppedOrHeadWallFree for fixed earth support. For a head-wall
        /// result in one of the three project types, at most one of the two flags is true, and a
        /// support value that is neither Free nor Fixed makes both false.
        /// </summary>
        public bool IsAnchoredOrProppedOrHeadWallFixed
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                if (DraleliaCaseResult.WallType == WallDisplayType.HeadWall
                    && _scenarioManager.CurrentScenario.HeadWall.EarthSupport == EarthSupportType.Fixed)
                {
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchoredWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.ProppedWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                        return true;
                }
                return false;
            }
        }
        public bool IsAnchorFree
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                // The anchor wall flags apply only to AnchorWall and
                // HeadWallAndAnchorWall projects.
                if (DraleliaCaseResult.WallType == WallDisplayType.AnchorWall
                    && _scenarioManager.CurrentScenario.AnchorWall.EarthSupport == EarthSupportType.Free)
                {
                    // AnchorWall is its own project type, distinct from the AnchoredWall value
                    // used by the head-wall flags, so an AnchoredWall project never passes this
                    // test.
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Mirror of IsAnchorFree for fixed earth support. For an anchor-wall result in these
        /// project types, at most one of the two is true.
        /// </summary>
        public bool IsAnchorFixed
        {
            get
            {
                if (DraleliaCaseResult == null)
                    return false;
                if (DraleliaCaseResult.WallType == WallDisplayType.AnchorWall
                    && _scenarioManager.CurrentScenario.AnchorWall.EarthSupport == EarthSupportType.Fixed)
                {
                    if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall
                            || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
                        return true;
                }
                return false;
            }
        }

        //General results global equilibrium
        public string Sf
        {
            // Uses ?. rather than the empty-string check of the other values, so with no result
            // this returns null, not an empty string. F2 keeps two decimals under the current
            // culture; for example, 1.5 becomes 1.50 where the decimal separator is a dot.
            get { return DraleliaCaseResult?.GlobalEquilibriumResults.Sf.ToString("F2"); }
        }
        /// <summary>
        /// Reads GlobalEquilibriumResults.DeltaF as meters and converts it for the current unit
        /// system. Zc, Zp, Za1, Z0, T, F0 and Fb below follow the same path.
        /// </summary>
        public string DeltaE
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.DeltaF).FromMetersOrFeet(CurrentSystemUnit); }
        }
        /// <summary>
        /// Depends only on the scenario's UseOverLength, so DeltaE can be hidden while a result is
        /// loaded, or shown as an empty string when none is.
        /// </summary>
        public bool ShowDeltaE
        {
            get { return _scenarioManager.CurrentScenario.UseOverLength; }
        }
        public string Zc
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.Zc).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string Zp
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.Zp).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string Za1
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.Za1).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string Z0
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.Z0).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string T
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.T).FromMetersOrFeet(CurrentSystemUnit); }
        }
        /// <summary>
        /// Anchor reactions are read as kilonewtons and passed to FromKNewtonsOrKips with format
        /// N1. The other forces, such as Ch, Cmd and the Kranz forces, use its default format.
        /// </summary>
        public string TaHorizontal
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : Force.FromKilonewtons(DraleliaCaseResult.GlobalEquilibriumResults.AnchorReactionHorizontal).FromKNewtonsOrKips(
                        CurrentSystemUnit, "N1");
            }
        }
        public string TaVertical
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : Force.FromKilonewtons(DraleliaCaseResult.GlobalEquilibriumResults.AnchorReactionVertical).FromKNewtonsOrKips(
                        CurrentSystemUnit, "N1");
            }
        }
        public string TaAxial
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : Force.FromKilonewtons(DraleliaCaseResult.GlobalEquilibriumResults.AnchorReactionAxial).FromKNewtonsOrKips(
                        CurrentSystemUnit, "N1");
            }
        }
        public string Ch
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.GlobalEquilibriumResults.Ch).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string F0
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.F0).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string Fb
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : Length.FromMeters(DraleliaCaseResult.GlobalEquilibriumResults.Fb).FromMetersOrFeet(CurrentSystemUnit);
            }
        }
        /// <summary>
        /// Shows GlobalEquilibriumResults.RatioFbF0 through FromDouble with its default format. It
        /// is a plain number, so it is not converted between unit systems.
        /// </summary>
        public string RatioF0Fb
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : DraleliaCaseResult.GlobalEquilibriumResults.RatioFbF0.FromDouble();
            }
        }
        /// <summary>
        /// With no result this returns true, so the embedment check is reported as passed rather
        /// than failed. CheckCh, VerticalCheck and KranzCheck follow the same rule.
        /// </summary>
        public bool EmbedmentLengthCheck
        {
            get { return DraleliaCaseResult == null || DraleliaCaseResult.GlobalEquilibriumResults.EmbedmentLengthCheck;}
        }
        public string Cmd
        {
            get
            {
                return DraleliaCaseResult == null
                    ? ""
                    : Force.FromKilonewtons(DraleliaCaseResult.GlobalEquilibriumResults.Cmd)
                        .FromKNewtonsOrKips(CurrentSystemUnit);
            }
        }
        /// <summary>
        /// Passes N3 to FromDouble, while RatioF0Fb and KranzAlpha use its default format.
        /// </summary>
        public string Alpha
        {
            get { return DraleliaCaseResult == null ? "" : DraleliaCaseResult.GlobalEquilibriumResults.AlphaChCmd.FromDouble("N3"); }
        }
        public bool CheckCh
        {
            get { return DraleliaCaseResult == null ||  DraleliaCaseResult.GlobalEquilibriumResults.CheckCh; }
        }
        //Vertical Equilibrium
        public bool ShowRvdCh
        {
            get {
                // Without a result nothing is shown, even though the remaining tests read only the
                // scenario.
                if (DraleliaCaseResult == null)
                    return false;
                // Under the classical method, anchored or propped walls with a fixed head wall
                // also show RvdCh. Under any other method only cantilever walls and anchor
                // walls that are fixed show it.
                if (IsClassicalMethod)
                {
                    // Example: a classical-method ProppedWall with a fixed head wall returns true
                    // here, while the same scenario under another method falls through to false at
                    // the end.
                    if (IsCantilever
                        || IsAnchoredOrPropped && _scenarioManager.CurrentScenario.HeadWall.EarthSupport == EarthSupportType.Fixed
                        || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall && _scenarioManager.CurrentScenario.AnchorWall.EarthSupport == EarthSupportType.Fixed)
                        return true;
                    return false;
                }
                // && binds tighter than ||, so the fixed anchor wall condition applies only to
                // AnchorWall, never to Cantilever.
                if(IsCantilever 
                    || _scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.AnchorWall 
                    && _scenarioManager.CurrentScenario.AnchorWall.EarthSupport == EarthSupportType.Fixed)
                    return true;
                return false;
            }
        }
        /// <summary>
        /// Shows RvdTotal converted to the unit system. RvdDescription gives the direction wording
        /// for this same total.
        /// </summary>
        public string Rvd
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdTotal).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        /// <summary>
        /// Only a strictly positive RvdTotal reads as downwards. Zero, a negative total, or no
        /// result gives the upwards text; for example, RvdTotal = 0 returns RvdDescriptionUpwards.
        /// </summary>
        public string RvdDescription
        {
            get { return DraleliaCaseResult != null && DraleliaCaseResult.VerticalEquilibriumResults.RvdTotal > 0
                    ? LanguageProvider.Get("RvdDescriptionDownwards")
                    : LanguageProvider.Get("RvdDescriptionUpwards"); }
        }
        /// <summary>
        /// RvdLeft, RvdCh, RvdRight, RvdExternal and RvdDeadWeight are each shown separately.
        /// Nothing here adds them up or compares them with RvdTotal.
        /// </summary>
        public string RvdLeft
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdLeft).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string RvdCh
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdCh).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string RvdRight
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdRight).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string RvdExternal
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdExternal).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string RvdDeadWeight
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.VerticalEquilibriumResults.RvdDeadWeight).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public bool VerticalCheck
        {
            get { return DraleliaCaseResult == null || DraleliaCaseResult.VerticalEquilibriumResults.Valid; }
        }
        /// <summary>
        /// Built on VerticalCheck, so with no result it shows the passing text
        /// VerticalEquilibriumCheckTrue.
        /// </summary>
        public string VerticalCheckDescription
        {
            get
            {
                return VerticalCheck
                    ? LanguageProvider.Get("VerticalEquilibriumCheckTrue")
                    : LanguageProvider.Get("VerticalEquilibriumCheckFalse");
            }
        }
        // KRANZ RESULTS
        public string Zd
        {
            // Kranz values read DraleliaCaseResult.KranzResults and are formatted whether or not
            // KranzResults.CalculationDone is set. In this class only IsAnchoredOrHeadWallFree
            // consults that flag.
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.KranzResults.Zd).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string Xc
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.KranzResults.Xc).FromMetersOrFeet(CurrentSystemUnit); }
        }
        /// <summary>
        /// Kept apart from Zc, which reads GlobalEquilibriumResults.Zc; this one reads
        /// KranzResults.Zc with the same meters-to-unit-system conversion.
        /// </summary>
        public string KranzZc
        {
            get { return DraleliaCaseResult == null ? "" : Length.FromMeters(DraleliaCaseResult.KranzResults.Zc).FromMetersOrFeet(CurrentSystemUnit); }
        }
        public string KranzAlpha
        {
            get { return DraleliaCaseResult == null ? "" : DraleliaCaseResult.KranzResults.Alpha.FromDouble(); }
        }
        /// <summary>
        /// Kranz forces are read as kilonewtons and use the default format of FromKNewtonsOrKips,
        /// unlike the N1 used for the anchor reactions.
        /// </summary>
        public string Wtot
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Wtot).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string P1h
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.P1h).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string P1v
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.P1V).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string P2h
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.P2h).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string P2v
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.P2V).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Rh
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Rh).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Rv
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Rv).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Tdsbk
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Tdsbk).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Tdsbd
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Tdsbd).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Trefd
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Trefd).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        public string Trefk
        {
            get { return DraleliaCaseResult == null ? "" : Force.FromKilonewtons(DraleliaCaseResult.KranzResults.Trefk).FromKNewtonsOrKips(CurrentSystemUnit); }
        }
        /// <summary>
        /// True only for the A1M1R1, A1M2R1 and A2M1R1 factor approaches, and any other FactorsType
        /// hides Trefk. It reads only the scenario, so it does not depend on a result being loaded.
        /// </summary>
        public bool ShowTrefk
        {
            get
            {
                return _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M1R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M2R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A2M1R1;
            }
        }
        /// <summary>
        /// Uses only KranzResults.Valid. Like the other checks, no result counts as valid.
        /// </summary>
        public bool KranzCheck
        {
            get { return DraleliaCaseResult == null ||DraleliaCaseResult.KranzResults.Valid; }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Empty because no property here stores a value. Each getter recomputes from
        /// DraleliaCaseResult and the current scenario, so there is nothing to reset.
        /// </summary>
        public override void ResetValues()
        {

        }
        /// <summary>
        /// Empty for the same reason: the model is read directly on every get, so there is no copy
        /// to bring in line.
        /// </summary>
        public override void SyncWithModel()
        {

        }

        /// <summary>
        /// The getters have no change tracking of their own, so bindings refresh only when this
        /// raises PropertyChanged. A new computed property must be added to this list, or its view
        /// keeps the old value after a scenario or unit change. Derived flags such as
        /// ShowDisplacement and IsSlsEurocode are raised explicitly, because raising IsSls does not
        /// notify them.
        /// </summary>
        public override void Update()
        {
            this.RaisePropertyChanged(nameof(Sf));
            this.RaisePropertyChanged(nameof(DeltaE));
            this.RaisePropertyChanged(nameof(Z0));
            this.RaisePropertyChanged(nameof(Zc));
            this.RaisePropertyChanged(nameof(Zp));
            this.RaisePropertyChanged(nameof(Za1));
            this.RaisePropertyChanged(nameof(T));
            this.RaisePropertyChanged(nameof(Ch));
            this.RaisePropertyChanged(nameof(F0));
            this.RaisePropertyChanged(nameof(Fb));
            this.RaisePropertyChanged(nameof(RatioF0Fb));
            this.RaisePropertyChanged(nameof(EmbedmentLengthCheck));
            this.RaisePropertyChanged(nameof(Cmd));
            this.RaisePropertyChanged(nameof(Alpha));
            this.RaisePropertyChanged(nameof(CheckCh));
            
            //Vertical Equilibrium
            this.RaisePropertyChanged(nameof(Rvd));
            this.RaisePropertyChanged(nameof(RvdLeft));
            this.RaisePropertyChanged(nameof(RvdRight));
            this.RaisePropertyChanged(nameof(RvdCh));
            this.RaisePropertyChanged(nameof(ShowRvdCh));
            this.RaisePropertyChanged(nameof(RvdExternal));
            this.RaisePropertyChanged(nameof(RvdDeadWeight));
            this.RaisePropertyChanged(nameof(RvdDescription));
            this.RaisePropertyChanged(nameof(VerticalCheck)); 
            this.RaisePropertyChanged(nameof(VerticalCheckDescription));

            //Kranz results
            this.RaisePropertyChanged(nameof(Zd));
            this.RaisePropertyChanged(nameof(Xc));
            this.RaisePropertyChanged(nameof(KranzZc));
            this.RaisePropertyChanged(nameof(KranzAlpha));
            this.RaisePropertyChanged(nameof(Wtot));
            this.RaisePropertyChanged(nameof(P1h));
            this.RaisePropertyChanged(nameof(P1v));
            this.RaisePropertyChanged(nameof(P2h));
            this.RaisePropertyChanged(nameof(P2v));
            this.RaisePropertyChanged(nameof(Rh));
            this.RaisePropertyChanged(nameof(Rv));
            this.RaisePropertyChanged(nameof(Tdsbk));
            this.RaisePropertyChanged(nameof(Tdsbd));
            this.RaisePropertyChanged(nameof(Trefd));
            this.RaisePropertyChanged(nameof(Trefk));
            this.RaisePropertyChanged(nameof(ShowTrefk));
            this.RaisePropertyChanged(nameof(KranzCheck));

            //Details properties
            this.RaisePropertyChanged(nameof(IsClassicalMethod));
            this.RaisePropertyChanged(nameof(TaAxialDescription));
            this.RaisePropertyChanged(nameof(TaHorizontalDescription));
            this.RaisePropertyChanged(nameof(TaVerticalDescription));
            this.RaisePropertyChanged(nameof(TaHorizontal));
            this.RaisePropertyChanged(nameof(TaVertical));
            this.RaisePropertyChanged(nameof(TaAxial));

            this.RaisePropertyChanged(nameof(IsSls));
            this.RaisePropertyChanged(nameof(ShowDisplacement));
            this.RaisePropertyChanged(nameof(ShowDeltaE));
            this.RaisePropertyChanged(nameof(IsSlsEurocode));
            this.RaisePropertyChanged(nameof(IsCantilever));
            this.RaisePropertyChanged(nameof(IsAnchoredOrPropped));
            this.RaisePropertyChanged(nameof(IsPropped));
            this.RaisePropertyChanged(nameof(IsAnchored));
            this.RaisePropertyChanged(nameof(IsAnchoredOrProppedOrHeadWallFree));
            this.RaisePropertyChanged(nameof(IsAnchoredOrHeadWallFree));
            this.RaisePropertyChanged(nameof(IsAnchoredOrProppedOrHeadWallFixed));
            this.RaisePropertyChanged(nameof(IsAnchorFree));
            this.RaisePropertyChanged(nameof(IsAnchorFixed));
            this.RaisePropertyChanged(nameof(IsHeadWall));
        }
        #endregion
    }
}
