/*
 * Computes the effective horizontal soil stress on one side of a wall for one layer and returns it
 * as a Ponderable carrying a partial factor. On the front side it uses passive coefficients,
 * static or seismic, returns zero above the natural ground level, and caps the value by the berm's
 * resistance when the ground is a berm. On the back side it uses active coefficients with a floor
 * set by KMin. Seismic cases build a coefficient service on each call and change the signs of Kh
 * and Kv, depending on the result case, on a copy of the scenario's conditions. The factor depends
 * on the calculation method and on the side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Calculation;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class SoilHorizontalStressesService : ISoilHorizontalStressesService
    {
        private DraleliaCalculationMethod _calculationMethod;
        private readonly DraleliaResultCase _resultCase;
        private SideType _side;
        private ISideWallProperties _sideWallProperties;
        private IDraleliaFactors _partialFactors;
        private IBermService _bermService;
        private double _classicalSf;
        private ISeismicConditions _seismicConditions;
        private INaturalGroundLevel _naturalGroundLevel;
        private IGeometry _geometry;

        /// <summary>
        /// The natural ground level is taken from the side wall's soil, not from the geometry.
        /// </summary>
        public SoilHorizontalStressesService(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase, SideType side, ISideWallProperties sideWallProperties, IBermService bermService, IGeometry geometry, IDraleliaFactors draleliaFactors)
        {
            _calculationMethod = draleliaScenario.CalculationMethod;
            _resultCase = resultCase;
            _side = side;
            _sideWallProperties = sideWallProperties;
            _partialFactors = draleliaFactors;
            _bermService = bermService;
            _classicalSf = draleliaScenario.Factors.ClassicalSf;
            _seismicConditions = draleliaScenario.SeismicConditions;
            _naturalGroundLevel = _sideWallProperties.Soil.GroundLevel;
            _geometry = geometry;
        }

        /// <summary>
        /// A negative layer index, meaning no layer, gives a default Ponderable.
        /// </summary>
        public IPonderable GetSoilHorizontalEffectiveGeostaticStresses(EnumElementLevel elementLevel, double bottomLevel, double topLevel, IVerticalStresses verticalStresses, int soilLayerIndex, List<ISoilLayer> listSoilLayers, EnumLoadingCaracter permanentLoadingCaracter)
        {
            if (soilLayerIndex < 0)
            {
                return new Ponderable();
            }

            double kmin;
            double kgd;
            double kcd;

            var layer = listSoilLayers[soilLayerIndex];

            IPonderable soilMinStressPonderation;
            switch (_side)
            {
                case SideType.FrontSide:
                    kgd = layer.StaticPassiveDesign.KGamma;
                    kcd = layer.StaticPassiveDesign.KC;

                    // These three result cases keep the static design coefficients; every other
                    // case goes to the seismic branch.
                    if (_resultCase == DraleliaResultCase.NoWave || _resultCase == DraleliaResultCase.Favorable || _resultCase == DraleliaResultCase.Unfavorable)
                    {
                        kgd = layer.StaticPassiveDesign.KGamma;
                        kcd = layer.StaticPassiveDesign.KC;
                    }
                    else
                    {
                        // A new seismic service is built on each call, using the geometry, the
                        // ground level and the partial factors.
                        var seismicService = new SeismicCoefficientsService(_geometry, _naturalGroundLevel, _partialFactors);
                        // A result case outside the four handled below leaves this default
                        // instance, and its Kpgd and Kpcd are used.
                        ISeismicCoefficients calculatedSeismicCoefficientsValues = new SeismicCoefficients();

                        // Sign pattern on the copy: Seismic negates Kv, SeismicAndBackWater keeps
                        // both signs, SeismicAndFrontWater negates Kh and Kv, and
                        // SeismicAndMaxWater negates Kh.
                        if (_resultCase == DraleliaResultCase.Seismic)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kv = -_seismicConditions.Kv;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndBackWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndFrontWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kh = -_seismicConditions.Kh;
                            seismicConditionsRightSide.Kv = -_seismicConditions.Kv;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndMaxWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kh = -_seismicConditions.Kh;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }

                        kgd = calculatedSeismicCoefficientsValues.Kpgd;
                        kcd = calculatedSeismicCoefficientsValues.Kpcd;
                    }

                    // The stress applies only at or below the natural ground level Z0. A Top
                    // element at exactly Z0 counts, while a Bottom element at Z0 gets 0. The
                    // coefficients are rounded to 3 decimals. Example: kgd 3.0, effective stress
                    // 50, kcd 2.5 and CD 10 give 150 + 25 = 175.
                    var levelOfconcern = elementLevel == EnumElementLevel.Top ? topLevel : bottomLevel;
                    kmin = (elementLevel == EnumElementLevel.Top && levelOfconcern <= _naturalGroundLevel.Z0) ||
                           (elementLevel == EnumElementLevel.Bottom && levelOfconcern < _naturalGroundLevel.Z0)
                        ? Math.Round(kgd, 3) * verticalStresses.EffectiveStress + Math.Round(kcd, 3) * layer.CD
                        : 0;

                    // For a berm, when bottomLevel passes IsInsideIntervalButNotAtTop for the
                    // berm's Z0 and Z1, the passive value is capped by the resistance that can be
                    // mobilised between the two element levels.
                    if (_side == SideType.FrontSide && _sideWallProperties.Soil.GroundLevel.Type == NGLType.Berm && CalculationTools.IsInsideIntervalButNotAtTop(bottomLevel, _sideWallProperties.Soil.GroundLevel.Z0, _sideWallProperties.Soil.GroundLevel.Z1))
                    {
                        kmin = Math.Min(kmin, _bermService.GetMaximumPassiveEarthPressureBetweenTwoLevels(bottomLevel, topLevel));
                    }
                    break;
                case SideType.BackSide:
                    kgd = layer.StaticActiveDesign.KGamma;
                    kcd = layer.StaticActiveDesign.KC;

                    if (_resultCase == DraleliaResultCase.NoWave || _resultCase == DraleliaResultCase.Favorable || _resultCase == DraleliaResultCase.Unfavorable)
                    {
                        kgd = layer.StaticActiveDesign.KGamma;
                        kcd = layer.StaticActiveDesign.KC;
                    }
                    else
                    {
                        // This mirrors the front-side seismic branch, but reads the active
                        // coefficients.
                        var seismicService = new SeismicCoefficientsService(_geometry, _naturalGroundLevel, _partialFactors);
                        ISeismicCoefficients calculatedSeismicCoefficientsValues = new SeismicCoefficients();

                        if (_resultCase == DraleliaResultCase.Seismic)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kv = -_seismicConditions.Kv;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndBackWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndFrontWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kh = -_seismicConditions.Kh;
                            seismicConditionsRightSide.Kv = -_seismicConditions.Kv;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }
                        else if (_resultCase == DraleliaResultCase.SeismicAndMaxWater)
                        {
                            var seismicConditionsRightSide = _seismicConditions.CopyFrom();
                            seismicConditionsRightSide.Kh = -_seismicConditions.Kh;
                            calculatedSeismicCoefficientsValues = seismicService.GetSeismicCoefficients(seismicConditionsRightSide, layer, _side);
                        }

                        kgd = calculatedSeismicCoefficientsValues.Kagd;
                        kcd = calculatedSeismicCoefficientsValues.Kacd;
                    }

                    // The active value is the larger of KMin × σ' and kgd × σ' - kcd × c, and
                    // never below 0. KMin comes from StaticActive, not from the design set.
                    // Example: KMin 0.2, σ' 50, kgd 0.33, kcd 1.15 and c 10 give max(10, 16.5 -
                    // 11.5 = 5) = 10.
                    kmin = Math.Max(0, Math.Max(Math.Round(layer.StaticActive.KMin, 3) * verticalStresses.EffectiveStress, Math.Round(kgd, 3) * verticalStresses.EffectiveStress - Math.Round(kcd, 3) * layer.CD));
                    break;
                default:
                    // Any other side gives no stress.
                    kmin = 0;
                    break;
            }

            // Any calculation method not listed keeps a factor of 1.
            double gammaDst = 1;
            if (_side == SideType.BackSide)
            {
                switch (_calculationMethod)
                {
                    case DraleliaCalculationMethod.ClassicalMethod:
                        gammaDst = 1;
                        break;
                    case DraleliaCalculationMethod.Eurocode7:
                        // Under Eurocode 7 the back-side factor depends on whether the permanent
                        // loading destabilises or stabilises.
                        gammaDst = permanentLoadingCaracter == EnumLoadingCaracter.Destabilizing ? _partialFactors.GammaPaDst : _partialFactors.GammaPaStb;
                        break;
                }
                // The back-side value is wrapped with EnumVariation.Increase.
                soilMinStressPonderation = new Ponderable(kmin, gammaDst, EnumVariation.Increase);
            }
            else
            {
                // On the front side, the classical method uses the scenario's ClassicalSf and
                // Eurocode 7 uses GammaPb, and the value is wrapped with EnumVariation.Reduce.
                double gammapb = 1;
                switch (_calculationMethod)
                {
                    case DraleliaCalculationMethod.ClassicalMethod:
                        gammapb = _classicalSf;
                        break;
                    case DraleliaCalculationMethod.Eurocode7:
                        gammapb = _partialFactors.GammaPb;
                        break;
                }
                soilMinStressPonderation = new Ponderable(kmin, gammapb, EnumVariation.Reduce);
            }

            return soilMinStressPonderation;
        }
    }
}
