/*
 * Declares an editable swivel view model over an IDurabilityScenario. It holds settable swivel and
 * plate models, five settable geometry strings, and get-only SteelGradeName and Fy.
 */
using System.Collections.ObjectModel;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public interface ISwivelViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        ISwivel Swivel { get; set; }
        IPlate Plate { get; set; }

        string SteelGradeName { get; }
        string Fy { get; }

        string Bsp { get; set; }
        string Hsp { get; set; }
        string Tsp { get; set; }
        string Dsp { get; set; }
        string Wsp { get; set; }

        /// <summary>
        /// Unlike the bending plate, SteelGrades here has a setter, so the whole collection
        /// instance can be replaced.
        /// </summary>
        ObservableCollection<IPlateSteelGrade> SteelGrades { get; set; }
    }
}
