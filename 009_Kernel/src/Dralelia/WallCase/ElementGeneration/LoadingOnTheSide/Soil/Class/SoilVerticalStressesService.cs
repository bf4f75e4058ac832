namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    using System;
    using System.Collections.Generic;
    using Business.Dralelia.Interface;
    using Common.Calculation;
    using Common.Enums;
    using Common.Extensions;
    using Business.Shared;
    using Kernel.Dralelia.Shared;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
    using Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class;
    using Business.Shared.Interface;

    /// <summary>
    /// The soil stresses service class.
    /// </summary>
    public class SoilVerticalStressesService : ISoilVerticalStressesService
    {
        /// <summary>
        /// The side wall properties.
        /// </summary>
        private readonly ISideWallProperties _sideWallProperties;

        /// <summary>
        /// The side.
        /// </summary>
        private readonly SideType _side;

        /// <summary>
        /// The soil.
        /// </summary>
        private readonly ISoil _soil;

        /// <summary>
        /// The water table top level.
        /// </summary>
        private readonly double _waterTableTopLevel;

        /// <summary>
        /// The water table bottom level.
        /// </summary>
        private readonly double _waterTableBottomLevel;

        /// <summary>
        /// Gets the soil layer items.
        /// </summary>
        private List<ISoilLayer> _soilLayerItems { get; }

        /// <summary>
        /// Gets or sets the Caquot load items.
        /// </summary>
        private List<ICaquotSoilLoads> _caquotLoadsItems { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SoilVerticalStressesService"/> class.
        /// </summary>
        /// <param name="side">
        /// The side.
        /// </param>
        /// <param name="sideWallProperties">
        /// The side wall properties.
        /// </param>
        /// <param name="partialFactors">
        /// The partial Factors.
        /// </param>
        /// <param name="waterTopLevel">
        /// The water table top level.
        /// </param>
        /// <param name="waterBottomLevel">
        /// The water table bottom level.
        /// </param>
        /// <param name="waterPressureAtExcavationLevel">
        /// The water pressure at the excavation level.
        /// </param>
        /// <param name="bermService">
        /// The berm service.
        /// </param>
        public SoilVerticalStressesService(SideType side, ISideWallProperties sideWallProperties, IDraleliaFactors partialFactors, double waterTopLevel, double waterBottomLevel, double waterPressureAtExcavationLevel, IBermService bermService)
        {
            _side = side;
            _sideWallProperties = sideWallProperties;
            // This class works on its own copy of the soil, so later changes made elsewhere do not
            // reach it.
            _soil = _sideWallProperties.Soil.CopyFrom();
            _soilLayerItems = _soil.SoilLayers;
            _waterTableTopLevel = waterTopLevel;
            _waterTableBottomLevel = waterBottomLevel;

            _caquotLoadsItems = new List<ICaquotSoilLoads>();
            _caquotLoadsItems.Add(sideWallProperties.CaquotLoads);

            CaquotService = new CaquotService(_caquotLoadsItems, side, partialFactors);

            // The embankment service is made only for an embankment on the retained side, and
            // GetTotalVerticalStress checks the same condition before using it.
            if (_side == SideType.BackSide && _soil.GroundLevel.Type == NGLType.Embankment)
            {
                EmbankmentService = new EmbankmentService(_soil);
            }
            else if (_side == SideType.FrontSide && _soil.GroundLevel.Type == NGLType.Berm)
            {
                BermService = bermService;
            }
        }

        /// <summary>
        /// The get soil vertical stress.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="initialSoiLayer">
        /// The initial soi layer.
        /// </param>
        /// <param name="finalSoilLayer">
        /// The final soil layer.
        /// </param>
        /// <param name="waterPressure">
        /// The water pressure.
        /// </param>
        /// <param name="waterPressureService">
        /// The water pressure service.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <param name="topStressLevel">
        /// The top stress level.
        /// </param>
        /// <param name="effectiveBoussinesqHorizontalStressItems">
        /// The effective boussinesq horizontal stress Items.
        /// </param>
        /// <param name="permanentLoadingCaracter">
        /// The permanent Loading Caracter.
        /// </param>
        /// <returns>
        /// The <see cref="IVerticalStresses"/>.
        /// </returns>
        public IVerticalStresses GetSoilVerticalStress(double level, int initialSoiLayer, int finalSoilLayer, double waterPressure, IWaterPressureService waterPressureService, EnumElementLevel elementLevel, IStressesLevel topStressLevel, List<IPonderable> effectiveBoussinesqHorizontalStressItems, EnumLoadingCaracter permanentLoadingCaracter)
        {
            const double SoilStabilityFactor = 0.5;
            var totalVerticalStresses = GetTotalVerticalStress(level, initialSoiLayer, finalSoilLayer, waterPressureService);
            // At a top element the Caquot load is taken at the level itself; otherwise it is taken
            // at the level of the top stress.
            var caquotLoadsVerticalStress = elementLevel == EnumElementLevel.Top
                                              ? CaquotService.GetVerticalStressAtThisLevel(level, permanentLoadingCaracter)
                                              : CaquotService.GetVerticalStressAtThisLevel(topStressLevel.Level, permanentLoadingCaracter);

            var boussinesqLoadTotalVerticalDesignValue = 0.0;
            foreach (var e in effectiveBoussinesqHorizontalStressItems)
            {
                // Each Boussinesq horizontal design value is divided by 0.5, so a horizontal value
                // of 3 adds 6 to the vertical stress.
                boussinesqLoadTotalVerticalDesignValue += (e.DesignValue / SoilStabilityFactor);
            }

            var incrementFromBerm = 0.0;

            if (_side == SideType.FrontSide && _soil.GroundLevel.Type == NGLType.Berm && level < _soil.GroundLevel.Z0)
            {
                // The berm adds a Boussinesq load only at bottom element levels between Z0 and Z1,
                // excluding the top. This is called before the cumulated stress is read so that
                // the new load is counted.
                if (elementLevel == EnumElementLevel.Bottom && CalculationTools.IsInsideIntervalButNotAtTop(level, _soil.GroundLevel.Z0, _soil.GroundLevel.Z1))
                {
                    BermService.AddAdditionalBoussinesqLoadAtThisLevel(level);
                }

                incrementFromBerm = GetIncrementVerticalStressBecauseOfBerm(level);
            }

            var sigmaVEffective = GetEffectiveVerticalStress(level, elementLevel, totalVerticalStresses, caquotLoadsVerticalStress, waterPressure, incrementFromBerm, boussinesqLoadTotalVerticalDesignValue);
            return new VerticalStresses(totalVerticalStresses, caquotLoadsVerticalStress, sigmaVEffective);
        }

        /// <summary>
        /// The get total vertical stress.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="initialSoilLayer">
        /// The initial soil layer.
        /// </param>
        /// <param name="finalSoilLayer">
        /// The final soil layer.
        /// </param>
        /// <param name="waterPressureService">
        /// The water pressure service.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetTotalVerticalStress(double level, int initialSoilLayer, int finalSoilLayer, IWaterPressureService waterPressureService)
        {
            var totalVerticalStresses = 0.0;
            // Above the soil (index -1) there is no soil weight, but an embankment can still add
            // stress.
            if (initialSoilLayer != -1)
            {                
                var tempTotalVerticalStresses = 0.0;
                for (var i = initialSoilLayer; i <= finalSoilLayer; i++)
                {
                    var currentSoilLayer = _soil.SoilLayers[i];
                    var nextSoilLayer = i + 1 <= _soil.SoilLayers.Count - 1 ? _soil.SoilLayers[i + 1] : null;
                    tempTotalVerticalStresses += GetIncrementOfSigmaV(currentSoilLayer, nextSoilLayer, level, waterPressureService);
                }

                totalVerticalStresses = tempTotalVerticalStresses;
            }

            if (_side == SideType.BackSide && _soil.GroundLevel.Type == NGLType.Embankment)
            {
                totalVerticalStresses += EmbankmentService.GetAdditionalVerticalStressAtThisLevel(level);
            }

            return totalVerticalStresses;
        }

        /// <summary>
        /// The get increment of the total vertical. stress
        /// </summary>
        /// <param name="currentSoilLayer">
        /// The current Soil Layer.
        /// </param>
        /// <param name="nextSoilLayer">
        /// The next Soil Layer.
        /// </param>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="waterPressureService">
        /// The water Pressure Service.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetIncrementOfSigmaV(ISoilLayer currentSoilLayer, ISoilLayer nextSoilLayer, double level, IWaterPressureService waterPressureService)
        {
            // Each layer counts only the part between the lower of its top and the ground level,
            // and the higher of the target level and the next layer's top.
            var upperRefLevel = Math.Min(currentSoilLayer.ZTop, _sideWallProperties.Soil.GroundLevel.Z0);
            var lowerRefLevel = nextSoilLayer != null ? Math.Max(level, nextSoilLayer.ZTop) : level;
            double res;
            if (upperRefLevel <= lowerRefLevel)
            {
                res = 0.0;
            }
            else if (IsThisLevelUpWaterTableTopLevel(lowerRefLevel) || IsThisLevelBelowWaterTableBottomLevel(upperRefLevel))
            {
                res = (upperRefLevel - lowerRefLevel) * currentSoilLayer.Gamma;
            }
            else
            {
                double gammaAboveWater;
                double gammaBelowWater;

                // If the water top cuts the slice, Gamma applies above it and GammaPrime below.
                // For example, a slice from 0 to -4 with water at -1, Gamma 18 and GammaPrime 10
                // gives 1*18 + 3*10 = 48.
                if (CalculationTools.IsInsideInterval(_waterTableTopLevel, upperRefLevel, lowerRefLevel))
                {
                    gammaAboveWater = currentSoilLayer.Gamma;
                    gammaBelowWater = currentSoilLayer.GammaPrime;
                    res = GetDeltaSigmaV(upperRefLevel, lowerRefLevel, _waterTableTopLevel, gammaAboveWater, gammaBelowWater);
                }
                else if (CalculationTools.IsInsideInterval(_waterTableBottomLevel, upperRefLevel, lowerRefLevel))
                {
                    gammaAboveWater = currentSoilLayer.GammaPrime;
                    gammaBelowWater = currentSoilLayer.Gamma;
                    res = GetDeltaSigmaV(upperRefLevel, lowerRefLevel, _waterTableBottomLevel, gammaAboveWater, gammaBelowWater);
                }
                else
                {
                    // A slice wholly between the two water levels uses the submerged weight
                    // GammaPrime.
                    res = (upperRefLevel - lowerRefLevel) * currentSoilLayer.GammaPrime;
                }
            }

            return res;
        }

        /// <summary>
        /// The get delta total vertical stress.
        /// </summary>
        /// <param name="supRefLevel">
        /// The sup ref level.
        /// </param>
        /// <param name="infRefLevel">
        /// The inf ref level.
        /// </param>
        /// <param name="intermediateLevel">
        /// The intermediate level.
        /// </param>
        /// <param name="soilGammaAboveWater">
        /// The soil gamma above water.
        /// </param>
        /// <param name="soilGammaBelowWater">
        /// The soil gamma below water.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetDeltaSigmaV(double supRefLevel, double infRefLevel, double intermediateLevel, double soilGammaAboveWater, double soilGammaBelowWater)
        {
            return ((supRefLevel - intermediateLevel) * soilGammaAboveWater) + ((intermediateLevel - infRefLevel) * soilGammaBelowWater);
        }

        private bool IsThisLevelBelowWaterTableBottomLevel(double supRefLevel)
        {
            return supRefLevel <= _waterTableBottomLevel;
        }

        private bool IsThisLevelUpWaterTableTopLevel(double level)
        {
            return level >= _waterTableTopLevel;
        }

        private bool IsThisSoilLayerFullyUnderWaterTable(double topRefLevel)
        {
            var proxyRefLevel = Math.Min(topRefLevel, _soil.GroundLevel.Z0);
            return _waterTableTopLevel - proxyRefLevel > 0;
        }

        #region Cauquot

        /// <summary>
        /// Gets the caquot service.
        /// </summary>
        private ICaquotService CaquotService { get; }

        #endregion

        #region Embankment

        /// <summary>
        /// Gets the embankment service.
        /// </summary>
        private IEmbankmentService EmbankmentService { get; }

        #endregion

        #region Final compilation of vertical stresses effectives

        /// <summary>
        /// The get effective vertical stress.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <param name="elementLevel">
        /// The element level.
        /// </param>
        /// <param name="totalVerticalStresses">
        /// The total vertical stress.
        /// </param>
        /// <param name="caquotLoadTotalDesignValue">
        /// The caquots load total design value.
        /// </param>
        /// <param name="waterPressure">
        /// The water pressure.
        /// </param>
        /// <param name="incrementFromBerm">
        /// The increment from berm
        /// </param>
        /// <param name="boussinesqLoadTotalVerticalDesignValue">
        /// The boussinesq total load.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetEffectiveVerticalStress(double level, EnumElementLevel elementLevel, double totalVerticalStresses, double caquotLoadTotalDesignValue, double waterPressure, double incrementFromBerm, double boussinesqLoadTotalVerticalDesignValue)
        {
            var unitaryWeightWater = 10.0;
            // Water standing above the level being checked adds 10 per unit of height, but only
            // when the water pressure is positive.
            var upperSurchargeIncrement = waterPressure <= 0 ? 0 : Math.Max(0, _waterTableTopLevel - level) * unitaryWeightWater;

            // the sigma v is condidered 0 when the level is above the soil
            double sigmaVEffective;
            if (level <= _soil.GroundLevel.Z0)
            {
                // At a bottom element where the soil and Caquot stress add up to zero, the
                // effective stress is set to zero instead of taking the other terms.
                if (elementLevel == EnumElementLevel.Top || (elementLevel == EnumElementLevel.Bottom && totalVerticalStresses + caquotLoadTotalDesignValue != 0))
                {
                    // The water pressure is subtracted last. The added water weight above is
                    // balanced against it, so the effective stress is left with the soil, load and
                    // berm terms.
                    sigmaVEffective = totalVerticalStresses + caquotLoadTotalDesignValue + incrementFromBerm + boussinesqLoadTotalVerticalDesignValue + upperSurchargeIncrement - waterPressure;
                }
                else
                {
                    sigmaVEffective = 0.0;
                }
            }
            else
            {
                sigmaVEffective = 0.0;
            }

            return sigmaVEffective;
        }

        #endregion

        /// <summary>
        /// Gets or sets the berm service.
        /// </summary>
        private IBermService BermService { get; set; }

        /// <summary>
        /// The get increment vertical stress because of berm.
        /// </summary>
        /// <param name="level">
        /// The level.
        /// </param>
        /// <returns>
        /// The <see cref="double"/>.
        /// </returns>
        private double GetIncrementVerticalStressBecauseOfBerm(double level)
        {
            var verticalStress = 0.0;
            verticalStress += BermService.GetCumulatedVerticalStress(level);
            return verticalStress;
        }
    }
}
