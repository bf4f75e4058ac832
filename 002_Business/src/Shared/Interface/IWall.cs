/*
 * Declares the wall model: geometry, beta factors, sheet pile pickers, soil sides, loads and wave
 * data, plus read-only totals and flags. It is a model container for five kinds of item: linear,
 * distributed, Boussinesq and durability loads, and buckling length lines. Some of these are also
 * exposed as list properties.
 */
using System;
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Common.Enums;

namespace Business.Shared.Interface {
	/// <summary>
	/// A Wall containing all the geometrical data as wall as the load sheme in order to calulate the behaviour of the wall (Sheetpile). <br/>
	/// This instance is allowed to be copied.
	/// </summary>
	public interface IWall : IModelContainer<ILinearLoads>, IModelContainer<IDistributedLoads>, IModelContainer<IBoussinesqLoads>, IModelContainer<Business.Durability.Interface.ILoads>, IModelContainer<IBucklingLengthLine> {
		/// <summary>
		/// Returns an IWall, so a whole wall is copied through the interface.
		/// </summary>
		IWall CopyFrom();

		/// <summary>
		/// A wall holds two separate pickers of the same type, so the main calculation and the
		/// chart can each keep their own sheet pile choice.
		/// </summary>
		ISheetPilePicker MainPicker { get; set; }
		ISheetPilePicker ChartPicker { get; set; }

		IGeometry Geometry { get; set; }
		IBetaFactors BetaFactors { get; set; }
		IFilterSheetPile Filter { get; set; }
		Boolean FilterActivated { get; set; }
		Boolean ShowAllSteelGrades { get; set; }
		Boolean UseWel { get; set; }
		Boolean ReduceFyForClass3 { get; set; }
		Boolean WeldedZPiles { get; set; }
		Boolean TakeIntoAccountWallWeight { get; set; }
		ISteelQuantities SteelQuantities { get; set; }
		ICorrosionRates CorrosionRates { get; set; }

		List<Business.Durability.Interface.ILoads> Loads { get; set; }
		List<IBucklingLengthLine> BucklingLengthLines { get; set; }

		Boolean BetaFactorsNeeded { get; }

		Boolean IsLengthTooShortComparedToBottomLoad { get; }
		Boolean IsLengthTooLongComparedToMaxRecommended { get; }
		Boolean IsProtectionNeeded { get; }

		/// <summary>
		/// Takes the sheet pile length as an argument, while TotalSteelQuantity below takes none.
		/// </summary>
		Double TotalSteelQuantityCalculated(Double sspLength);
		Double TotalSteelQuantity { get; }
		Double TotalSheetPileLength { get; }
		int NbSheetPilesNeeded { get; }
		
		EarthSupportType EarthSupport { get; set; }
		SoiLayerType SoilLayer { get; set; }
		ISideWallProperties FrontSideProperties { get; set; }
		ISideWallProperties BackSideProperties { get; set; }
		IWaveLoads WaveLoads { get; set; }
		List<ILinearLoads> LinearLoads { get; set; }
		List<IDistributedLoads> DistributedLoads { get; set; }

		/// <summary>
		/// The wave description comes from a method, while WaveLoads is a settable property.
		/// </summary>
		IWaveDescription GetWaveDescription();

		void ImportBackSoilFromFront();
	}
}
