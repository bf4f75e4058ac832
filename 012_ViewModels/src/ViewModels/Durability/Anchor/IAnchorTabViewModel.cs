/*
 * Defines the durability anchor tab: the anchor calculation method and safety factors, the
 * creation wizard, the anchorage list, the head and anchor wall items and top levels, and sub-tab
 * selection.
 */
using System.Collections.ObjectModel;
using ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt;
using ViewModels.ViewModels.Durability.Anchor.Data;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;
using ViewModels.Shared;
using Business.Durability.Anchor;
using ViewModels.Messages.Durability;

namespace ViewModels.ViewModels.Durability.Anchor {
  public interface IAnchorTabViewModel : IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {

    #region Anchors
    /// <summary>
    /// Takes the anchorage and load checks carried by an OnAnchorResultsComputed message for the
    /// tab to keep.
    /// </summary>
    void SaveResults(OnAnchorResultsComputed x);
    IAnchorCreationWizardViewModel AnchorCreationWizard { get; set; }
    AnchorCalculationMethod AnchorCalculationMethod { get; set; }
    IAnchorSfFactorsViewModel AnchorSfFactorsViewModel { get; set; }
    IPartialSafetyViewModel AnchorSafetyFactorViewModel { get; set; }
    /// <summary>
    /// Anchors is an ObservableCollection, so bound views follow its additions and removals.
    /// </summary>
    ObservableCollection<IAnchorageViewModel> Anchors { get; set; }
    IAnchorageItemsViewModel HeadWallItems { get; set; }
    IAnchorageItemsViewModel AnchorWallItems { get; set; }
    bool IsAnchorSubTabSelected { get; set; }
    void CorrodeSheetPiles();
    string ZTopMainWall { get; set; }
    string ZTopAnchorWall { get; set; }
    #endregion
  }
}
