/*
 * Declares an editable bending plate view model over an IDurabilityScenario. Its seven geometry
 * strings and the plate and nut are settable, while SteelGradeName and Fy are get-only.
 */
using System.Collections.ObjectModel;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public interface IBendingPlateViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        string SteelGradeName { get; }

        IPlate Plate { get; set; }
        INutViewModel Nut { get; set; }

        string Fy { get; }

        string Ba { get; set; }
        string Ha { get; set; }
        string Ta { get; set; }
        string D { get; set; }
        string Da { get; set; }
        string DPrime { get; set; }
        string E { get; set; }

        /// <summary>
        /// SteelGrades is get-only, so its instance stays fixed while ObservableCollection still
        /// lets its contents change with notifications.
        /// </summary>
        ObservableCollection<IPlateSteelGrade> SteelGrades { get; }
    }
}
