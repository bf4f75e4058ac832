/*
 * Declares the sheet pile geometry tab view model: four settable geometry texts plus UI flags for
 * the buckling options.
 */
using Business.Durability.Interface;
using ViewModels.Shared;
using UnitsNet;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// Interface describing the behaviour of the sheet pile geometry tab.
    /// </summary>
    public interface ISheetPileGeometryViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        #region UI

        /// <summary>
        /// IsNedNull, BucklingButtonsEnabled and IsBucklingVisible are get-only. IsBucklingCommon
        /// and CheckBuckling can be set from the view.
        /// </summary>
        bool IsNedNull { get; }
        bool BucklingButtonsEnabled { get; }
        bool IsBucklingCommon { get; set; }
        bool CheckBuckling { get; set; }
        bool IsBucklingVisible { get; }

        #endregion

        #region Parameters

        /// <summary>
        /// All geometry inputs here are strings rather than UnitsNet quantities, even though the
        /// file imports UnitsNet.
        /// </summary>
        string ZTopSheetPile { get; set; }
        string ZWBack { get;  set; }
        string L { get; set; }
        string ZWFront { get; set; }

        #endregion
    }
}
