/*
 * Adds up the design values of the surcharge loads acting at or above a given level. Each load is
 * weighted by a factor chosen from its favourable or unfavourable nature and its permanent or
 * variable type, divided by the permanent soil factor for the requested loading character.
 */
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Common;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class CaquotService : ICaquotService
    {
        private readonly List<ICaquotSoilLoads> _caquotSoilLoadItems;
        private readonly IDraleliaFactors _draleliaFactors;
        private readonly SideType _side;

        public CaquotService(List<ICaquotSoilLoads> caquotSoilLoadItems, SideType side, IDraleliaFactors draleliaFactors)
        {
            _caquotSoilLoadItems = caquotSoilLoadItems;
            _side = side;
            _draleliaFactors = draleliaFactors;
        }

        public double GetVerticalStressAtThisLevel(double level, EnumLoadingCaracter permanentLoadingCaracter)
        {
            double result = 0;
            foreach (var load in _caquotSoilLoadItems)
            {
                // Loads lying below the level, beyond the tolerance, are skipped. A load at Z = 5
                // counts for level 5 but not for level 6, since 5 - 6 = -1.
                if (load.Z - level <= -Constants.DoubleAccuracy)
                {
                    continue;
                }

                var value = load.Q;

                double designGamma;
                if (load.Nature == LoadsNature.Favorable)
                {
                    designGamma = load.Type == SoilLoadsType.Permanent ? _draleliaFactors.FavorableSoilLoads.GammaLoadsSoilG : _draleliaFactors.FavorableSoilLoads.GammaLoadsSoilQ;
                }
                else
                {
                    designGamma = load.Type == SoilLoadsType.Permanent ? _draleliaFactors.UnfavorableSoilLoads.GammaLoadsSoilG : _draleliaFactors.UnfavorableSoilLoads.GammaLoadsSoilQ;
                }

                var gammaPa = permanentLoadingCaracter == EnumLoadingCaracter.Destabilizing ? _draleliaFactors.GammaPaDst : _draleliaFactors.GammaPaStb;
                // For example, a variable unfavourable factor of 1.5 with a gammaPa of 1 gives a
                // coefficient of 1.5.
                var gammaCoefficient = designGamma / gammaPa;

                var ponderable = new Ponderable(value, gammaCoefficient, EnumVariation.Increase);
                // Only the Ponderable's DesignValue is added to the running total.
                result += ponderable.DesignValue;
            }
            return result;
        }
    }
}
