namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Dralelia.Interface;
    using Business.Dralelia;
    using Common;
    using Common.Enums;
    using Kernel.Dralelia.Shared;
    using Common.Calculation;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil;

    /// <summary>
    /// The water pressure service.
    /// </summary>
    public class WaterPressureService : IWaterPressureService
    {
        /// <summary>
        /// The seismic Conditions.
        /// </summary>
        private ISeismicConditions _seismicConditions;

        /// <summary>
        /// The dralelia scenario.
        /// </summary>
        private IDraleliaScenario _draleliaScenario;

        /// <summary>
        /// The side wall properties.
        /// </summary>
        private ISideWallProperties _sideWallProperties;

        /// <summary>
        /// The hydraulic condition.
        /// </summary>
        private readonly IHydraulicCondition _hydraulicCondition;            

        /// <summary>
        /// The side.
        /// </summary>
        private readonly SideType _side;

        /// <summary>
        /// The Dralelia Factors.
        /// </summary>
        private IDraleliaFactors _draleliaFactors;

        /// <summary>
        /// Is seismic calculation.
        /// </summary>
        private bool _seismicCalculation;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaterPressureService"/> class.
        /// </summary>
        /// <param name="draleliaScenario">
        /// The dralelia scenario.
        /// </param>
        /// <param name="side">
        /// The side.
        /// </param>
        /// <param name="sideWallProperties">
        /// The side wall properties.
        /// </param>
        /// <param name="draleliaFactors">
        /// The dralelia factors.
        /// </param>
        public WaterPressureService(IDraleliaScenario draleliaScenario, SideType side, ISideWallProperties sideWallProperties, IDraleliaFactors draleliaFactors)
        {
            _draleliaScenario = draleliaScenario;
            _sideWallProperties = sideWallProperties;
            _hydraulicCondition = sideWallProperties.HydraulicCondition;
            _side = side;
            _draleliaFactors = draleliaFactors;
            _seismicCalculation = _draleliaScenario.SeismicCalculation;
            _seismicConditions = _draleliaScenario.SeismicConditions;
        }

        /// <summary>
        /// The is there water the this level.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsThereWaterAtThisLevel(double level)
        {
            var isThereWater = false;
            switch (_hydraulicCondition.Condition)
            {
                case HydraulicConditionType.Phreatic:
                    isThereWater = level <= _hydraulicCondition.Zw;
                    break;
                case HydraulicConditionType.HydrogeologicalCondition:
                    // In a pressure diagram, water exists only between its first and last Z; an
                    // empty diagram means no water.
                    isThereWater = _hydraulicCondition.Pressures.Count > 0 && CalculationTools.IsInsideInterval(level, _hydraulicCondition.Pressures[0].Z, _hydraulicCondition.Pressures.Last().Z);
                    break;
            }

            return isThereWater;
        }

        /// <summary>
        /// The get water pressure.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="soilLayerIndex">
        /// The soil Layer.
        /// </param>
        /// <param name="listSoilLayers">
        /// The list Soil Layers.
        /// </param>
        /// <param name="elementLevel">
        /// The element Level.
        /// </param>
        /// <param name="waterLoadingCaracter">
        /// The water Loading Caracter.
        /// </param>
        /// <returns>
        /// The <see cref="IPonderable"/>.
        /// </returns>
        public IPonderable GetWaterPressure(double level, int soilLayerIndex, List<ISoilLayer> listSoilLayers, EnumElementLevel elementLevel, EnumLoadingCaracter waterLoadingCaracter)
        {
            double waterPressure;
            switch (_hydraulicCondition.Condition)
            {
                case HydraulicConditionType.Phreatic:
                    waterPressure = GetWaterPressureForPhreaticLevel(level, elementLevel);
                    break;
                case HydraulicConditionType.HydrogeologicalCondition:
                    waterPressure = GetWaterPressureForCustomWaterPressureDiagram(level, elementLevel);
                    break;
                default:
                    waterPressure = 0.0;
                    break;
            }

            // The Westergaard increment is added only where there is already water pressure. The
            // total is then clamped at zero, because the active side's increment is negative.
            if (_sideWallProperties.IsWestergaardActive && waterPressure > 0)
            {
                // Above the first soil layer a temporary layer is made so that the Westergaard
                // reference heights still have values.
                var soilLayer = soilLayerIndex >= 0 ? listSoilLayers[soilLayerIndex] : GetEmptySoilLayerOnlyForExcavationUpFirstSoilLayer();
                waterPressure += GetAdditionalWastergaardWaterPressure(level, soilLayer);
                waterPressure = Math.Max(0, waterPressure);
            }

            // Destabilizing water uses GammaPwDst and stabilizing water uses GammaPwStb.
            var gammaWater = _draleliaFactors.GammaPwDst;
            if (waterLoadingCaracter == EnumLoadingCaracter.Stabilizing)
            {
                gammaWater = _draleliaFactors.GammaPwStb;
            }

            return new Ponderable(waterPressure, gammaWater, EnumVariation.Increase);
        }

        /// <summary>
        /// The get empty soil layer only for excavation up first soil layer.
        /// </summary>
        /// <returns>
        /// The <see cref="ISoilLayer"/>.
        /// </returns>
        private ISoilLayer GetEmptySoilLayerOnlyForExcavationUpFirstSoilLayer()
        {
            var soilLayer = new SoilLayer { SeismicBehaviour = SeismicBehaviorType.Drained };

            // if there's a -referential altimetry between the excavation level and the water level the HRefTop value will be the one of the water level
            soilLayer.HRefTop = _hydraulicCondition.Zw > _sideWallProperties.Soil.GroundLevel.Z0 ? _hydraulicCondition.Zw : _sideWallProperties.Soil.GroundLevel.Z0;

            var realFirstSoilLayerIndex = _sideWallProperties.Soil.GetRealFirstLayerIndex();

            // The bottom reference is the first real layer's HRefBottom only when the water is
            // above the excavation and that layer uses Coef; otherwise it is the excavation level.
            soilLayer.HRefBottom = _hydraulicCondition.Zw > _sideWallProperties.Soil.GroundLevel.Z0 && _sideWallProperties.Soil.SoilLayers[realFirstSoilLayerIndex].SeismicBehaviour == SeismicBehaviorType.Drained
                                        ? _sideWallProperties.Soil.SoilLayers[realFirstSoilLayerIndex].HRefBottom
                                        : _sideWallProperties.Soil.GroundLevel.Z0;

            return soilLayer;
        }

        /// <summary>
        /// The get phreatic water pressure.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetWaterPressureForPhreaticLevel(double level, EnumElementLevel elementLevel)
        {
            // Hydrostatic pressure uses a unit weight of 10; a level 3 below Zw gives 30, and at
            // or above Zw it gives 0.
            var initialWaterPressure = level < _hydraulicCondition.Zw ? _hydraulicCondition.Zw - level : 0;
            return initialWaterPressure * 10.0;
        }

        /// <summary>
        /// The get water pressure for custom water pressure diagram.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetWaterPressureForCustomWaterPressureDiagram(double level, EnumElementLevel elementLevel)
        {
            var waterPressure = 0.0;
            int index;
            // A diagram needs at least two points to interpolate; with fewer, the pressure is 0.
            if (_hydraulicCondition.Pressures.Count > 1)
            {
                // The diagram is only searched below its first point, or at that point for a top
                // element.
                if (level < _hydraulicCondition.Pressures[0].Z || (level == _hydraulicCondition.Pressures[0].Z && elementLevel == EnumElementLevel.Top))
                {
                    const double NotFound = 0;
                    for (var i = 0; i <= _hydraulicCondition.Pressures.Count - 1; i++)
                    {
                        // The index is capped so that index + 1 always stays inside the list; the
                        // last pass repeats the final segment.
                        index = Math.Min(i, _hydraulicCondition.Pressures.Count - 2);
                        IPressure pressureDiagram1 = _hydraulicCondition.Pressures[index];
                        IPressure pressureDiagram2 = _hydraulicCondition.Pressures[index + 1];

                        // For a top element the segment whose lower point sits exactly at the
                        // level is skipped, so the next segment below gives the value.
                        if ((elementLevel == EnumElementLevel.Top && Math.Abs(level - pressureDiagram2.Z) > Constants.DoubleAccuracy)
                            || (elementLevel == EnumElementLevel.Bottom))
                        {
                            if ((pressureDiagram1.Z - level) * (pressureDiagram2.Z - level) <= NotFound)
                            {
                                waterPressure = CalculationTools.GetInterpolatedValue(level, pressureDiagram1.Z, pressureDiagram1.U, pressureDiagram2.Z, pressureDiagram2.U);
                                break;
                            }
                        }
                    }
                }
            }

            return waterPressure;
        }

        /// <summary>
        /// The get additional wastergaard water pressure.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="soilLayer">
        /// The soil layer.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetAdditionalWastergaardWaterPressure(double level, ISoilLayer soilLayer)
        {
            var deltaWaterPressureWestergaard = 0.0;

            if (_sideWallProperties.IsWestergaardActive)
            {
                switch (_side)
                {
                    case SideType.FrontSide:
                        // The increment applies where the layer uses Coef or where the element is
                        // above the ground level.
                        if (_sideWallProperties.IsWestergaardActive && (soilLayer.SeismicBehaviour == SeismicBehaviorType.Drained || IsThisElementUpwardsNGL(level)))
                        {
                            deltaWaterPressureWestergaard = GetWastergaardDeltaWaperPressure(level, soilLayer);
                        }

                        break;
                    case SideType.BackSide:
                        if (_sideWallProperties.IsWestergaardActive && (soilLayer.SeismicBehaviour == SeismicBehaviorType.Drained || IsThisElementUpwardsNGL(level)))
                        {
                            deltaWaterPressureWestergaard = GetWastergaardDeltaWaperPressure(level, soilLayer);
                        }

                        break;
                }
            }

            return deltaWaterPressureWestergaard;   
        }

        /// <summary>
        /// The get wastergaard incremented water pressure.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="soilLayer">
        /// The soil layer.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetWastergaardDeltaWaperPressure(double level, ISoilLayer soilLayer)
        {
            // The increment is non-zero only from HRefBottom, included, up to HRefTop, excluded.
            if (level >= soilLayer.HRefTop || level < soilLayer.HRefBottom)
            {
                return 0;
            }

            var signFactor = _side == SideType.FrontSide ? -1.0 : 1.0;
            var diffLevel = soilLayer.HRefTop - soilLayer.HRefBottom;
            var upperSoilLayerElevation = soilLayer.HRefTop - level;
            var unitWeightOfWater = 10.0;
            // The Westergaard formula is 7/8 * Kh * 10 * sqrt(H * z). With Kh = 0.1, H = 8 and z =
            // 2 this gives 0.875 * 0.1 * 10 * 4 = 3.5, negative on the active side.
            return signFactor * 7.0 / 8.0 * _seismicConditions.Kh * unitWeightOfWater * Math.Sqrt(diffLevel * upperSoilLayerElevation);
        }

        /// <summary>
        /// The is this element upwards ngl.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool IsThisElementUpwardsNGL(double level)
        {
            return level > _sideWallProperties.Soil.GroundLevel.Z0;
        }
    }
}
