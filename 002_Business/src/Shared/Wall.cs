/*
 * Holds one wall's inputs for both modules: the sheet pile pickers, geometry, beta factors,
 * filter, steel quantities and corrosion rates, plus the soil sides, wave loads and load lists.
 * CopyFrom builds a deep copy through each part's own CopyFrom, while ExportToDurability hands
 * over only the pile choice and geometry. The read-only properties work out checks and quantities
 * on demand from the current picker and SteelQuantities, giving false or 0 when a part they need
 * is null. The explicit IModelContainer implementations let list editors create, add, replace and
 * remove numbered items, and Boussinesq loads are split between the two side lists by their Side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Interfaces;
using Business.Durability;
using Business.Durability.Interface;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Shared
{
    /// <summary>
    /// A wall: the sheet pile choice, its geometry, loads and corrosion (Durability) and its soil,
    /// water and loads on both sides (Dralelia).
    /// </summary>
    public class Wall : IWall
    {
        /// <summary>
        /// Each child with a CopyFrom is copied through it and each list element by element, so
        /// edits to the copy leave this wall alone; a null member stays null because of the ?.
        /// calls. EarthSupport and SoilLayer are assigned as they are.
        /// </summary>
        public IWall CopyFrom()
        {
            return new Wall
            {
                MainPicker = MainPicker?.CopyFrom(),
                ChartPicker = ChartPicker?.CopyFrom(),
                Geometry = Geometry?.CopyFrom(),
                BetaFactors = BetaFactors?.CopyFrom(),
                Filter = Filter?.CopyFrom(),
                FilterActivated = FilterActivated,
                ShowAllSteelGrades = ShowAllSteelGrades,
                UseWel = UseWel,
                ReduceFyForClass3 = ReduceFyForClass3,
                WeldedZPiles = WeldedZPiles,
                TakeIntoAccountWallWeight = TakeIntoAccountWallWeight,
                SteelQuantities = SteelQuantities?.CopyFrom(),
                CorrosionRates = CorrosionRates?.CopyFrom(),
                Loads = Loads?.ConvertAll(x => x.CopyFrom()),
                BucklingLengthLines = BucklingLengthLines?.ConvertAll(x => x.CopyFrom()),
                EarthSupport = EarthSupport,
                SoilLayer = SoilLayer,
                FrontSideProperties = FrontSideProperties?.CopyFrom(),
                BackSideProperties = BackSideProperties?.CopyFrom(),
                WaveLoads = WaveLoads?.CopyFrom(),
                LinearLoads = LinearLoads?.ConvertAll(x => x.CopyFrom()),
                DistributedLoads = DistributedLoads?.ConvertAll(x => x.CopyFrom())
            };
        }

        /// <summary>
        /// Hands the sheet pile choice and geometry of a Dralelia wall to a Durability wall.
        /// </summary>
        public static void ExportToDurability(IWall draleliaWall, IWall durabilityWall)
        {
            // The source's MainPicker, Geometry and BetaFactors are read without null checks, so
            // they must be set. Only these seven members change on the target; its loads,
            // corrosion and quantities keep their values. Both pickers of the target get their own
            // copy of the source's MainPicker.
            durabilityWall.MainPicker = draleliaWall.MainPicker.CopyFrom();
            durabilityWall.ChartPicker = draleliaWall.MainPicker.CopyFrom();
            durabilityWall.Geometry = draleliaWall.Geometry.CopyFrom();
            durabilityWall.BetaFactors = draleliaWall.BetaFactors.CopyFrom();
            durabilityWall.UseWel = draleliaWall.UseWel;
            durabilityWall.ReduceFyForClass3 = draleliaWall.ReduceFyForClass3;
            durabilityWall.WeldedZPiles = draleliaWall.WeldedZPiles;
        }

        public ISheetPilePicker MainPicker { get; set; } = new SheetPilePicker();
        public ISheetPilePicker ChartPicker { get; set; } = new SheetPilePicker();

        public IGeometry Geometry { get; set; } = new Geometry();
        public IBetaFactors BetaFactors { get; set; } = new BetaFactors();
        public IFilterSheetPile Filter { get; set; } = new FilterSheetPile();
        public Boolean FilterActivated { get; set; }
        public Boolean ShowAllSteelGrades { get; set; }
        public Boolean UseWel { get; set; }
        public Boolean ReduceFyForClass3 { get; set; }
        public Boolean WeldedZPiles { get; set; }
        public Boolean TakeIntoAccountWallWeight { get; set; }
        public ISteelQuantities SteelQuantities { get; set; } = new SteelQuantities();
        public ICorrosionRates CorrosionRates { get; set; } = new CorrosionRates();

        public List<ILoads> Loads { get; set; } = new List<ILoads>();
        public List<IBucklingLengthLine> BucklingLengthLines { get; set; } = new List<IBucklingLengthLine>();

        /// <summary>
        /// The correction factors apply to U piles (shear transmission in the interlocks).
        /// </summary>
        public Boolean BetaFactorsNeeded
        {
            // A null picker or section makes the comparison false, so with no pile selected no
            // beta factors are asked for.
            get { return MainPicker?.SheetSection?.Type == SheetPileType.UPile; }
        }

        /// <summary>
        /// The piles do not reach the lowest load.
        /// </summary>
        public Boolean IsLengthTooShortComparedToBottomLoad
        {
            get
            {
                // With no loads, or without geometry or quantities, there is nothing to compare
                // and the check reports false.
                if (Loads == null || Loads.Count == 0 || Geometry == null || SteelQuantities == null) return false;
                // The depth from the pile top down to the lowest load must fit in the pile length:
                // a top at 2 and a lowest load at -10 give 12, which exceeds an LSsp of 11, so the
                // piles are too short.
                return Geometry.ZTopSheetPile - Loads.Min(x => x.Z) > SteelQuantities.LSsp;
            }
        }

        /// <summary>
        /// The piles are longer than the longest length the section is rolled in.
        /// </summary>
        public Boolean IsLengthTooLongComparedToMaxRecommended
        {
            get
            {
                var section = MainPicker?.SheetSection;
                // A MaxL of zero or less counts as no known maximum, so the check stays false.
                if (section == null || SteelQuantities == null || section.MaxL <= 0) return false;
                return SteelQuantities.LSsp > section.MaxL;
            }
        }

        /// <summary>
        /// The protection years of the corrosion lines count where the loss grows with the years:
        /// Eurocode tables, or manual rates per year.
        /// </summary>
        public Boolean IsProtectionNeeded
        {
            get
            {
                // Either an EC3 corrosion type or a manual entry given as rates per year is
                // enough.
                return CorrosionRates != null && (CorrosionRates.CorrosionType == CorrosionEntryType.EC3
                    || CorrosionRates.ManualCorrosionEntryType == ManualCorrosionEntryType.CorrosionRate);
            }
        }

        /// <summary>
        /// Steel quantity in kg of the wall when every pile has the given length.
        /// </summary>
        public Double TotalSteelQuantityCalculated(Double sspLength)
        {
            // The mass per unit length the picker gives for this pile length is multiplied by the
            // wall length LWall; without a picker or quantities the result is 0.
            if (MainPicker == null || SteelQuantities == null) return 0;
            return MainPicker.GetMassPerUnitLength(sspLength) * SteelQuantities.LWall;
        }

        public Double TotalSteelQuantity
        {
            // Evaluated at the current pile length LSsp, or at 0 when SteelQuantities is null.
            get { return TotalSteelQuantityCalculated(SteelQuantities?.LSsp ?? 0); }
        }

        public Double TotalSheetPileLength
        {
            // Pile count times pile length: 17 piles of 11 give 187; a missing section or missing
            // quantities give 0.
            get { return NbSheetPilesNeeded * (SteelQuantities?.LSsp ?? 0); }
        }

        /// <summary>
        /// Single piles of width Bs covering the wall length, rounded up.
        /// </summary>
        public int NbSheetPilesNeeded
        {
            get
            {
                var bs = MainPicker?.SheetSection?.Bs ?? 0;
                // A missing section or a width of zero or less gives 0 piles, which also avoids
                // dividing by zero.
                if (bs <= 0 || SteelQuantities == null) return 0;
                // LWall 10 over Bs 0.6 is 16.67 and rounds up to 17. Subtracting 1e-9 stops a
                // quotient that should be whole, but lands a hair above it in floating point, from
                // counting one pile too many.
                return (int)Math.Ceiling(SteelQuantities.LWall / bs - 1e-9);
            }
        }

        public EarthSupportType EarthSupport { get; set; }
        public SoiLayerType SoilLayer { get; set; }
        public ISideWallProperties FrontSideProperties { get; set; } = new SideWallProperties();
        public ISideWallProperties BackSideProperties { get; set; } = new SideWallProperties();
        public IWaveLoads WaveLoads { get; set; } = new WaveLoads();
        public List<ILinearLoads> LinearLoads { get; set; } = new List<ILinearLoads>();
        public List<IDistributedLoads> DistributedLoads { get; set; } = new List<IDistributedLoads>();

        public IWaveDescription GetWaveDescription()
        {
            // Needs WaveLoads, the front hydraulic condition and Geometry to be set; the
            // description is built from the front water level Zw and the pile top level.
            return new WaveDescription(WaveLoads, FrontSideProperties.HydraulicCondition.Zw, Geometry.ZTopSheetPile);
        }

        public void ImportBackSoilFromFront()
        {
            // The back soil gets a copy, so later edits on either side stay apart.
            BackSideProperties.Soil = FrontSideProperties.Soil.CopyFrom();
        }

        #region Model containers

        /// <summary>
        /// With replace set, the first item with the same Number is overwritten and keeps its
        /// position; with no match, or without replace, the item is appended, even when its Number
        /// already exists.
        /// </summary>
        private static void Add<T>(List<T> list, T item, bool replace) where T : IHasNumber
        {
            if (replace)
            {
                var index = list.FindIndex(x => x.Number == item.Number);
                if (index != -1)
                {
                    list[index] = item;
                    return;
                }
            }
            list.Add(item);
        }

        private static T CreateAndAdd<T>(List<T> list, IDataProvider provider) where T : class, IHasNumber
        {
            var item = provider.Get<T>();
            // Number is the list's count plus one, so a list holding two items numbers the new one
            // 3; existing numbers are not revised.
            item.Number = list.Count + 1;
            list.Add(item);
            return item;
        }

        /// <summary>
        /// Each item kind has its own explicit implementation over its matching list. GetItems
        /// hands back the live list, so callers' changes land on the wall.
        /// </summary>
        void IModelContainer<ILinearLoads>.Clear() { LinearLoads.Clear(); }
        List<ILinearLoads> IModelContainer<ILinearLoads>.GetItems() { return LinearLoads; }
        ILinearLoads IModelContainer<ILinearLoads>.CreateAndAddItem(IDataProvider provider) { return CreateAndAdd(LinearLoads, provider); }
        void IModelContainer<ILinearLoads>.AddItem(ILinearLoads item, bool replace) { Add(LinearLoads, item, replace); }
        /// <summary>
        /// Every item with that number is removed, and the remaining items keep their numbers.
        /// </summary>
        void IModelContainer<ILinearLoads>.RemoveItem(int number) { LinearLoads.RemoveAll(x => x.Number == number); }

        void IModelContainer<IDistributedLoads>.Clear() { DistributedLoads.Clear(); }
        List<IDistributedLoads> IModelContainer<IDistributedLoads>.GetItems() { return DistributedLoads; }
        IDistributedLoads IModelContainer<IDistributedLoads>.CreateAndAddItem(IDataProvider provider) { return CreateAndAdd(DistributedLoads, provider); }
        void IModelContainer<IDistributedLoads>.AddItem(IDistributedLoads item, bool replace) { Add(DistributedLoads, item, replace); }
        void IModelContainer<IDistributedLoads>.RemoveItem(int number) { DistributedLoads.RemoveAll(x => x.Number == number); }

        void IModelContainer<ILoads>.Clear() { Loads.Clear(); }
        List<ILoads> IModelContainer<ILoads>.GetItems() { return Loads; }
        ILoads IModelContainer<ILoads>.CreateAndAddItem(IDataProvider provider) { return CreateAndAdd(Loads, provider); }
        void IModelContainer<ILoads>.AddItem(ILoads item, bool replace) { Add(Loads, item, replace); }
        void IModelContainer<ILoads>.RemoveItem(int number) { Loads.RemoveAll(x => x.Number == number); }

        void IModelContainer<IBucklingLengthLine>.Clear() { BucklingLengthLines.Clear(); }
        List<IBucklingLengthLine> IModelContainer<IBucklingLengthLine>.GetItems() { return BucklingLengthLines; }
        IBucklingLengthLine IModelContainer<IBucklingLengthLine>.CreateAndAddItem(IDataProvider provider) { return CreateAndAdd(BucklingLengthLines, provider); }
        void IModelContainer<IBucklingLengthLine>.AddItem(IBucklingLengthLine item, bool replace) { Add(BucklingLengthLines, item, replace); }
        void IModelContainer<IBucklingLengthLine>.RemoveItem(int number) { BucklingLengthLines.RemoveAll(x => x.Number == number); }

        /// <summary>
        /// Boussinesq loads are kept on the side they act on; the list shows both sides.
        /// </summary>
        void IModelContainer<IBoussinesqLoads>.Clear()
        {
            // The Boussinesq container spans both sides, so clearing empties both lists.
            FrontSideProperties.BoussinesqLoads.Clear();
            BackSideProperties.BoussinesqLoads.Clear();
        }

        List<IBoussinesqLoads> IModelContainer<IBoussinesqLoads>.GetItems()
        {
            // Front loads come first, then back loads, in a new list; unlike the other GetItems,
            // adding to or removing from it does not change the wall.
            return FrontSideProperties.BoussinesqLoads.Concat(BackSideProperties.BoussinesqLoads).ToList();
        }

        IBoussinesqLoads IModelContainer<IBoussinesqLoads>.CreateAndAddItem(IDataProvider provider)
        {
            var item = provider.Get<IBoussinesqLoads>();
            // Numbering counts both sides together, so with two front loads and one back load the
            // new load gets 4; the list it goes into follows its Side.
            item.Number = FrontSideProperties.BoussinesqLoads.Count + BackSideProperties.BoussinesqLoads.Count + 1;
            SideOf(item).Add(item);
            return item;
        }

        void IModelContainer<IBoussinesqLoads>.AddItem(IBoussinesqLoads item, bool replace)
        {
            // With replace, a matching Number is looked for only on the item's own side.
            Add(SideOf(item), item, replace);
        }

        void IModelContainer<IBoussinesqLoads>.RemoveItem(int number)
        {
            // Only the number is given, so both side lists are searched.
            FrontSideProperties.BoussinesqLoads.RemoveAll(x => x.Number == number);
            BackSideProperties.BoussinesqLoads.RemoveAll(x => x.Number == number);
        }

        private List<IBoussinesqLoads> SideOf(IBoussinesqLoads item)
        {
            // Any Side other than BackSide goes to the front list.
            return item.Side == SideType.BackSide ? BackSideProperties.BoussinesqLoads : FrontSideProperties.BoussinesqLoads;
        }

        #endregion
    }
}
