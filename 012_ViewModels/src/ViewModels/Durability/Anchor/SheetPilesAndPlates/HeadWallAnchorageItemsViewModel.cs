/*
 * Specialises the shared anchorage items view model for the head wall and brings its loads view
 * model into the lifecycle. The Unity constructor passes the head-wall-specific children to the
 * base, and _wall points inherited logic at the current scenario's HeadWall. Each lifecycle
 * override runs the base first, then repeats the same step for Loads, which the base leaves out.
 */
using GalaSoft.MvvmLight.Messaging;

using Common.Language;

using Business;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;
using Business.Interfaces;
using Business.Durability.Interface;
using ViewModels.Messages.Durability;
using ViewModels.ViewModels.Durability.Shared;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.ViewModels.Durability.Results.Data;
using ViewModels.Messages;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public class HeadWallAnchorageItemsViewModel : AnchorageItemsViewModel, IHeadWallAnchorageItemsViewModel
    {
        /// <summary>
        /// Chains to the base parameterless constructor, so Loads and the other children stay null.
        /// </summary>
        public HeadWallAnchorageItemsViewModel()
        {

        }

        [InjectionConstructor]
        public HeadWallAnchorageItemsViewModel(IMessenger messenger, IHeadWallLoadsViewModel loadsViewModel,
            IHeadWallReductionFactorsViewModel reductionFactors, IHeadWallReducedSheetPileViewModel sheetPile,
            IHeadWallSheetPilePickerViewModel sheetPilePicker, IDurabilityCalculationProvider durabilityProvider)
            : base(messenger, loadsViewModel, reductionFactors, sheetPile, sheetPilePicker, durabilityProvider)
        {

        }

        protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;

        /// <summary>
        /// Loads receives the project only after the base has set it on the other children.
        /// </summary>
        public override void SetProjectContext(IScenarioManager<IDurabilityScenario> project)
        {
            base.SetProjectContext(project);
            Loads.SetProjectContext(project);
        }

        public override void ResetValues()
        {
            base.ResetValues();
            Loads.ResetValues();
        }

        public override void SyncWithModel()
        {
            base.SyncWithModel();
            Loads.SyncWithModel();
        }

        /// <summary>
        /// Loads is re-announced and refreshed last, after the base has handled the other three
        /// children.
        /// </summary>
        public override void Update()
        {
            base.Update();
            RaisePropertyChanged("Loads");
            Loads?.Update();
        }
    }
}
