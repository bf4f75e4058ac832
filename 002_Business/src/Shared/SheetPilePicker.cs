using System;
using System.Collections.Generic;
using System.Linq;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Utils;

namespace Business.Shared
{
    /// <summary>
    /// The choice of a sheet pile (family, section, steel grade, HZM combination) with the lists
    /// it is chosen from, filled by <see cref="Refresh"/> from the sheet pile provider.
    /// </summary>
    public class SheetPilePicker : ISheetPilePicker
    {
        private List<ISheetSection> _availableSheetPiles = new List<ISheetSection>();
        private List<ISteelGrade> _steelGrades = new List<ISteelGrade>();

        public ISheetPilePicker CopyFrom()
        {
            return new SheetPilePicker
            {
                DataBaseType = DataBaseType,
                SheetPileSort = SheetPileSort,
                SheetSection = SheetSection?.CopyFrom(),
                HasSSPChanged = HasSSPChanged,
                SteelGrade = SteelGrade?.CopyFrom(),
                HzmSort = HzmSort,
                HzmSolution = HzmSolution,
                HzmAzCombination = HzmAzCombination?.CopyFrom(),
                _availableSheetPiles = _availableSheetPiles?.ToList(),
                SheetPileTypes = SheetPileTypes?.ToList(),
                _steelGrades = _steelGrades?.ToList(),
                IsAnySheetPile = IsAnySheetPile,
                IsAnySheetPileForSteelGrade = IsAnySheetPileForSteelGrade
            };
        }

        public DataBaseSerieType? DataBaseType { get; set; }

        public SheetPileSortType SheetPileSort { get; set; }

        public ISheetSection SheetSection { get; set; }

        public bool HasSSPChanged { get; set; }

        public ISteelGrade SteelGrade { get; set; }

        public bool IsHzmPresent
        {
            get { return DataBaseType == DataBaseSerieType.HZM_AZ; }
        }

        public HzmSortType HzmSort { get; set; }

        public HzmSolutionType HzmSolution { get; set; }

        public IHzmAzCombination HzmAzCombination { get; set; }

        public List<ISheetSection> AvailableSheetPiles
        {
            get { return _availableSheetPiles; }
        }

        public List<DataBaseSerieType> SheetPileTypes { get; set; } = new List<DataBaseSerieType>();

        public List<ISteelGrade> SteelGrades
        {
            get { return _steelGrades; }
        }

        public bool IsAnySheetPile { get; set; }

        public bool IsAnySheetPileForSteelGrade { get; set; }

        /// <summary>
        /// Mass in kg per metre of wall for piles of the given length. With an HZM combination the
        /// AZ infill only reaches hzmPercentage of the length (the whole length when NaN); below
        /// it the king piles stand alone.
        /// </summary>
        public double GetMassPerUnitLength(double totalLength, double hzmPercentage = double.NaN)
        {
            if (!IsHzmPresent || HzmAzCombination == null)
            {
                return (SheetSection?.WSspIni ?? 0) * totalLength;
            }
            var ratio = double.IsNaN(hzmPercentage) ? 1 : hzmPercentage / 100;
            var infill = HzmAzCombination.BSyst > 0 && SheetSection != null
                ? 2 * SheetSection.WSspIni * SheetSection.Bs / (HzmAzCombination.BSyst / 1000)
                : 0;
            return HzmAzCombination.Mass * totalLength * ratio + (HzmAzCombination.Mass - infill) * totalLength * (1 - ratio);
        }

        public string GetName()
        {
            if (IsHzmPresent && HzmAzCombination != null)
            {
                return HzmAzCombination.Name;
            }
            return SheetSection?.Name;
        }

        /// <summary>
        /// Fills the families, the sections of the chosen family (filtered, and only those that
        /// pass the checks when the filter asks for good sheet piles) and the steel grades of the
        /// chosen section. A choice still offered is kept (by name); else the first is taken.
        /// </summary>
        public void Refresh(ISheetPileProvider provider, IDurabilityCalculationProvider calculationprovider, IWall wall, IDurabilityScenario scenario, IFilterSheetPile filter, UnitSystem unitSystem)
        {
            // The families the caller offers (AZ only for an anchored head wall), else all of them.
            if (SheetPileTypes == null || SheetPileTypes.Count == 0)
            {
                SheetPileTypes = provider.GetSheetPileTypes();
            }
            if (DataBaseType == null || !SheetPileTypes.Contains(DataBaseType.Value))
            {
                DataBaseType = SheetPileTypes.Count > 0 ? SheetPileTypes[0] : (DataBaseSerieType?)null;
            }
            if (DataBaseType == null)
            {
                _availableSheetPiles = new List<ISheetSection>();
                _steelGrades = new List<ISteelGrade>();
                IsAnySheetPile = false;
                IsAnySheetPileForSteelGrade = false;
                return;
            }

            var filters = filter != null && (wall == null || wall.FilterActivated) ? filter.GetFilter() : new List<Pair<SheetPileFilterType, double>>();
            var sheetPiles = provider.GetSheetPiles(DataBaseType.Value, filters, SheetPileSort) ?? new List<ISheetSection>();
            var keepsGoodOnly = filter != null && filter.IsGoodSheetPilesEnabled && scenario != null && calculationprovider != null;
            if (keepsGoodOnly)
            {
                sheetPiles = calculationprovider.GetValidSheetPiles(scenario, wall, sheetPiles, unitSystem);
            }
            _availableSheetPiles = sheetPiles;
            IsAnySheetPile = sheetPiles.Count > 0;

            if (IsAnySheetPile)
            {
                var index = SheetSection == null ? -1 : sheetPiles.FindIndex(x => x.Name == SheetSection.Name);
                if (index == -1)
                {
                    SheetSection = sheetPiles[0].CopyFrom();
                    HasSSPChanged = true;
                }
            }

            var steelGrades = (wall != null && wall.ShowAllSteelGrades) || SheetSection == null
                ? provider.GetSteelGrades(unitSystem)
                : provider.GetSteelGrades(SheetSection, unitSystem);
            steelGrades = steelGrades ?? new List<ISteelGrade>();
            if (keepsGoodOnly && SheetSection != null)
            {
                steelGrades = calculationprovider.GetValidSteelGrade(scenario, unitSystem, wall, steelGrades, SheetSection);
            }
            _steelGrades = steelGrades;
            IsAnySheetPileForSteelGrade = steelGrades.Count > 0;

            if (IsAnySheetPileForSteelGrade)
            {
                var gradeIndex = SteelGrade == null ? -1 : steelGrades.FindIndex(x => x.Name == SteelGrade.Name);
                SteelGrade = steelGrades[gradeIndex == -1 ? 0 : gradeIndex];
            }
            if (SheetSection != null && SteelGrade != null)
            {
                SheetSection.Grade = SteelGrade;
            }
        }
    }
}
