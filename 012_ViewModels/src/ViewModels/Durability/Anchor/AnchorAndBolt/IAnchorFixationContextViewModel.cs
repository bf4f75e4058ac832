using Business.Durability.Anchor;
using Common.Enums;
using System.Collections.ObjectModel;
using System.Windows.Input;
using ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorFixationContextViewModel: global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario> {
    /// <summary>
    /// Title for anchor or bolt, A or B
    /// </summary>
    string FixationTitle { get; }

    /// <summary>
    /// Reduced values are held as display strings.
    /// </summary>
    string DeltaD { get; }
    string AsRed { get; }
    string AgRed { get; }

    /// <summary>
    /// Is stopped if it exists no matching item in the selected filter
    /// </summary>
    bool WarningKt { get; }

    IAnchorFixationContext AnchorFixationContext { get; set; }
    IAnchorFixationViewModel AnchorViewModel { get; set; }
    IAnchorFilterViewModel AnchorFilter { get; set; }
    IBendingPlateViewModel FrontPlate { get; set; }
    IBendingPlateViewModel BackPlate { get; set; }
    ISwivelViewModel FrontSwivel { get; set; }
    ISwivelViewModel BackSwivel { get; set; }
    #region Anchor Filter

    /// <summary>
    /// KtList holds the Kt values offered; SelectedIndexKt selects among them and Kt holds the
    /// value as text.
    /// </summary>
    System.Collections.Generic.List<double> KtList { get; }

    int SelectedIndexKt { get; set; }

    string Kt { get; set; }

    /// <summary>
    /// Tells whether TORREVAN anchors are shown in the list.
    /// </summary>
    bool ShowTORREVANAnchors { get; }

    int SelectedIndexAnchorType { get; set; }

    ObservableCollection<DataBaseAnchorType> AnchorTypes { get; }

    ObservableCollection<IAnchorFixation> Anchors { get; set; }

    int AnchorsSelectedIndex { get; set; }
    #endregion

    /// <summary>
    /// Shows the inclined sections of the anchor.
    /// </summary>
    ICommand ShowAnchorInclinedSectionsCommand { get; }

    /// <summary>
    /// Copy the recommended values into the back plate or the plate.
    /// </summary>
    ICommand SynchronizeBackPlateRecommendedValuesCommand { get; }
    ICommand SynchronizePlateRecommendedValuesCommand { get; }
  }
}
