/*
 * Drives the sheet pile tab. It holds settable string inputs, a double ZAnchorCalculated, and the
 * earth support choice with its name. It also holds a database series list with its selected
 * index, the sheet sections with the selected one, and sort criteria with a selected index.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.SheetPile
{
    public interface IDraleliaSheetPileTabViewModel : IHandleDataViewModel<IDraleliaScenario>
    {
        string ZTop { get; set; }
        string Lambda { get; set; }
        string BetaD { get; set; }
        double ZAnchorCalculated { get; set; }
        EarthSupportType EarthSupport { get; set; }
        string EarthSupportName { get; }
        List<DataBaseSerieType> SheetPileTypes { get; }
        int SelectedSheetPileTypeIndex { get; set; }
        string SectionName { get; }
        List<ISheetSection> SheetPiles { get; set; }
        ISheetSection SelectedSheetPile { get; set; }
        ObservableCollection<string> SheetPileSortCriterias { get; }
        int SheetPileSelectedSortIndex { get; set; }
        /// <summary>
        /// Read-only flags describing the current project; none of them has a setter in this
        /// contract.
        /// </summary>
        bool IsProjectCantilever { get; }
        bool IsBetaVisible { get; }
        bool IsProjectAnchored { get; }
        bool IsProjectPropped { get; }
        bool IsProjectAnchorWallAndHeadWall { get; }
        bool IsProjectAnchor { get; }
    }
}
