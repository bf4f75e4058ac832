/*
 * Head wall column of a synthesis sub-line. It fills the abstract members of SynthesisWallLine so
 * the shared display code works on the scenario's head wall. The factor and verdict come from the
 * parent row's head wall results, and the EPD parameters from HeadWallParameters.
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
    public class SynthesisHeadWallViewModel : SynthesisWallLine, ISynthesisHeadWallViewModel
    {
        public SynthesisHeadWallViewModel() : base()
        { }

        [InjectionConstructor]
        public SynthesisHeadWallViewModel(IMessenger messenger, IDurabilityScenario scenario, IEPDScenario epdScenario, IDurabilityCalculationProvider calculationProvider, IEPDCalculationProvider epdCalculationProvider, ISyntesisLineViewModel parent) : base(messenger, scenario, epdScenario, calculationProvider, epdCalculationProvider, parent)
        {
        }

        /// <summary>
        /// Read on each access, so it follows the parent's latest Compute.
        /// </summary>
        public override double Res { get { return _parent.HeadWallRes; } }
        public override ResultsComputationType Result { get { return _parent.HeadWallResult; } }
        protected override IWall _wall { get { return _scenario.HeadWall; } }
        /// <summary>
        /// Together with TimeOfUse on HeadWallParameters, this flag lets the EPD initial length
        /// replace the wall's own quantities.
        /// </summary>
        protected override bool CalculateWall { get { return _scenario.CalculateEPDHeadWall; } }

        protected override IEPDWallParameters GetWallFromScenario(IEPDScenario scenario)
        {
            return scenario.HeadWallParameters;
        }
    }
}
