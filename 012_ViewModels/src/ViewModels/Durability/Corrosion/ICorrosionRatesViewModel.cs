/*
 * Declares the corrosion rates list view model. Through IHandleListViewModel it manages
 * ICorrosionViewModel items over ICorrosionValue within an IDurabilityScenario. Two settable
 * entry-type enums sit beside get-only mode flags. The tables, the selected table and the chosen
 * line list use the same line type that ICorrosionViewModel.CorrosionTypes accepts.
 */
using System.Collections.Generic;
using Business.Durability.Interface;
using Common.Enums;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Corrosion.Data;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public interface ICorrosionRatesViewModel : IHandleListViewModel<ICorrosionViewModel, ICorrosionValue, IDurabilityScenario>
    {
        CorrosionEntryType CorrosionEntryType { get; set; }

        bool IsCorrosionInManualmode { get; }
        bool IsManualCorrosionEntryTotalLossMode { get; }
        bool ShowCIRNote { get; }
        ManualCorrosionEntryType ManualCorrosionEntryType { get; set; }

        bool HasCorrosion { get; }

        List<CorrosionTableDataViewModel> CorrosionTables { get; }
        CorrosionTableDataViewModel SelectedCorrosionTables { get; set; }
        List<CorrosionTableLineViewModel> ChosenCorrosionList { get; }
    }
}
