namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Business.Dralelia.Interface;
    using Common.Calculation;
    using Common.Enums;
    using Common.Extensions;
    using Kernel.Dralelia.Shared;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
    using Business.Shared.Interface;

    /// <summary>
    /// The laoding on the side service class.
    /// </summary>
    public class SoilService : ISoilService
    {
        #region Fields

        /// <summary>
        /// The dralelia scenario.
        /// </summary>
        private readonly IDraleliaScenario _draleliaScenario;

        /// <summary>
        /// The calculation method.
        /// </summary>
        private readonly DraleliaCalculationMethod _calculationMethod;

        /// <summary>
        /// The dralelia result case.
        /// </summary>
        private readonly DraleliaResultCase _resultCase;

        /// <summary>
        /// The side of the wall.
        /// </summary>
        private readonly SideType _side;

        /// <summary>
        /// The side wall properties.
        /// </summary>
        private readonly ISideWallProperties _sideWallProperties;

        /// <summary>
        /// The partial factor.
        /// </summary>
        private readonly IDraleliaFactors _partialFactors;

        /// <summary>
        /// The classcical sf.
        /// </summary>
        private readonly double _classicalSf;

        /// <summary>
        /// The soil object.
        /// </summary>
        private readonly ISoil _soil;

        /// <summary>
        /// The top level of the water table.
        /// </summary>
        private readonly double _waterTableTopLevel;

        /// <summary>
        /// The bottom level of the water table.
        /// </summary>
        private readonly double _waterTableBottomLevel;

        /// <summary>
        /// The water pressure at the excavation level.
        /// </summary>
        private readonly double _waterPressureAtExcavationLevel;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SoilService"/> class.
        /// </summary>
        /// <param name="draleliaScenario">
        /// The dralelia scenario.
        /// </param>
        /// <param name="resultCase">
        /// The dralelia result case.
        /// </param>
        /// <param name="side">
        /// The side.
        /// </param>
        /// <param name="wall">
        /// The wall.
        /// </param>
        /// <param name="sideWallProperties">
        /// The side wall properties.
        /// </param>
        /// <param name="partialFactors">
        /// The partial Factors.
        /// </param>
        /// <param name="considerDeltaA">
        /// The consider Delta A.
        /// </param>
        public SoilService(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase, SideType side, IWall wall, ISideWallProperties sideWallProperties, IDraleliaFactors partialFactors, bool considerDeltaA)
        {
            _draleliaScenario = draleliaScenario;
            _calculationMethod = _draleliaScenario.CalculationMethod;
            _resultCase = resultCase;
            _side = side;
            // The properties are copied so that the ground level shift and the Westergaard switch
            // below change only this service's view, not the caller's object.
            _sideWallProperties = sideWallProperties.CopyFrom();
            if (considerDeltaA && side == SideType.FrontSide)
            {
                // Only the active side is lowered by DeltaA; with Z0 = -5.0 and DeltaA = 0.5 the
                // excavation level used from here on is -5.5.
                _sideWallProperties.Soil.GroundLevel.Z0 -= _sideWallProperties.Soil.GroundLevel.DeltaA;
            }

            // These result cases never add the Westergaard seismic water pressure, whatever the
            // input says.
            if (resultCase == DraleliaResultCase.NoWave || resultCase == DraleliaResultCase.Favorable || resultCase == DraleliaResultCase.Unfavorable)
            {
                _sideWallProperties.IsWestergaardActive = false;
            }

            _soil = _sideWallProperties.Soil;
            _soilLayerItems = _soil.SoilLayers;
            _partialFactors = partialFactors;
            _classicalSf = _draleliaScenario.Factors.ClassicalSf;

            // Without a water table the level is put 1000 below the top of the sheet pile, so in
            // practice no level in the model is above it.
            _waterTableTopLevel = _sideWallProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic
                                        ? _sideWallProperties.HydraulicCondition.Zw
                                        : _sideWallProperties.HydraulicCondition.Pressures.Count > 0
                                            ? _sideWallProperties.HydraulicCondition.Pressures[0].Z
                                            : wall.Geometry.ZTopSheetPile - 1000.0;

            // For a phreatic table the bottom is Zw - 1000, which leaves the soil saturated all
            // the way down; a pressure diagram uses its lowest point instead.
            _waterTableBottomLevel = _sideWallProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic
                                         ? _sideWallProperties.HydraulicCondition.Zw - 1000.0
                                         : _sideWallProperties.HydraulicCondition.Pressures.Count > 0
                                             ? _sideWallProperties.HydraulicCondition.Pressures.Last().Z
                                             : wall.Geometry.ZTopSheetPile - 1000.0;

            // This must run after _soil and _soilLayerItems are set, because GetNumberLayer reads
            // both.
            InitialSoilLayer = GetInitialSoilLayer();
            WaterPressureService = new WaterPressureService(_draleliaScenario, _side, _sideWallProperties, _partialFactors);
            // A berm service exists only for a berm on the active side; everywhere else it stays
            // null, and the stress services check the same condition before they use it.
            BermService = _side == SideType.FrontSide && _soil.GroundLevel.Type == NGLType.Berm
                              ? new BermService(_sideWallProperties, GetNumberLayer(_soil.GroundLevel.Z0), GetNumberLayer(_soil.GroundLevel.Z1), _partialFactors.GammaPb)
                              : null;
            // The water pressure at the excavation level is read at the bottom of the element and
            // as stabilizing, and only its characteristic value is kept.
            _waterPressureAtExcavationLevel = WaterPressureService.GetWaterPressure(_sideWallProperties.Soil.GroundLevel.Z0, InitialSoilLayer, _sideWallProperties.Soil.SoilLayers, EnumElementLevel.Bottom, EnumLoadingCaracter.Stabilizing).CharacteristicValue;
            // The stress services are built last because they need the water table levels, the
            // water pressure service and the berm service set up above.
            SoilVerticalStressesService = new SoilVerticalStressesService(_side, _sideWallProperties, _partialFactors, _waterTableTopLevel, _waterTableBottomLevel, _waterPressureAtExcavationLevel, BermService);
            SoilHorizontalStressesService = new SoilHorizontalStressesService(draleliaScenario, _resultCase, _side, _sideWallProperties, BermService, wall.Geometry, _partialFactors);
            SoilVerticalPressureService = new SoilVerticalPressureService(_side, _sideWallProperties, _partialFactors);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the initial soil layer.
        /// </summary>
        public int InitialSoilLayer { get; }

        /// <summary>
        /// Gets the soil layer items.
        /// </summary>
        private List<ISoilLayer> _soilLayerItems { get; }

        #endregion

        /// <summary>
        /// The get initial soil layer.
        /// </summary>
        /// <returns> The <see cref="int"/>. </returns>
        public int GetInitialSoilLayer()
        {
            return GetNumberLayer(_soil.GroundLevel.Z0);
        }

        /// <summary>
        /// The get current soil layer.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int GetCurrentSoilLayer(double level)
        {
            return GetFinalSoilLayer(level);
        }

        /// <summary>
        /// The get water pressure.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="soilLayerIndex">
        /// The soil layer index.
        /// </param>
        /// <param name="listSoilLayers">
        /// The list of soil layers.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <param name="waterLoadingCaracter">
        /// The water loading caracter.
        /// </param>
        /// <returns>
        /// The <see cref="IPonderable"/>.
        /// </returns>
        public IPonderable GetWaterPressure(double level, int soilLayerIndex, List<ISoilLayer> listSoilLayers, EnumElementLevel elementLevel, EnumLoadingCaracter waterLoadingCaracter)
        {
            return WaterPressureService.GetWaterPressure(level, soilLayerIndex, listSoilLayers, elementLevel, waterLoadingCaracter);
        }

        /// <summary>
        /// The get vertical stresses.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="currentSoilLayer">
        /// The current soil layer.
        /// </param>
        /// <param name="waterPressureCharacteristicValue">
        /// The water pressure characteristic value.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <param name="topStressLevel">
        /// The top stress level.
        /// </param>
        /// <param name="effectiveBoussinesqHorizontalStressItems">
        /// The effective boussinesq horizontal stress items.
        /// </param>
        /// <param name="permanentLoadingCaracter">
        /// The permanent loading caracter.
        /// </param>
        /// <returns>
        /// The <see cref="IVerticalStresses"/>.
        /// </returns>
        public IVerticalStresses GetVerticalStresses(double level, int currentSoilLayer, double waterPressureCharacteristicValue, EnumElementLevel elementLevel, IStressesLevel topStressLevel, List<IPonderable> effectiveBoussinesqHorizontalStressItems, EnumLoadingCaracter permanentLoadingCaracter)
        {
            return SoilVerticalStressesService.GetSoilVerticalStress(level, InitialSoilLayer, currentSoilLayer, waterPressureCharacteristicValue, WaterPressureService, elementLevel, topStressLevel, effectiveBoussinesqHorizontalStressItems, permanentLoadingCaracter);
        }

        /// <summary>
        /// The get horizontal effective stress.
        /// </summary>
        /// <param name="enumElement">
        /// The element.
        /// </param>
        /// <param name="currentLevel">
        /// The current level.
        /// </param>
        /// <param name="topLevel">
        /// The top level.
        /// </param>
        /// <param name="verticalStresses">
        /// The vertical stresses.
        /// </param>
        /// <param name="currentSoilLayer">
        /// The current Soil Layer.
        /// </param>
        /// <param name="permanentLoadingCaracter">
        /// The permanent Loading Caracter.
        /// </param>
        /// <returns>
        /// The <see cref="IPonderable"/>.
        /// </returns>
        public IPonderable GetHorizontalEffectiveStress(EnumElementLevel enumElement, double currentLevel, double topLevel, IVerticalStresses verticalStresses, int currentSoilLayer, EnumLoadingCaracter permanentLoadingCaracter)
        {
            return SoilHorizontalStressesService.GetSoilHorizontalEffectiveGeostaticStresses(enumElement, currentLevel, topLevel, verticalStresses, currentSoilLayer, _soilLayerItems, permanentLoadingCaracter);
        }

        /// <summary>
        /// The get vertical pressure.
        /// </summary>
        /// <param name="horizontalStresses">
        /// The horizontal stresses.
        /// </param>
        /// <param name="currentSoilLayer">
        /// The current soil layer.
        /// </param>
        /// <returns>
        /// The <see cref="IPonderable"/>.
        /// </returns>
        public IPonderable GetVerticalPressure(IHorizontalStresses horizontalStresses, int currentSoilLayer)
        {
            return SoilVerticalPressureService.GetSoilVerticalPressure(horizontalStresses, currentSoilLayer, _soilLayerItems);
        }

        /// <summary>
        /// The get final soil layer.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        public int GetFinalSoilLayer(double level)
        {
            return GetNumberLayer(level);
        }

        /// <summary>
        /// The get number layer.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="int"/>.
        /// </returns>
        private int GetNumberLayer(double level)
        {
            // Any level above both the top layer and the ground level returns -1, meaning no soil;
            // callers treat -1 as that case.
            if (level > Math.Min(_soilLayerItems[0].ZTop, _sideWallProperties.Soil.GroundLevel.Z0))
            {
                return -1;
            }

            // Each layer is tested against the next one's top, so the loop stops one before the
            // end. Math.Max keeps the bound at zero when the list is empty.
            for (var i = 0; i < Math.Max(0, _soilLayerItems.Count - 1); i++)
            {
                if (IsLevelInsideThisSoilLayer(level, _soilLayerItems[i], _soilLayerItems[i + 1]))
                {
                    return i;
                }
            }

            // A level below every layer boundary falls into the last layer. With an empty list
            // this returns -1.
            return _soilLayerItems.Count - 1;
        }

        /// <summary>
        /// The is level inside this soil layer.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="currentSoilLayer">
        /// The current soil layer.
        /// </param>
        /// <param name="nextSoilLayer">
        /// The next soil layer.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool IsLevelInsideThisSoilLayer(double level, ISoilLayer currentSoilLayer, ISoilLayer nextSoilLayer)
        {
            const double ZeroFuzzy = 0.0001;

            // A level at the layer top, or above it within the tolerance, counts as inside this
            // layer, so an exact boundary belongs to the upper layer.
            if (currentSoilLayer.ZTop - level < ZeroFuzzy)
            {
                return true;
            }

            // A level on the next layer's top belongs to the next layer, not this one.
            if (nextSoilLayer != null && Math.Abs(nextSoilLayer.ZTop - level) < ZeroFuzzy)
            {
                return false;
            }

            if (nextSoilLayer == null)
            {
                return true;
            }

            // The product is negative or zero only when the level lies between the two tops. For
            // example, tops at -2 and -6 with level -4 give 2 * -2 = -4, which is inside.
            return (currentSoilLayer.ZTop - level) * (nextSoilLayer.ZTop - level) <= 0;
        }

        #region WaterPresureService
        /// <summary>
        /// Gets the water pressure service.
        /// </summary>
        public IWaterPressureService WaterPressureService { get; }
        #endregion

        #region VerticalStressesService
        /// <summary>
        /// Gets the soil vertical stresses service.
        /// </summary>
        public ISoilVerticalStressesService SoilVerticalStressesService { get; }
        #endregion

        #region HorizontalStressesService

        /// <summary>
        /// Gets the horizontal stress service.
        /// </summary>
        public ISoilHorizontalStressesService SoilHorizontalStressesService { get; }

        #endregion

        #region VerticalPressureService

        /// <summary>
        /// Gets the vertical pressure service.
        /// </summary>
        public ISoilVerticalPressureService SoilVerticalPressureService { get; }

        #endregion

        #region WaveService

        /// <summary>
        /// Gets the wave service.
        /// </summary>
        public IWaveDescription WaveService { get; }

        #endregion

        #region BermService

        /// <summary>
        /// Gets the berm service.
        /// </summary>
        public IBermService BermService { get; }

        #endregion
    }
}
