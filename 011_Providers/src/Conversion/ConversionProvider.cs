/*
 * Maps each DataValueType to the conversion item that parses, displays and stores values of that
 * type, and builds the whole map on the first lookup. Get fills a dictionary once from
 * ConversionItemFactory methods and answers later calls from it, so one provider instance returns
 * the same item object for a type each time. The item decides how a value moves between text and
 * its stored form: lengths as meters, forces as kilonewtons, durations as seconds, and plain
 * doubles left unchanged.
 */
using Common.Enums;
using System.Collections.Generic;
using UnitsNet;


namespace Providers.Conversion
{
    /// <summary>
    /// Each instance keeps its own map, so two providers return equal but distinct item objects for
    /// the same type.
    /// </summary>
    public class ConversionProvider : IConversionProvider
    {
        #region Field

        /// <summary>
        /// Null until the first Get call; after that it holds one entry per mapped type and is
        /// never replaced.
        /// </summary>
        private IDictionary<Common.Enums.DataValueType, IConversionItem> _conversionValues;

        #endregion

        #region IConversionProvider

        /// <summary>
        /// Returns the item for value, building the map first if needed. Asking for a type with no
        /// entry throws KeyNotFoundException from the dictionary indexer, so any DataValueType that
        /// callers convert must have an Add below.
        /// </summary>
        public IConversionItem Get(Common.Enums.DataValueType value)
        {
            // The check runs on every call, but the block below runs once per instance. The field
            // is set before the entries are added, so if an Add throws, later calls skip this
            // block and use the partly filled map.
            if (this._conversionValues == null)
            {
                this._conversionValues = new Dictionary<Common.Enums.DataValueType, IConversionItem>();
                // Each key may appear only once, because Dictionary.Add throws ArgumentException
                // on a duplicate. Length items default to the "F2" format and store meters:
                // ToSystem wraps a double with Length.FromMeters and FromSystem reads Meters, so a
                // stored 2.5 becomes a 2.5 m Length and comes back as 2.5.
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallWidth, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallLength, ConversionItemFactory.GetConversionMeterOrFeet());
                // Double items pass the value through unchanged in both directions, and their text
                // parsing ignores the unit system, so the same text gives the same number in
                // metric and imperial.
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallRayonOfGyration, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallEaIrdEh, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallSpringDepth, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.DiaphragmWallHorizontalStiffnessBottom, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.Concrete, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.RigidPileDiameter, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.ConcreteDepth, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.DistanceBetweenAnchors, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.ConcreteThickness, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.GammaFactors, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.ClassicalSf, ConversionItemFactory.GetConversionDouble());
                // Force items store kilonewtons: 150.0 goes in through Force.FromKilonewtons and
                // comes back as 150.0 from Kilonewtons.
                this._conversionValues.Add(Common.Enums.DataValueType.BearingCapaciteUAnchor, ConversionItemFactory.GetConversionKNewtonOrKips());
                this._conversionValues.Add(Common.Enums.DataValueType.VerticalComponentOfAnchorPull, ConversionItemFactory.GetConversionKNewtonOrKips());
                this._conversionValues.Add(Common.Enums.DataValueType.UAnchor, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.HUAnchor, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.UAnchorInterval, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.DistancePileAbitment, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.UAnchorLineLoad, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.SlidingNoesThickness, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.TargetSafetyLevel, ConversionItemFactory.GetConversionDouble());
                // Unit weights are stored as plain doubles, with identity ToSystem and FromSystem.
                // Only the parsing and display extension methods receive the unit system, so only
                // the text changes between systems.
                this._conversionValues.Add(Common.Enums.DataValueType.SpecificSoilWeightBelowWater, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                this._conversionValues.Add(Common.Enums.DataValueType.SpecificSoilweightAboveWater, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                this._conversionValues.Add(Common.Enums.DataValueType.SaturatedSoilWeight, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                // Loads per area work the same way through the per-square-metre item: the stored
                // double is unchanged and only text depends on the unit system.
                this._conversionValues.Add(Common.Enums.DataValueType.UnitLineLoad, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.CalculationCase, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.ElevationAtTopOfSlidingNoes, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.GroundLevel, ConversionItemFactory.GetConversionMeterOrFeet());
                // The five loading-cycle counts use the plain double item; each Add calls the
                // factory again and gets its own instance.
                this._conversionValues.Add(Common.Enums.DataValueType.LoadingCyclesCC1, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadingCyclesCC2, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadingCyclesCC3, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadingCyclesCC4, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadingCyclesCC5, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.VerticalSurfaceLoadOnTopOfConsolidatedEmbankments, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.VerticalSurfaceLoadOnTopOfUnconsolidatedEmbankments, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.Top1StLayerToTopSheetPile, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.Top2NdLayerToTopSheetPile, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.SurfaceLoad1, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.SurfaceLoad2, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                // Insertion order has no effect on lookup, so adding SurfaceLoad4 before
                // SurfaceLoad3 changes nothing.
                this._conversionValues.Add(Common.Enums.DataValueType.SurfaceLoad4, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.SurfaceLoad3, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadFactor, ConversionItemFactory.GetConversionDouble());
                // Durations take no format argument: display is always passed "N0", and the system
                // value is seconds through Duration.FromSeconds and Seconds.
                this._conversionValues.Add(Common.Enums.DataValueType.CalculationTime, ConversionItemFactory.GetConversionSeconds());
                this._conversionValues.Add(Common.Enums.DataValueType.WaterTableInsideExcavation, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.ExpectedLifetime, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.VerticalSurfaceLoadOnTopOfApproachEmbankments, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.InclinationSectorPile, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.InclinationAnchorPile, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.TotalLoadingTimeCC1, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.TotalLoadingTimeCC2, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.TotalLoadingTimeCC3, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.TotalLoadingTimeCC4, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.TotalLoadingTimeCC5, ConversionItemFactory.GetConversionDouble());
                // "F0" is passed as the display format, the .NET fixed-point format with no
                // decimals, while the stored kilonewton value keeps its decimals.
                this._conversionValues.Add(Common.Enums.DataValueType.AnchorTieRod, ConversionItemFactory.GetConversionKNewtonOrKips("F0"));
                // The anchor wall drawing's tooltip of the tie rod force (kN or kips).
                this._conversionValues.Add(Common.Enums.DataValueType.AnchorFed, ConversionItemFactory.GetConversionKNewtonOrKips());
                // Uses the per-length force item with the no-decimal format, so the stored value
                // is in kilonewtons as for the other force items.
                this._conversionValues.Add(Common.Enums.DataValueType.AnchorAngle, ConversionItemFactory.GetConversionKNewtonMOrKipsFtPerMeter("F0"));
                // Diameter uses the millimetre-or-inch item, whose FromSystem reads Millimeters;
                // display gets the no-decimal format.
                this._conversionValues.Add(Common.Enums.DataValueType.Diameter, ConversionItemFactory.GetConversionMilliMeterOrInch("F0"));
                // Units of the Dralelia Excel export; the name of each type gives its units and
                // accuracy. A moment per metre converts as a force (kNm/m and kip*ft/ft share the
                // length ratio).
                this._conversionValues.Add(Common.Enums.DataValueType.UnitLengthMetersOrFeetAcc0Dot01m, ConversionItemFactory.GetConversionMeterOrFeet("F2"));
                // Each format follows the accuracy in the type's name: "F0" for 1 mm here, "F1"
                // for 0.1 and "F2" for 0.01 in the entries below.
                this._conversionValues.Add(Common.Enums.DataValueType.UnitLengthMillimetersOrInchesAcc1mm, ConversionItemFactory.GetConversionMilliMeterOrInch("F0"));
                this._conversionValues.Add(Common.Enums.DataValueType.UnitMomentKNewtonMeterPerMeterOrKipFeetPerFootAcc01, ConversionItemFactory.GetConversionKNewtonOrKips("F1"));
                this._conversionValues.Add(Common.Enums.DataValueType.UnitForceKNewtonPerMeterOrKipPerFootAcc01, ConversionItemFactory.GetConversionKNewtonMOrKipsFtPerMeter("F1"));
                this._conversionValues.Add(Common.Enums.DataValueType.UnitForceKNewtonPerSquareMeterOrKipPerSquareFootAcc001, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2("F2"));
                this._conversionValues.Add(Common.Enums.DataValueType.UnitForceKNewtonOrKipAcc01, ConversionItemFactory.GetConversionKNewtonOrKips("F1"));
                // Dralelia inputs: project, sheet pile, soil layers, ground level and earth
                // pressure parameters.
                this._conversionValues.Add(Common.Enums.DataValueType.CalculationStep, ConversionItemFactory.GetConversionMeterOrFeet());
                // Dimensions in this group use the meter-or-feet item with its default "F2"
                // format, so they are stored in meters and shown with two decimals.
                this._conversionValues.Add(Common.Enums.DataValueType.DistanceBetweenWalls, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.DeltaE, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.Z, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.ZTop, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.AnchorLFree, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.AnchorLEmbedded, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.NglA, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.NglB, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.NglDeltaA, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilHRefTop, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilHRefBottom, ConversionItemFactory.GetConversionMeterOrFeet());
                // Every entry from here through KMin is a plain double, the same in both unit
                // systems.
                this._conversionValues.Add(Common.Enums.DataValueType.PercentageOfF0, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.BetaD, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.HzmAzRatio, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.WallLambda, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.StrutAlpha, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.NglBeta, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilPhi, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.DeltaPhi, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.DeltaPPhi, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.KGamma, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.KC, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.KMin, ConversionItemFactory.GetConversionDouble());
                // Soil unit weights and SoilC keep identity storage; only their text depends on
                // the unit system.
                this._conversionValues.Add(Common.Enums.DataValueType.SoilGamma, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilGammaD, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilGammaPrime, ConversionItemFactory.GetConversionKiloNewtonPerm3OrLbfrFt3());
                this._conversionValues.Add(Common.Enums.DataValueType.SoilC, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                // Rsls is a force item, stored in kilonewtons.
                this._conversionValues.Add(Common.Enums.DataValueType.Rsls, ConversionItemFactory.GetConversionKNewtonOrKips());
                // Dralelia inputs: hydraulic conditions, loads and seismic conditions.
                this._conversionValues.Add(Common.Enums.DataValueType.ZW, ConversionItemFactory.GetConversionMeterOrFeet());
                // These distances and the wave height are meter-or-feet lengths, stored in meters.
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsA, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsL, ConversionItemFactory.GetConversionMeterOrFeet());
                this._conversionValues.Add(Common.Enums.DataValueType.WaveLoadsH, ConversionItemFactory.GetConversionMeterOrFeet());
                // The wave period uses the same duration item as CalculationTime, so it is stored
                // in seconds and shown with "N0".
                this._conversionValues.Add(Common.Enums.DataValueType.WaveLoadsT, ConversionItemFactory.GetConversionSeconds());
                // Entries through SeismicKv are plain doubles that the unit system does not
                // change.
                this._conversionValues.Add(Common.Enums.DataValueType.WaveLoadsTheta, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsAlpha, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.SeismicKh, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.SeismicKv, ConversionItemFactory.GetConversionDouble());
                // Loads and pressures through PressureU use the per-square-metre item: a stored
                // double with unit-dependent text.
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsF, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsQ, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsQCaquot, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.DistributedLoadsQ, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                this._conversionValues.Add(Common.Enums.DataValueType.PressureU, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                // The drawing cut's water and wave pressures (tooltips).
                this._conversionValues.Add(Common.Enums.DataValueType.Pressure, ConversionItemFactory.GetConversionKiloNewtonPerm2OrLbfrFt2());
                // Dralelia drawing cut options: ratios of the drawing, without unit.
                this._conversionValues.Add(Common.Enums.DataValueType.FontEnlargement, ConversionItemFactory.GetConversionDouble());
                // These ratios and the arrow gap, like FontEnlargement above, pass through
                // unchanged.
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsWallRatio, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsSoilRatio, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.LoadsHydraulicRatio, ConversionItemFactory.GetConversionDouble());
                this._conversionValues.Add(Common.Enums.DataValueType.ArrowGap, ConversionItemFactory.GetConversionDouble());
            }
            // Every call ends here, so each lookup after the first is only a dictionary read.
            return this._conversionValues[value];
        }

        #endregion

    }
}
