/*
 * Bolt variant of the fixation context view model. It reads its context as IBoltContext and
 * creates front and back bending-plate and swivel view models once a project context is given. Its
 * two commands fill a plate with recommended values from the anchor calculation provider, logging
 * a copy of the old plate for undo first. The three interval validity calculators from the
 * injection constructor are passed to both plate view models.
 */
using Application_.Calculators;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Providers.Calculation;
using Unity;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using ViewModels.Messages.Shared;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class BoltContextViewModel : AnchorFixationContextViewModel, IBoltContextViewModel
    {
        /// <summary>
        /// The cast is evaluated on each read, so it follows AnchorFixationContext if that is
        /// replaced.
        /// </summary>
        private IBoltContext _boltContext => AnchorFixationContext as IBoltContext;
        private readonly ITaIntervalValidityCalculator _taIntervalValidityCalculator;
        private readonly IHaIntervalValidityCalculator _haIntervalValidityCalculator;
        private readonly IBaIntervalValidityCalculator _baIntervalValidityCalculator;

        public override string FixationTitle => LanguageProvider.Get("Bolt");
       
        public override string FixationLabel => LanguageProvider.Get("Bolt");

        /// <summary>
        /// Always false for this variant.
        /// </summary>
        public override  bool IsBoltSelected => false;

        /// <summary>
        /// The context decides visibility from the current scenario and the anchorage.
        /// </summary>
        public override bool ShowTORREVANAnchors => _boltContext.ShowTORREVANAnchors(_scenarioManager.CurrentScenario, _anchorage);


        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BoltContextViewModel"/> class.        
        /// </summary>
        public BoltContextViewModel()
        {
        }


        [InjectionConstructor]
        public BoltContextViewModel(IMessenger messenger, IAnchorFixationContext anchorContext, IAnchorage anchorage, 
            IAnchorCalculationProvider anchorProvider, ITaIntervalValidityCalculator taIntervalValidityCalculator,
            IHaIntervalValidityCalculator haIntervalValidityCalculator,
            IBaIntervalValidityCalculator baIntervalValidityCalculator)
            : base(messenger, anchorContext, anchorage)
        {
            _taIntervalValidityCalculator = taIntervalValidityCalculator;
            _haIntervalValidityCalculator = haIntervalValidityCalculator;
            _baIntervalValidityCalculator = baIntervalValidityCalculator;
            // Replaces the AnchorViewModel built by the base with one built from the bolt
            // context's fixation.
            AnchorViewModel = new AnchorFixationViewModel(messenger, _boltContext.AnchorFixation);
        }
        #endregion Constructor
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // Runs first, because the constructions below read the scenario through
            // _scenarioManager.
            base.SetProjectContext(project);

            // The flag pair true, false marks the front plate and true, true the back plate.
            // GetRecommendedPlate uses the same pairs.
            FrontPlate = new BendingPlateViewModel(Messenger, AnchorFixationContext.FrontPlate, _anchorage.HeadWallParameters,
                _scenarioManager.CurrentScenario.HeadWall, _anchorage, _boltContext, _anchorProvider, true, false,
                _taIntervalValidityCalculator, _haIntervalValidityCalculator, _baIntervalValidityCalculator);
            BackPlate = new BendingPlateViewModel(Messenger, AnchorFixationContext.BackPlate, _anchorage.HeadWallParameters, 
                    _scenarioManager.CurrentScenario.HeadWall, _anchorage, _boltContext, _anchorProvider, true, true, _taIntervalValidityCalculator, 
                    _haIntervalValidityCalculator, _baIntervalValidityCalculator);

            // Each swivel gets its plate's Swivel and the plate itself. The last argument is false
            // for the front and true for the back.
            FrontSwivel = new SwivelViewModel(Messenger, AnchorFixationContext.FrontPlate.Swivel, AnchorFixationContext.FrontPlate, _anchorage.HeadWallParameters, 
                _scenarioManager.CurrentScenario.HeadWall, _anchorage, AnchorFixationContext, _anchorProvider, false);
            BackSwivel = new SwivelViewModel(Messenger, AnchorFixationContext.BackPlate.Swivel, AnchorFixationContext.BackPlate, _anchorage.HeadWallParameters, 
                _scenarioManager.CurrentScenario.HeadWall, _anchorage, AnchorFixationContext, _anchorProvider, true);

            // Each newly built child receives the same project.
            FrontPlate.SetProjectContext(project);
            BackPlate.SetProjectContext(project);
            FrontSwivel?.SetProjectContext(project);
            BackSwivel?.SetProjectContext(project);
        }//End SetProjectContext()

        protected override  void SynchronizePlateRecommendedValues()
        {
            // A copy of the plate is logged as the old value and the live plate as the new one,
            // because GetRecommendedPlate then fills BusinessFrontPlate in place.
            DefaultChangeFactory.Current.OnChanging(this, "BusinessFrontPlate", BusinessFrontPlate.CopyFrom(), BusinessFrontPlate, "BusinessFrontPlate Changed");

            _anchorProvider.GetRecommendedPlate(_scenarioManager.CurrentScenario, _scenarioManager.CurrentScenario.HeadWall, 
                _anchorage, _anchorage.BoltContext,_anchorage.HeadWallParameters, true, false, BusinessFrontPlate);

            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            // After the anchor-data message, a ResetPlateDataToMinValueCase76 message is also
            // sent. The back-plate version sends only the anchor-data message.
            Messenger.Send(new ResetPlateDataToMinValueCase76());
        }

        protected override void SynchronizeBackPlateRecommendedValues()
        {
            DefaultChangeFactory.Current.OnChanging(this, "BusinessBackPlate", BusinessBackPlate.CopyFrom(), BusinessBackPlate, "BusinessBackPlate Changed");

            // The back plate is filled with the back plate flags (true, true).
            _anchorProvider.GetRecommendedPlate(_scenarioManager.CurrentScenario, _scenarioManager.CurrentScenario.HeadWall,
                        _anchorage, _anchorage.BoltContext, _anchorage.HeadWallParameters, true, true, BusinessBackPlate);

            // Sent after the plate is filled, so listeners recalculate with the recommended
            // values.
            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
        }
    }
}
