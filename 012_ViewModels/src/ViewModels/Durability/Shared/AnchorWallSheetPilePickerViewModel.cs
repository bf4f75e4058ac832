/*
 * Points the inherited sheet pile picker at the current scenario's anchor wall.
 * MainSheetPilePickerViewModel supplies all picking behaviour, and this class overrides only which
 * wall is edited and which per-anchor parameter set is read.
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
    /// Sheet pile picker for the anchor wall
    /// </summary>
    public class AnchorWallSheetPilePickerViewModel : MainSheetPilePickerViewModel,
        IAnchorWallSheetPilePickerViewModel
    {
        /// <summary>
        /// Runs the base parameterless constructor, so no filter, messenger or calculation provider
        /// is supplied.
        /// </summary>
        public AnchorWallSheetPilePickerViewModel()
        {
            
        }
        /// <summary>
        /// Unity resolves this constructor and passes the anchor-wall filter view model.
        /// </summary>
        [InjectionConstructor]
        public AnchorWallSheetPilePickerViewModel(IAnchorWallFilterSheetPileViewModel filterViewModel,
          IMessenger messenger ,IDurabilityCalculationProvider calculationprovider) :base(filterViewModel, messenger, calculationprovider )
        {
               
        }

        #region Overriding members
        /// <summary>
        /// Read through _scenarioManager on every access, so switching scenarios retargets the
        /// picker without rebuilding it.
        /// </summary>
        protected override IWall _wall => _scenarioManager.CurrentScenario.AnchorWall;
        protected override Business.Durability.Anchor.IWallAnchorParameters GetWallParameter(Business.Durability.Anchor.IAnchorage anchorage)
        {
            // Selects the anchor-wall parameter set of each anchorage.
            return anchorage.AnchorWallParameters;
        }
        #endregion
    }
}
