/*
 * Declares a nut view model that holds settable plate and nut models. Dsg, E and the
 * DsgCanBeEdited flag are also settable.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public interface INutViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IPlate Plate { get; set; }
        INut Nut { get; set; }
        string Dsg { get; set; }
        string E { get; set; }
        bool DsgCanBeEdited { get; set; }
    }
}
