/*
 * Base for soil lists tied to one side of a wall. Each visibility flag is worked out on read from
 * the current scenario: the seismic and front flags delegate to static checks on SoilLayer, the
 * static active flag depends on the side, and each design flag adds a Eurocode7 and factor
 * approach test on top of its base flag. Subclasses supply the side, its label and the soil
 * source; Update re-raises the label along with the base class's flags.
 */
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public abstract class SideSoilLayerListViewModel : SoilLayerListViewModel, ISideSoilLayerListViewModel
    {
        #region Constructors
        public SideSoilLayerListViewModel() { }

        [InjectionConstructor]
        public SideSoilLayerListViewModel(IMessenger messenger, IDataProvider dataProvider) : base(messenger, dataProvider)
        {

        }
        #endregion Constructors

        #region Properties

        public override bool ShowSeismicPassive
        {
            get
            {
                return SoilLayer.CheckSeismicPassive(_scenarioManager.CurrentScenario.SeismicCalculation);
            }
        }

        public override bool ShowSeismicActive
        {
            get
            {
                // Both the check and the side test must pass, so a front list never shows this
                // column, whatever the check returns.
                return SoilLayer.CheckSeismicActive(_scenarioManager.CurrentScenario, _side, _scenarioManager.CurrentScenario.SeismicCalculation) && _side == SideType.BackSide;
            }
        }

        public override bool ShowSeismicActiveFront
        {
            get
            {
                return SoilLayer.CheckSeismicActiveFront(_scenarioManager.CurrentScenario, _side, _scenarioManager.CurrentScenario.SeismicCalculation);
            }
        }

        public override bool ShowStaticActive
        {
            get
            {
                // True only on the back side; a front list gets false, which also forces
                // ShowStaticActiveDesign to false.
                return _side == SideType.BackSide;
            }
        }

        public override bool ShowStaticActiveDesign
        {
            get
            {
                // Example: back side, Eurocode7 and factor type A2M1R1 give true; the same with
                // any other factor type or any other calculation method gives false.
                return ShowStaticActive && _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 &&
                    (_scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M1R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M2R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A2M1R1);
            }
        }


        public override bool ShowStaticActiveFront
        {
            get
            {
                return SoilLayer.CheckStaticActiveFront(_scenarioManager.CurrentScenario, _side);
            }
        }

        public override bool ShowStaticActiveDesignFront
        {
            get
            {
                // Same three-part test as ShowStaticActiveDesign, but gated on the front check
                // from SoilLayer.
                return ShowStaticActiveFront && _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 &&
                    (_scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M1R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M2R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A2M1R1);
            }
        }

        public override bool ShowStaticPassive
        {
            get
            {
                return SoilLayer.CheckStaticPassive();
            }
        }

        public override bool ShowStaticPassiveDesign
        {
            get
            {
                // Passive design reuses the same rule, starting from the side-independent
                // CheckStaticPassive.
                return ShowStaticPassive && _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 &&
                     (_scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M1R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A1M2R1 ||
                    _scenarioManager.CurrentScenario.Factors.FactorsType == DraleliaFactorsApproachType.A2M1R1);
            }
        }

        /// <summary>
        /// Passed to each child and to the seismic and front checks, so it decides which columns
        /// appear.
        /// </summary>
        protected abstract SideType _side { get; }

        public abstract string SideName { get; }
        #endregion Properties


        #region Methods

        /// <summary>
        /// Default child row; the head wall lists replace it with head wall rows.
        /// </summary>
        protected override ISoilLayerViewModel CreateChildViewModel(ISoilLayer soilLayer)
        {
            return new SoilLayerViewModel(Messenger, soilLayer, _modelContainer, _side);
        }

        public override void ResetValues()
        {
            base.ResetValues();
        }

        public override void SyncWithModel()
        {
            base.SyncWithModel();            
        }

        public override void Update()
        {
            base.Update();
            // Raised here so a language change refreshes the localized side label along with the
            // flags.
            RaisePropertyChanged(nameof(SideName));
        }
        #endregion Methods
    }
}
