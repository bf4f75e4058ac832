/*
 * Applies factored external stresses to the top and bottom result levels of a wall element. A
 * distributed load is used only when its depth range holds both ends of the element. Such a load
 * gets a partial factor from its type and nature. Its horizontal and vertical values are then
 * interpolated at each end's Z, multiplied by that factor and added into the level's stress
 * fields. The dead weight load has its own public method, which scales it by the wall weight
 * factor and makes no range test. Both public methods add to the values already stored, so each
 * must run once per element or its loads are counted twice.
 */
using System;
using System.Collections.Generic;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Common.Calculation;
using Common.Enums;
using Kernel.Dralelia.WallCase.ElementCalculation;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading.Class
{
    public class DistributedLoadsService : IDistributedLoadsService
    {
        #region fields and constructor

        /// <summary>
        /// The partial factors.
        /// </summary>
        private IDraleliaFactors _draleliaFactors;

        /// <summary>
        /// The distributed loads.
        /// </summary>
        private List<IDistributedLoads> _distributedLoads;

        /// <summary>
        /// The dead weight.
        /// </summary>
        private IDistributedLoads _deadWeight;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="draleliaFactors">The dralelia factors.</param>
        /// <param name="distributedLoadsItems">The vertical loads.</param>
        /// <param name="deadWeight">The dead weight.</param>
        public DistributedLoadsService(IDraleliaFactors draleliaFactors, List<IDistributedLoads> distributedLoadsItems, IDistributedLoads deadWeight)
        {
            // The load list and the dead weight are stored by reference, so later changes to those
            // objects are seen on the next call.
            _draleliaFactors = draleliaFactors;
            _distributedLoads = distributedLoadsItems;
            _deadWeight = deadWeight;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Walks every distributed load in list order and works out the partial factor per load,
        /// because each load may have its own type and nature; an empty list leaves the element
        /// unchanged.
        /// </summary>
        public void AddDistributedLoadsOnThisWallElement(IWallElement wallElement)
        {
            double partialFactor;

            for (int i = 0; i < _distributedLoads.Count; i++)
            {
                IDistributedLoads item = _distributedLoads[i];

                // Both the top and the bottom level must lie inside the load's Z to Z2 range, so
                // an element that only partly overlaps a load receives none of it.
                if (CalculationTools.IsInsideInterval(wallElement.TopResultsLevel.Z, item.Z, item.Z2) && CalculationTools.IsInsideInterval(wallElement.BottomResultsLevel.Z, item.Z, item.Z2))
                {
                    // The same factor is used for the horizontal and the vertical part of one
                    // load.
                    partialFactor = GetPartialFactor(item);

                    // Add horizontal loads
                    AddDistributedHorizontalLoad(wallElement, item, partialFactor);

                    // Add vertical loads
                    AddDistributedVerticalLoad(wallElement, item, partialFactor);
                }
            }
        }

        /// <summary>
        /// Gets the partial factor for distributed loads.
        /// </summary>
        /// <param name="item">The distributed load item.</param>
        /// <returns>El factor para cargas distribuidas.</returns>
        private double GetPartialFactor(IDistributedLoads item)
        {
            double partialFactor;

            // Chooses among four factors: permanent loads use the soil G gammas and every other
            // type uses the soil Q gammas; within each, a Favorable nature picks the favorable set
            // and any other nature picks the unfavorable set, so a permanent unfavorable load gets
            // UnfavorableWallLoads.GammaLoadsSoilG.
            if (item.Type == SoilLoadsType.Permanent)
            {
                if (item.Nature == LoadsNature.Favorable)
                {
                    partialFactor = _draleliaFactors.FavorableWallLoads.GammaLoadsSoilG;
                }
                else
                {
                    partialFactor = _draleliaFactors.UnfavorableWallLoads.GammaLoadsSoilG;
                }
            }
            else
            {
                if (item.Nature == LoadsNature.Favorable)
                {
                    partialFactor = _draleliaFactors.FavorableWallLoads.GammaLoadsSoilQ;
                }
                else
                {
                    partialFactor = _draleliaFactors.UnfavorableWallLoads.GammaLoadsSoilQ;
                }
            }

            return partialFactor;
        }

        /// <summary>
        /// Adds the distributed horizontal load on this level.
        /// </summary>
        /// <param name="wallElement">The wall element.</param>
        /// <param name="item">The item.</param>
        /// <param name="partialFactor">The partial factor.</param>
        private void AddDistributedHorizontalLoad(IWallElement wallElement, IDistributedLoads item, double partialFactor)
        {
            // Lowers the stored horizontal stress by the factor times the load's horizontal value,
            // interpolated at this level's Z between (Z, Q1Horizontal) and (Z2, Q2Horizontal);
            // with a factor of 1.5 and an interpolated 10, the level loses 15.
            wallElement.TopResultsLevel.ExternalHorizontalDistributedStress -= partialFactor *
                                                                                      CalculationTools.GetInterpolatedValue(wallElement.TopResultsLevel.Z,
                                                                                                                            item.Z,
                                                                                                                            item.Q1Horizontal,
                                                                                                                            item.Z2,
                                                                                                                            item.Q2Horizontal);

            // The bottom level gets its own interpolated value, so a load that varies with depth
            // gives different stresses at the two ends of the element.
            wallElement.BottomResultsLevel.ExternalHorizontalDistributedStress -= partialFactor *
                                                                                         CalculationTools.GetInterpolatedValue(
                                                                                             wallElement.BottomResultsLevel.Z, item.Z,
                                                                                             item.Q1Horizontal, item.Z2,
                                                                                             item.Q2Horizontal);
        }

        /// <summary>
        /// Adds the distributed vertical load on this level.
        /// </summary>
        /// <param name="wallElement">The wall element.</param>
        /// <param name="item">The item.</param>
        /// <param name="partialFactor">The partial factor.</param>
        private void AddDistributedVerticalLoad(IWallElement wallElement, IDistributedLoads item, double partialFactor)
        {
            // Vertical stress is raised by the factored, interpolated vertical value, which is the
            // opposite sign to the horizontal case above.
            wallElement.TopResultsLevel.ExternalVerticalDistributedStress += partialFactor *
                                                                                    CalculationTools.GetInterpolatedValue(wallElement.TopResultsLevel.Z, item.Z,
                                                                                                   item.Q1Vertical, item.Z2,
                                                                                                   item.Q2Vertical);
            wallElement.BottomResultsLevel.ExternalVerticalDistributedStress += partialFactor *
                                                                                       CalculationTools.GetInterpolatedValue(wallElement.BottomResultsLevel.Z, item.Z,
                                                                                                      item.Q1Vertical, item.Z2,
                                                                                                      item.Q2Vertical);
        }


        /// <summary>
        /// Writes to a field separate from the external stresses and scales by GammaWallWeight, not
        /// by a type-based factor; it makes no range check, so it relies on the dead weight span,
        /// which ExternalLoadsService sets to 10000 below the sheet pile top.
        /// </summary>
        public void AddDeadWeightDistributedVerticalLoad(IWallElement wallElement)
        {

            wallElement.TopResultsLevel.DeadWeightDistributedVerticalStress += _draleliaFactors.GammaWallWeight *
                                                                      CalculationTools.GetInterpolatedValue(wallElement.TopResultsLevel.Z, _deadWeight.Z,
                                                                                     _deadWeight.Q1Vertical, _deadWeight.Z2,
                                                                                     _deadWeight.Q2Vertical);

            wallElement.BottomResultsLevel.DeadWeightDistributedVerticalStress += _draleliaFactors.GammaWallWeight *
                                                                    CalculationTools.GetInterpolatedValue(wallElement.BottomResultsLevel.Z, _deadWeight.Z,
                                                                                   _deadWeight.Q1Vertical, _deadWeight.Z2,
                                                                                   _deadWeight.Q2Vertical);
        }
        #endregion
    }
}
