/*
 * Adds factored point forces to one result level. Each linear load whose Z matches the level's Z
 * within Constants.DoubleAccuracy adds its Fx and Fy, multiplied by a partial factor chosen the
 * same way as for distributed loads.
 */
using System;
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common;
using Common.Enums;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading.Class
{
    public class LinearLoadsService : ILinearLoadsService
    {
        private readonly IDraleliaFactors _factors;
        private readonly List<ILinearLoads> _linearLoadsItems;
        
        public LinearLoadsService(IDraleliaFactors factors, List<ILinearLoads> linearLoadsItems)
        {
            _factors = factors;
            _linearLoadsItems = linearLoadsItems;
        }
        
        public void AddLinearLoadsAtThisLevel(IDraleliaLevelResult levelResult)
        {
            foreach (var item in _linearLoadsItems)
            {
                // Loads are matched to an exact level rather than to a range, so a load that lies
                // between result levels adds nothing through this method.
                if (Math.Abs(item.Z - levelResult.Z) < Constants.DoubleAccuracy)
                {
                    var partialFactor = 0.0;

                    // Permanent loads take the soil G gamma and every other type takes the soil Q
                    // gamma, each from the favorable or unfavorable set by nature; with a factor
                    // of 1.5 and an Fx of 10, the horizontal force rises by 15.
                    if (item.Type == SoilLoadsType.Permanent)
                    {
                        if (item.Nature == LoadsNature.Favorable)
                        {
                            partialFactor = _factors.FavorableWallLoads.GammaLoadsSoilG;
                        }
                        else
                        {
                            partialFactor = _factors.UnfavorableWallLoads.GammaLoadsSoilG;
                        }
                    }
                    else
                    {
                        if (item.Nature == LoadsNature.Favorable)
                        {
                            partialFactor = _factors.FavorableWallLoads.GammaLoadsSoilQ;
                        }
                        else
                        {
                            partialFactor = _factors.UnfavorableWallLoads.GammaLoadsSoilQ;
                        }
                    }

                    // The forces are added to the level, so every load at the same level is applied.
                    levelResult.ExternalHorizontalLinearForce += partialFactor * item.Fx;
                    // An empty list leaves the level unchanged, and calling this again adds the
                    // same loads a second time.
                    levelResult.ExternalVerticalLinearForce += partialFactor * item.Fy;
                    continue;
                }
            }            
        }
    }
}
