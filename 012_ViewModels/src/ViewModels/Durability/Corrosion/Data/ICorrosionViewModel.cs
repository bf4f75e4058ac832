/*
 * Declares one corrosion row view model. It also implements IContainsModel over ICorrosionValue
 * and IHasNumber, so it both wraps a value and carries a number. Front and back sides mirror each
 * other: each has a settable value, a settable protection, a get-only total and a ShowCIR flag.
 */
using System.Collections.Generic;
using Business.Durability.Interface;
using Business.Interfaces;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion.Data
{
    public interface ICorrosionViewModel : IHandleDataViewModel<IDurabilityScenario>, IContainsModel<ICorrosionValue>, IHasNumber
    {
        /// <summary>
        /// The calculation provider is exposed as a public settable property despite its underscore
        /// name.
        /// </summary>
        IDurabilityCalculationProvider _calculationProvider { get; set; }

        string Z { get; set; }

        //corrosion
        string CorrosionValueFront { get; set; }
        string CorrosionValueBack { get; set; }
        string ProtectionBack { get; set; }
        string TotalCorrosionValueBack { get; }
        string ProtectionFront { get; set; }
        string TotalCorrosionValueFront { get; }

        bool ShowCIRBack { get; }
        bool ShowCIRFront { get; }

        CorrosionTableLineViewModel CorrosionTypeFront { get; }
        CorrosionTableLineViewModel CorrosionTypeBack { get; }
        /// <summary>
        /// CorrosionTypes is set-only, so callers can assign the list but cannot read it back
        /// through this interface. Reading goes through CorrosionTypeFront, CorrosionTypeBack and
        /// the four selected indices.
        /// </summary>
        List<CorrosionTableLineViewModel> CorrosionTypes { set; }

        int SelectedCorrosionBackIndex { get; set; }
        int SelectedCorrosionFrontIndex { get; set; }
        int SelectedCIRBackIndex { get; set; }
        int SelectedCIRFrontIndex { get; set; }
    }
}
