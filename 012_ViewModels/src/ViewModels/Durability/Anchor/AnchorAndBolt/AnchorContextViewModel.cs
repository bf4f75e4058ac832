/*
 * Drives the tie-rod anchor context. It builds an AnchorFixationViewModel for the context's
 * fixation. When a project is set, it builds front and back plate and swivel view models: the
 * front pair against the head wall, and the back pair, as Eurocode variants, against the anchor
 * wall. Recommended plate values are requested from the anchor calculation provider after an undo
 * snapshot is taken, and a data-changed message then goes to recipients of type
 * IDurabilityViewModel. The three interval validity calculators are kept only to be handed to the
 * two plate view models.
 */
using Application_.Calculators;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Providers.Calculation;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
using ViewModels.Messages;
using ViewModels.Messages.Durability;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class AnchorContextViewModel : AnchorFixationContextViewModel, IAnchorContextViewModel
    {
        /// <summary>
        /// These three calculators are stored by the constructor and passed unchanged to both plate
        /// view models in SetProjectContext.
        /// </summary>
        private readonly ITaIntervalValidityCalculator _taIntervalValidityCalculator;
        private readonly IHaIntervalValidityCalculator _haIntervalValidityCalculator;
        private readonly IBaIntervalValidityCalculator _baIntervalValidityCalculator;
        public AnchorContextViewModel()
        {

        }

        [InjectionConstructor]
        public AnchorContextViewModel(IMessenger messenger, IAnchorFixationContext anchorContext, IAnchorage anchorage, IAnchorCalculationProvider anchorProvider, ITaIntervalValidityCalculator taIntervalValidityCalculator, IHaIntervalValidityCalculator haIntervalValidityCalculator, IBaIntervalValidityCalculator baIntervalValidityCalculator)
            : base(messenger, anchorContext, anchorage)
        {
            _taIntervalValidityCalculator = taIntervalValidityCalculator;
            _haIntervalValidityCalculator = haIntervalValidityCalculator;
            _baIntervalValidityCalculator = baIntervalValidityCalculator;
            // Reads _anchorContext, which casts AnchorFixationContext, so it relies on the base
            // constructor having taken anchorContext; if that context is not an IAnchorContext the
            // cast yields null here.
            AnchorViewModel = new AnchorFixationViewModel(messenger, _anchorContext.AnchorFixation);
        }

        public override string FixationTitle
        {
            get
            {
                return LanguageProvider.Get("TieRods");
            }
        }

        public override string FixationLabel
        {
            get
            {
                return LanguageProvider.Get("AnchorTieRods");
            }
        }

        private IAnchorContext _anchorContext
        {
            get
            {
                // The as cast yields null when the context is only an IAnchorFixationContext; the
                // constructor and the swivel setup dereference it directly.
                return AnchorFixationContext as IAnchorContext;
            }
        }

        public override bool ShowTORREVANAnchors
        {
            get
            {
                // Delegates to the context with the current scenario and the anchorage, so the
                // answer is worked out again on each read.
                return AnchorFixationContext.ShowTORREVANAnchors(_scenarioManager.CurrentScenario, _anchorage);
            }
        }

        public override bool IsBoltSelected
        {
            // Fixed at false for this context, whatever the model holds.
            get { return false; }
        }

        public override void SyncWithModel()
        {
            base.SyncWithModel();
        }

        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            // Runs first. The plate and swivel view models below read
            // _scenarioManager.CurrentScenario and _anchorage, and every call replaces the
            // previous four instances with new ones.
            base.SetProjectContext(project);
            FrontPlate = new BendingPlateViewModel(Messenger, AnchorFixationContext.FrontPlate, _anchorage.HeadWallParameters, _scenarioManager.CurrentScenario.HeadWall, _anchorage, _anchorContext, _anchorProvider, false, false, _taIntervalValidityCalculator, _haIntervalValidityCalculator, _baIntervalValidityCalculator);
            BackPlate = new EurocodeBendingPlateViewModel(Messenger, AnchorFixationContext.BackPlate, _anchorage.AnchorWallParameters, _scenarioManager.CurrentScenario.AnchorWall, _anchorage, _anchorContext, _anchorProvider, false, true, _taIntervalValidityCalculator, _haIntervalValidityCalculator, _baIntervalValidityCalculator);
            FrontSwivel = new SwivelViewModel(Messenger, _anchorContext.FrontPlate.Swivel, _anchorContext.FrontPlate, _anchorage.HeadWallParameters, _scenarioManager.CurrentScenario.HeadWall, _anchorage, _anchorContext, _anchorProvider, false);
            // The back swivel is passed the anchor wall, as the back plate is.
            BackSwivel = new EurocodeSwivelViewModel(Messenger, _anchorContext.BackPlate.Swivel, _anchorContext.BackPlate, _anchorage.AnchorWallParameters, _scenarioManager.CurrentScenario.AnchorWall, _anchorage, _anchorContext, _anchorProvider, true);
            // Each child gets the same project only after all four are built.
            FrontPlate.SetProjectContext(project);
            BackPlate.SetProjectContext(project);
            FrontSwivel?.SetProjectContext(project);
            BackSwivel?.SetProjectContext(project);
        }

        protected override void SynchronizePlateRecommendedValues()
        {
            // The undo change is recorded with a copy of the plate before the provider call, so
            // undo restores the plate as it was before the recommended values.
            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(BusinessFrontPlate), BusinessFrontPlate.CopyFrom(), BusinessFrontPlate, "BusinessFrontPlate Changed");
            // Front plate: head wall and head wall parameters, with both trailing flags false.
            _anchorProvider.GetRecommendedPlate(_scenarioManager.CurrentScenario, _scenarioManager.CurrentScenario.HeadWall, _anchorage, _anchorage.AnchorContext, _anchorage.HeadWallParameters, false, false, _anchorage.AnchorContext.FrontPlate);
            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
            // Sent only for the front plate; the back-plate method does not send it.
            Messenger.Send(new ResetPlateDataToMinValueCase76());
        }

        protected override void SynchronizeBackPlateRecommendedValues()
        {
            MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(BusinessBackPlate), BusinessBackPlate.CopyFrom(), BusinessBackPlate, "BusinessBackPlate Changed");
             // Mirrors the front-plate method with the anchor wall and its parameters, and with
             // the last flag true.
             _anchorProvider.GetRecommendedPlate(_scenarioManager.CurrentScenario, _scenarioManager.CurrentScenario.AnchorWall, _anchorage, _anchorage.AnchorContext, _anchorage.AnchorWallParameters, false, true, _anchorage.AnchorContext.BackPlate);
            Messenger.Send<OnAnchorDataChangedMessage, IDurabilityViewModel>(new OnAnchorDataChangedMessage());
        }


        public override void Update()
        {
            base.Update();
        }
    }
}
