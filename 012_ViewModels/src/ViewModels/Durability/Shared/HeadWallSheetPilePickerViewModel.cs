/*
 * Points the inherited sheet pile picker at the current scenario's head wall.
 * MainSheetPilePickerViewModel supplies all picking behaviour, and this class overrides only the
 * wall and which per-anchor parameter set is read, mirroring the anchor-wall picker.
 */
using GalaSoft.MvvmLight.Messaging;
using Business.Interfaces;
using Business.Shared.Interface;
using Unity;
using ViewModels.ViewModels.Durability.SheetPile;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.Shared
{
    /// <summary>
    /// Sheet pile picker for the head wall
    /// </summary>
    public class HeadWallSheetPilePickerViewModel: MainSheetPilePickerViewModel, IHeadWallSheetPilePickerViewModel
    {
        /// <summary>
        /// Runs the base parameterless constructor, so no filter, messenger or calculation provider
        /// is supplied.
        /// </summary>
        public HeadWallSheetPilePickerViewModel()
        {
            
        }
        /// <summary>
        /// Unity resolves this constructor and passes the head-wall filter, keeping it separate
        /// from the anchor-wall one.
        /// </summary>
        [InjectionConstructor]
        public HeadWallSheetPilePickerViewModel(IHeadWallFilterSheetPileViewModel filterViewModel,
            IMessenger messenger,IDurabilityCalculationProvider calculationprovider):base( filterViewModel, messenger, calculationprovider)
        {
               
        }
        /// <summary>
        /// Adds nothing to the base load behaviour.
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();
        }
        #region Overriding members
        /// <summary>
        /// Resolved on every access, so it always reflects whichever scenario is current.
        /// </summary>
        protected override IWall _wall => _scenarioManager.CurrentScenario.HeadWall;

        protected override Business.Durability.Anchor.IWallAnchorParameters GetWallParameter(Business.Durability.Anchor.IAnchorage anchorage)
        {
            // Selects the head-wall parameter set of each anchorage.
            return anchorage.HeadWallParameters;
        }
        #endregion
    }
}
