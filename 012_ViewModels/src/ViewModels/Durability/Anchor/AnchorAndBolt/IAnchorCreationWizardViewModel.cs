/*
 * Defines a two-page wizard for setting up an anchor on an anchorage: page one picks a Eurocode or
 * eccentric anchor case and the anchor wall level, and page two picks waling, swivel and bolt
 * presence and the anchor count. It is also a window that can be validated or cancelled.
 */
using Business.Durability.Anchor;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt {
  public interface IAnchorCreationWizardViewModel : global::ViewModels.Shared.IHandleDataViewModel<Business.Durability.Interface.IDurabilityScenario>, global::ViewModels.Shared.IHandleWindowToValidate {

    /// <summary>
    /// Anchorage concerned by the command and the AnchorCaseViewModel
    /// </summary>
    IAnchorage Anchorage { get; set; }

    //General
    bool CreationMode { get; set; }

    #region Page 1
    System.Collections.Generic.List<IEurocodeAnchorCaseViewModel> EurocodeCases { get; }
    IEurocodeAnchorCaseViewModel EurocodeCasesSelected { get; set; }
    System.Collections.Generic.List<IEccentricAnchorCaseViewModel> EccentricCases { get; }
    System.Collections.Generic.List<IEccentricAnchorCaseViewModel> FilteredEccentricCases { get; }
    IEccentricAnchorCaseViewModel EccentricCasesSelected { get; set; }
    /// <summary>
    /// The level is kept as text for editing, like the other numeric inputs of these view models.
    /// </summary>
    string ZAnchorWall { get; set; }
    #endregion

    #region Page 2
    bool CanValidate { get; }
    /// <summary>
    /// Each ObservableCollection on this page lists the offered values and pairs with the Selected
    /// property that follows it.
    /// </summary>
    ObservableCollection<bool> WalingPresent { get; }
    bool WalingPresentSelected { get; set; }
    ObservableCollection<bool> SwivelPresent { get; }
    bool SwivelPresentSelected { get; set; }
    ObservableCollection<bool> BoltPresent { get; }
    bool BoltPresentSelected { get; set; }
    ObservableCollection<int> NumberOfAnchor { get; }
    int NumberOfAnchorSelected { get; set; }
    #endregion
  }
}
