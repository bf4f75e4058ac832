/*
 * Computes one durability scenario's synthesis row: the head and anchor wall factors and verdicts,
 * the anchorage verdict, and the life-cycle sub-lines shown under the row. Compute fills the
 * private result fields through ComputeWall and ComputeAnchorages. It then builds
 * SynthesisSubLineViewModel children, which read those results back through HeadWallRes,
 * HeadWallResult, AnchorWallRes, AnchorWallResult and IsAnchorValid. MassSteelWeight takes the
 * steel mass of the first retained child. Compute reads the scenario manager's current scenario,
 * so the project context is set before it is called.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using System.Collections.Generic;
using System.Linq;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    public partial class SyntesisLineViewModel : HandleConversionViewModel<IDurabilityScenario>, ISyntesisLineViewModel
    {
        /// <summary>
        /// Scenario given at construction; the property getters read this one, while Compute works
        /// on the scenario passed to it.
        /// </summary>
        private IDurabilityScenario _scenario;
        private IAnchorCalculationProvider _anchorCalculationProvider;
        private IDurabilityCalculationProvider _calculationProvider;
        private IEPDCalculationProvider _ePDCalculationProvider;

        #region Constructor
        /// <summary>
        /// Sets no scenario or providers; the tab builds rows this way only as design-mode samples.
        /// </summary>
        public SyntesisLineViewModel() : base()
        { }

        [InjectionConstructor]
        public SyntesisLineViewModel(IMessenger messenger, IDurabilityScenario scenario, IAnchorCalculationProvider anchorCalculationProvider, IDurabilityCalculationProvider calculationProvider, IEPDCalculationProvider ePDCalculationProvider) : base(messenger, RegisterToken.All)
        {
            _scenario = scenario;
            _calculationProvider = calculationProvider;
            _anchorCalculationProvider = anchorCalculationProvider;
            _ePDCalculationProvider = ePDCalculationProvider;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Replaced by a new list on each Compute; it holds one child per counted EPD scenario, or
        /// a single child with no EPD scenario.
        /// </summary>
        public List<ISynthesisSubLineViewModel> LcaLines { get; set; } = new List<ISynthesisSubLineViewModel>();
        public bool IsAnchorWallPresent { get { return _scenario.IsAnchorWallPresent; } }
        public bool IsAnyAnchor { get; set; }
        /// <summary>
        /// Walks the children in order and returns the mass of the first one whose IsRetained is
        /// true. That is the head wall mass, plus the anchor wall mass when the scenario has an
        /// anchor wall; Mass.Zero when no child is retained.
        /// </summary>
        public UnitsNet.Mass MassSteelWeight { get { foreach (var lca in LcaLines) if (lca.IsRetained) return _scenario.IsAnchorWallPresent ? lca.HeadWallLine.MassSteelWeight + lca.AnchorWallLine.MassSteelWeight : lca.HeadWallLine.MassSteelWeight; return UnitsNet.Mass.Zero; } }

        /// <summary>
        /// Governing factor of the head wall: the lowest Sf under ASD, the highest Uf under EC3; it
        /// stays 0 until a computation reaches the result loop.
        /// </summary>
        public double HeadWallRes { get { return _headWallRes; } }
        private double _headWallRes = 0;
        public ResultsComputationType HeadWallResult { get { return _headWallResult; } }
        private ResultsComputationType _headWallResult;
        /// <summary>
        /// Same rule for the anchor wall; Compute fills it even when the scenario has no anchor
        /// wall.
        /// </summary>
        public double AnchorWallRes { get { return _anchorWallRes; } }
        private double _anchorWallRes;
        public ResultsComputationType AnchorWallResult { get { return _anchorWallResult; } }
        private ResultsComputationType _anchorWallResult;
        /// <summary>
        /// Nan when there are no anchors or one cannot be computed, otherwise Admissible or
        /// NotAdmissible.
        /// </summary>
        public ResultsComputationType IsAnchorValid { get; set; }

        #endregion

        #region Methods

        public void Compute(IDurabilityScenario scenario)
        {
            // A new list, so calling Compute again drops the earlier children instead of adding to
            // them.
            LcaLines = new List<ISynthesisSubLineViewModel>();

            // Fields are passed by ref so one method fills either the head or the anchor results.
            ComputeWall(scenario, scenario.HeadWall, ref _headWallRes, ref _headWallResult);
            ComputeWall(scenario, scenario.AnchorWall, ref _anchorWallRes, ref _anchorWallResult);
            ComputeAnchorages(scenario);

            // True when some EPD scenario is not PerTonne and uses TimeOfUse for the head wall, or
            // for the anchor wall when one is present.
            var calculationTypeIsAsCost = scenario.EPDScenarios.Any(x =>
                (x.CalculationType != EPDCalculationType.PerTonne)
                && (x.HeadWallParameters.EpdCalculationMethod == EpdCalculationMethod.TimeOfUse
                || (IsAnchorWallPresent && x.AnchorWallParameters(_scenarioManager.CurrentScenario).EpdCalculationMethod == EpdCalculationMethod.TimeOfUse)));

            // No such EPD scenario: a single child with a null EPD scenario, which falls back to
            // the durability scenario's own retained flag and steel quantities.
            if (!calculationTypeIsAsCost)
            {
                SynthesisSubLineViewModel newLcaLines = new SynthesisSubLineViewModel(Messenger, scenario, null,
                    _calculationProvider, _ePDCalculationProvider, this);

                LcaLines.Add(newLcaLines);
            }
            else if (calculationTypeIsAsCost)
            {
                // Example: EPD scenarios PerTonne, Project with TimeOfUse, and Project with
                // another method give two children, since only PerTonne is skipped here; the
                // TimeOfUse test only chooses this branch.
                foreach (var epdScenario in scenario.EPDScenarios)
                {
                    if (epdScenario.CalculationType != EPDCalculationType.PerTonne)
                    {
                        SynthesisSubLineViewModel newLcaLines = new SynthesisSubLineViewModel(Messenger, scenario, epdScenario,
                            _calculationProvider, _ePDCalculationProvider, this);
                        LcaLines.Add(newLcaLines);
                    }
                }
            }
        }

        /// <summary>
        /// Checks every anchor level of the scenario: not possible as soon as one check cannot be
        /// made, failed when one is not valid, correct otherwise; Nan without anchor levels.
        /// </summary>
        private void ComputeAnchorages(IDurabilityScenario scenario)
        {
            IsAnyAnchor = scenario.Anchors != null && scenario.Anchors.Count > 0;
            if (!IsAnyAnchor)
            {
                IsAnchorValid = ResultsComputationType.Nan;
                return;
            }

            // Starts Admissible. A NotAdmissible check does not stop the loop, so a later anchor
            // that cannot be computed still turns the verdict into Nan.
            IsAnchorValid = ResultsComputationType.Admissible;
            foreach (var anchorage in scenario.Anchors)
            {
                var check = _anchorCalculationProvider.ComputeAnchorage(scenario, anchorage, out bool isOk);
                // Either a false flag or a null check means there is no verdict for the whole
                // anchorage set.
                if (!isOk || check == null)
                {
                    IsAnchorValid = ResultsComputationType.Nan;
                    return;
                }

                if (!check.Valid)
                {
                    IsAnchorValid = ResultsComputationType.NotAdmissible;
                }
            }
        }

        private void ComputeWall(IDurabilityScenario scenario, IWall wall, ref double res, ref ResultsComputationType resultType)
        {
            // Filled by IsCalculationPossible, then handed to Compute, which can add to it; any
            // message ends in Nan.
            List<string> messages;

            resultType = ResultsComputationType.Admissible;

            if (!_calculationProvider
                .IsCalculationPossible(scenario, wall, UndoRedoViewModel.CurrentSystemUnit, out messages))
            {
                resultType = ResultsComputationType.Nan;
                // On this and the next early return, res keeps its previous value.
                return;
            }

            var results = _calculationProvider.Compute(scenario, wall,
                messages);

            if (messages.Count > 0)
            {
                resultType = ResultsComputationType.Nan;
                return;
            }

            // These start values make the first counted result win: MaxValue for the ASD minimum
            // search, MinValue for the EC3 maximum search.
            res = double.MaxValue;

            if (scenario.CalculationMethod == CalculationMethod.EC3)
                res = double.MinValue;

            resultType = ResultsComputationType.Admissible;

            foreach (var result in results)
            {
                // Under ASD every result counts; under EC3 a result counts unless its section is
                // class 4 and the wall has no fy reduction for class 3.
                if (scenario.CalculationMethod != CalculationMethod.EC3 || ((result as Kernel.Durability.SheetPileEurocode35Method.SheetPileEurocode35Check).DesignSheetSectionEC35.SheetSection.Class != 4 || wall.ReduceFyForClass3))
                {
                    // ASD example: Sf 2.10 then 1.60 gives res 1.60. EC3 example: Uf 0.80 then
                    // 1.10 gives res 1.10. One invalid counted result makes the wall
                    // NotAdmissible.
                    if (result.Sf < res && scenario.CalculationMethod == CalculationMethod.ASD)
                        res = result.Sf;
                    else if (result.Uf > res && scenario.CalculationMethod == CalculationMethod.EC3)
                        res = result.Uf;

                    if (!result.Valid)
                        resultType = ResultsComputationType.NotAdmissible;
                }
            }

            // Every result skipped (class 4 sections without fy reduction): no check was made.
            if (res == double.MinValue)
                resultType = ResultsComputationType.Nan;
        }

        #endregion

        #region IViewModel

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises the list first, then lets each child raise its own values, which read this row's
        /// results.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("LcaLines");
            foreach (var item in LcaLines)
            {
                item?.Update();
            }
            RaisePropertyChanged("IsAnchorWallPresent");
            RaisePropertyChanged("IsAnyAnchor");
        }
        #endregion
    }
}
