using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Shared.Validation;
using Common.Enums;

namespace Business.Shared.Interface {
    /// <summary>
    /// Allows to define the process on how the different sheetpile could be picked according to the need of the scenario.<br/>
    /// This instance is allowed to be copied.<br/>
    /// Two instance of this object is needed per <see cref="IWall"/>: One for calculation and the other for the chart.
    /// </summary>
    public interface ISheetPilePicker {
        /// <summary>
        /// Returns an independent copy; the calculation picker and the chart picker are kept
        /// separate.
        /// </summary>
        ISheetPilePicker CopyFrom();

        #region SheetPilePicker

        /// <summary>
        /// Type of database.
        /// </summary>
        DataBaseSerieType? DataBaseType { get; set; }

        /// <summary>
        /// Sortig method of the SheetPile.
        /// </summary>
        SheetPileSortType SheetPileSort { get; set; }
        ISheetSection SheetSection { get; set; }
        /// <summary>
        /// Flag raised when the selected sheet pile changes, so dependent results can be rebuilt.
        /// </summary>
        bool HasSSPChanged {get;set;}
        /// <summary>
        /// <see cref="ISteelGrade"/>
        /// </summary>
        ISteelGrade SteelGrade { get; set; }

        /// <summary>
        /// Is a combination of Hz and AZ present
        /// </summary>
        bool IsHzmPresent { get; }
        /// <summary>
        /// <see cref="HzmSortType"/>
        /// </summary>
        HzmSortType HzmSort { get; set; }
        /// <summary>
        /// <see cref="HzmSolutionType"/>
        /// </summary>
        HzmSolutionType HzmSolution { get; set; }
        /// <summary>
        /// Combination of Hz and AZ
        /// </summary>
        IHzmAzCombination HzmAzCombination { get; set; }

        /// <summary>
        /// Store all available sheetpile.
        /// </summary>
        List<ISheetSection> AvailableSheetPiles { get; }
        /// <summary>
        /// List of DataBaseType available
        /// </summary>
        List<DataBaseSerieType> SheetPileTypes { get; set; }
        /// <summary>
        /// List of SteelGrade available
        /// <seealso cref="SteelGradeProvider"/>
        /// <seealso cref="SteelGradeTypeProvider"/>
        /// </summary>
        List<ISteelGrade> SteelGrades { get; }
        /// <summary>
        /// Is there any sheetpile found ?
        /// </summary>
        bool IsAnySheetPile { get; set; }
        /// <summary>
        /// Is there any sheetpile found for the <see cref="ISteelGrade"/> defined ?
        /// </summary>
        bool IsAnySheetPileForSteelGrade { get; set; }

        /// <summary>
        /// Mass per unit length for the given total length. Leaving hzmPercentage as NaN means no
        /// share was passed.
        /// </summary>
        double GetMassPerUnitLength(double totalLength, double hzmPercentage = double.NaN);
        /// <summary>
        /// Display name of the current selection.
        /// </summary>
        string GetName();

        /// <summary>
        /// Rebuilds the lists of available piles and grades from the providers, using the wall, the
        /// durability scenario, the filter and the unit system given.
        /// </summary>
        void Refresh(ISheetPileProvider provider, IDurabilityCalculationProvider calculationprovider, IWall wall, IDurabilityScenario scenario, IFilterSheetPile filter, UnitSystem unitSystem);
        #endregion
    }
}
