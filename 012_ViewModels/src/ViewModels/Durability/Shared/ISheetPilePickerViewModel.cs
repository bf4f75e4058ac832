/*
 * Declares the generic sheet pile picker for the durability module. It chains three selections:
 * sheet pile type, sheet pile and steel grade. Each selection comes as a collection, a selected
 * item and one or two index properties. Read-only texts describe the current choice.
 */
using ViewModels.Shared;
using System.Windows.Media.Imaging;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using System.Collections.ObjectModel;
using ViewModels.ViewModels.Durability.SheetPile.Interfaces;

namespace ViewModels.ViewModels.Durability.Shared
{
    public interface ISheetPilePickerViewModel<T> : IHandleDataViewModel<IDurabilityScenario>, ISharedViewModel, ICommonScenarioViewModel, IHandleValidationDialog where T : IHandleDataViewModel<IDurabilityScenario>
    {
        #region Properties

        /// <summary>
        /// The filter criteria live in a separate view model, which is settable here.
        /// </summary>
        IFilterSheetPileViewModel FilterViewModel { get; set; }

        bool CalculationFinished { get; set; }

        #region UI

        BitmapImage SheetPileFile { get; }

        bool ReduceFyForClass3 { get; set; }
        bool UseWel { get; set; }
        bool ShowAllSteelGrades { get; set; }
        bool EnableFilter { get; set; }
        bool IsWeldedZPilesActivated { get; set; }
        /// <summary>
        /// IsWeldedZPilesActivated can be set, while IsWeldedZPilesEnabled can only be read, so the
        /// view can toggle the first and only observe the second.
        /// </summary>
        bool IsWeldedZPilesEnabled { get; }
        bool IsTypeOld { get; }
       
        // Type - sheetpile - steelGrade 
        DataBaseSerieType? SelectedSheetPileType { get;}
        ObservableCollection<DataBaseSerieType> SheetPileTypes { get; }
        /// <summary>
        /// Each selection index comes as a pair of settable ints, one underscore-named and one
        /// public. The contract does not say how the two relate.
        /// </summary>
        int _selectedSheetPileTypeIndex { get; set; }
        int SelectedSheetPileTypeIndex { get; set; }
        
        /// <summary>
        /// This is get-only, so the sheet pile is chosen only through its index properties.
        /// </summary>
        ISheetSection SelectedSheetPile { get; }
        int SelectedSheetPileIndex { get; set; }
        int _selectedSheetPileIndex { get; set; }
        
        //SheetSectionName
        string SheetSectionName { get; }
        string IniClass {get;}

        /// <summary>
        /// SheetPiles and SteelGrades are get-only ObservableCollections. The view is notified of
        /// item changes, but callers cannot swap the collections themselves.
        /// </summary>
        ObservableCollection<ISheetSection> SheetPiles { get; }

        ObservableCollection<ISteelGrade> SteelGrades { get; }
        
        /// <summary>
        /// Unlike the type and sheet pile selections, the steel grade can be set both as an item
        /// and as an index.
        /// </summary>
        ISteelGrade SelectedSteelGrade { get; set; }
        int SelectedSteelGradeIndex { get; set; }
        int _selectedSteelGradeIndex { get; set; }

        string SteelGradeName { get; }
        string Epsilon { get; }
        string BTfEpsilon { get; }
        /// <summary>
        /// The sort index has only the underscore-named form, with no public counterpart.
        /// </summary>
        int _selectedSortIndex { get; set; }
        #endregion
        #endregion
    }
}
