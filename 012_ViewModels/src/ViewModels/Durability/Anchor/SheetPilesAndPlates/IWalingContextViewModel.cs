/*
 * Declares a waling context view model that holds settable wall anchor parameters, anchorage and
 * wall. It offers three get-only ObservableCollections for types, walings and steel grades. Names,
 * A and Wy are get-only strings; S and CheckWaling are the only settable values.
 */
using System.Collections.ObjectModel;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.SheetPilesAndPlates
{
    public interface IWalingContextViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        IWallAnchorParameters AnchorParameters { get; set; }
        IAnchorage Anchorage { get; set; }
        IWall Wall { get; set; }
        ObservableCollection<WalingType> WalingTypes { get; }
        ObservableCollection<IWaling> Walings { get; }
        ObservableCollection<ISteelGrade> WalingSteelGrades { get; }
        string WalingName { get; }
        string SteelGradeName {get; }
        string A { get; }
        string Wy { get; }
        string S { get; set; }
        bool CheckWaling { get; set; }
    }
}
