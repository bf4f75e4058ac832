/*
 * Anchor wall column of a synthesis sub-line. It fills the abstract members of SynthesisWallLine
 * so the shared display code works on the scenario's anchor wall. The factor and verdict come from
 * the parent row, which computed them, and the EPD parameters come from RealAnchorWallParameters.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Kernel.Durability;
using Providers.Calculation;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    public class SynthesisAnchorWallViewModel : SynthesisWallLine, ISynthesisAnchorWallViewModel
    {
        public SynthesisAnchorWallViewModel() : base()
        { }

        [InjectionConstructor]
        public SynthesisAnchorWallViewModel(IMessenger messenger, IDurabilityScenario scenario, IEPDScenario epdScenario, IDurabilityCalculationProvider calculationProvider, IEPDCalculationProvider epdCalculationProvider, ISyntesisLineViewModel parent) : base(messenger, scenario, epdScenario, calculationProvider, epdCalculationProvider, parent)
        {
        }

        /// <summary>
        /// Read on each access, so the value follows the parent's latest Compute.
        /// </summary>
        public override double Res { get { return _parent.AnchorWallRes; } }
        public override ResultsComputationType Result { get { return _parent.AnchorWallResult; } }
        protected override IWall _wall { get { return _scenario.AnchorWall; } }
        /// <summary>
        /// Scenario flag that lets the EPD initial length replace this wall's own quantities.
        /// </summary>
        protected override bool CalculateWall { get { return _scenario.CalculateEPDAnchorWall; } }

        protected override IEPDWallParameters GetWallFromScenario(IEPDScenario scenario)
        {
            // Parameterless property here, while the parent row's Compute reads
            // AnchorWallParameters with the current scenario.
            return scenario.RealAnchorWallParameters;
        }
    }
}
