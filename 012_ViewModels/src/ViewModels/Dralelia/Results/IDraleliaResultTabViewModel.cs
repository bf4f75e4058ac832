/*
 * Drives the results tab. It holds the calculated IDraleliaResult, an observable list of result
 * cases with a selected index and selected case view model, and a wall list with its own index. It
 * also holds the combination and display type, and read-only flags that control which parts are
 * shown.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Business.Dralelia.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public interface IDraleliaResultTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        bool IsGraphVisible { get; }
        bool IsTablesVisible { get; }
        bool IsDetailsVisible { get; }
        bool IsScenarioValidated { get; set; }
        string ScenarioErrors { get; set; }
        IDraleliaResult DraleliaResult { get; set; }
        /// <summary>
        /// ObservableCollection notifies bound views when cases are added or removed, without
        /// replacing the property itself.
        /// </summary>
        ObservableCollection<DraleliaResultCase> ResultCaseList { get; }
        IDraleliaCaseResultViewModel SelectedResult { get; set; }
        int ResultCaseListSelectedIndex { get; set; }
        List<WallDisplayType> WallList { get; }
        int SelectedWallListIndex { get; set; }
        CombinationType Combination { get; set; }
        DraleliaResultDisplayType ResultDisplayType { get; set; }
        bool IsCaseInError { get; }
        string ErrorToDisplay { get; }
        bool IsAnyCaseInErrorForThisSelection { get; }
        bool IsAnyCaseInError { get; }
        bool ShowCombination { get; }
        bool ShowWallType { get; }
        bool ShowHeadWall { get; }
        bool IsDepth { get; }
        bool ShowAnchorWall { get; }
        bool HasBoussinesq { get; }
    }
}
