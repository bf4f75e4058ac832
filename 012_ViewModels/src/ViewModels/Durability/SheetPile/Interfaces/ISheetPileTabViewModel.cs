/*
 * Declares the durability sheet pile tab as a container of child view models, one per panel, plus
 * a notes text.
 */
using Business.Durability.Interface;
using ViewModels.Shared;
using ViewModels.ViewModels.Durability.Shared;

namespace ViewModels.ViewModels.Durability.SheetPile.Interfaces
{
    /// <summary>
    /// Describes the behaviour for view model sheet pile.
    /// </summary>
    public interface ISheetPileTabViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        #region ChildViewModels

        /// <summary>
        /// Every child slot has a setter and is typed by an interface, so each child can be
        /// assigned or swapped independently of the tab.
        /// </summary>
        IResultsIndicatorViewModel ResultsIndicator { get; set; }
        ISheetPileViewModel SheetPile { get; set; }
        IMainSheetPilePickerViewModel SheetPilePicker { get; set; }
        IPartialSafetyViewModel PartialSafety { get; set; }
        IASDParametersViewModel ASDParameters { get; set; }
        IReductionFactorsViewModel ReductionFactors { get; set; }
        ISteelQuantitiesViewModel SteelQuantities { get; set; }
        IServiceLifeViewModel ServiceLife { get; set; }
        ISheetPileGeometryViewModel SheetPileGeometry { get; set; }
        /// <summary>
        /// Loads is typed ILoadsViewModel, so the tab reaches the calculation method and the
        /// buckling flags through this child.
        /// </summary>
        ILoadsViewModel Loads { get; set; }
        #endregion

        string PersonnalNotes { get; set; }
    }
}
