/*
 * Builds the external load services for one wall and one result case. The constructor creates the
 * linear loads and wave services first. This order matters because the combined distributed list
 * reads the wave service's incoming or outgoing loads, and the dead weight reads the seismic
 * conditions field. Only after both exist is the distributed loads service built from the combined
 * list and the dead weight. The combined list holds the wall's own distributed loads followed by
 * the case's wave loads, rounded and, in the unfavorable case, negated. The dead weight is a
 * constant load over 1.0 m of width, which seismic cases tilt and scale by Kh and Kv.
 */
using System;
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;

namespace Kernel.Dralelia.WallCase.ElementGeneration.ExternalLoading.Class
{
    public class ExternalLoadsService : IExternalLoadsService
    {
        #region fields

        /// <summary>
        /// The seismic conditions.
        /// </summary>
        private ISeismicConditions _seismicConditions;

        #endregion

        #region properties

        /// <summary>
        /// The distributed loads service.
        /// </summary>
        public IDistributedLoadsService DistributedLoadsService { get; private set; }

        /// <summary>
        /// The linear loads service.
        /// </summary>
        public ILinearLoadsService LinearLoadsService { get; private set; }

        /// <summary>
        /// The wave service.
        /// </summary>
        public IWaveService WaveService { get; private set; }

        /// <summary>
        /// The dead weight.
        /// </summary>
        private IDistributedLoads DeadWeight { get; set; }

        /// <summary>
        /// The distributed and wave loads item.
        /// </summary>
        private List<IDistributedLoads> DistributedAndWaveLoadsItems { get; set; }

        /// <summary>
        /// The distributed and wave loads and wall weight item.
        /// </summary>
        /// <param name="wall"></param>
        /// <param name="resultCase"></param>
        /// <returns></returns>
        private List<IDistributedLoads> GetDistributedAndWaveLoadsAndWallWeightItems(IWall wall, DraleliaResultCase resultCase)
        {
            // A new list is built, so adding wave items leaves wall.DistributedLoads itself
            // unchanged.
            var distributedAndWaveLoadsItems = new List<IDistributedLoads>();

            // Wall loads go in first, so the wave loads take the last positions of the list.
            distributedAndWaveLoadsItems.AddRange(wall.DistributedLoads);

            // Only Favorable and Unfavorable add wave loads; any other case returns the wall loads
            // alone.
            switch (resultCase)
            {
                     case DraleliaResultCase.Favorable:
                        distributedAndWaveLoadsItems.AddRange(WaveService.IncomingWaveLoads);
                        // Only the last two entries are edited, which assumes the wave list adds
                        // at least two items. The list holds references, so rounding to two
                        // decimals also changes the objects held in WaveService's lists.
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z2, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q1 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q1, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q2, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z2, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q1 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q1, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q2, 2);
                        break;

                     case DraleliaResultCase.Unfavorable:
                        // The unfavorable case uses the outgoing wave loads.
                        distributedAndWaveLoadsItems.AddRange(WaveService.OutgoingWaveLoads);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Z2, 2);
                        // Q1 and Q2 are rounded and negated, so 4.567 becomes -4.57, while Z and
                        // Z2 are only rounded; the negation also acts on the shared wave objects.
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q1 = -Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q1, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q2 = -Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 2].Q2, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z2 = Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Z2, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q1 = -Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q1, 2);
                        distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q2 = -Math.Round(distributedAndWaveLoadsItems[distributedAndWaveLoadsItems.Count - 1].Q2, 2);
                        break;
            }

            return distributedAndWaveLoadsItems;
        }

        /// <summary>
        /// Gets the dead weight in distributed loads format.
        /// </summary>
        /// <param name="wall">The wall.</param>
        /// <param name="resultCase">The result case (if the element calculation is only for dead weight, then wall weight will never be taken intu account).</param>
        /// <returns>The dead weight.</returns>
        public IDistributedLoads GetDeadWeight(IWall wall, DraleliaResultCase resultCase, double localizedWeight)
        {
            // The dead weight runs from the sheet pile top down 10000 units and is always typed
            // Permanent.
            var deadWeight = new DistributedLoads { Z = wall.Geometry.ZTopSheetPile, Z2 = wall.Geometry.ZTopSheetPile - 10000, Type = SoilLoadsType.Permanent };

            // Non-seismic cases, and every case where inertial wall equilibrium is off, keep the
            // weight vertical (Alpha 90) and unscaled. Because Q1 equals Q2, the load is constant
            // with depth.
            if (resultCase == DraleliaResultCase.NoWave || resultCase == DraleliaResultCase.Favorable || resultCase == DraleliaResultCase.Unfavorable || !_seismicConditions.InertialForceWallEquilibrium)
            {
                double weight = localizedWeight;

                deadWeight.Alpha = 90;
                deadWeight.Q1 = weight;
                deadWeight.Q2 = weight;
            }
            else
            {
                // Kh and Kv first get the signs that belong to this result case.
                var currentSeismicConditions = GetCurrentSeismicConditions(_seismicConditions, resultCase);
                double weight = localizedWeight * CorrectionFactor(currentSeismicConditions);

                // The weight is scaled by the resultant of the horizontal part Kh and the vertical
                // part 1 + Kv, and Alpha is that resultant's angle from the horizontal in degrees;
                // for Kh 0.1 and Kv 0, Alpha is 90 - 5.71 = 84.29 and the factor is about 1.005.
                deadWeight.Alpha = (Math.PI / 2 - Math.Atan(currentSeismicConditions.Kh / (1 + currentSeismicConditions.Kv))) * 180 / Math.PI;
                deadWeight.Q1 = weight;
                deadWeight.Q2 = weight;
            }

            return deadWeight;
        }

        /// <summary>
        /// Gets the current seismic conditions.
        /// </summary>
        /// <param name="seismicConditions">The seismic conditions.</param>
        /// <param name="resultCase">The result case.</param>
        /// <returns>The current seismic conditions.</returns>
        public ISeismicConditions GetCurrentSeismicConditions(ISeismicConditions seismicConditions, DraleliaResultCase resultCase)
        {
            // Signs are written to the object that CopyFrom returns, and each one is computed from
            // the argument's values.
            var currentSeismicConditions = seismicConditions.CopyFrom();

            // Seismic negates Kv, SeismicAndBackWater keeps both values, SeismicAndFrontWater
            // negates both, SeismicAndMaxWater negates Kh, and any other case returns the values
            // as copied.
            if (resultCase == DraleliaResultCase.Seismic)
            {
                currentSeismicConditions.Kv = -seismicConditions.Kv;
            }
            else if (resultCase == DraleliaResultCase.SeismicAndBackWater)
            {
            }
            else if (resultCase == DraleliaResultCase.SeismicAndFrontWater)
            {
                currentSeismicConditions.Kh = -seismicConditions.Kh;
                currentSeismicConditions.Kv = -seismicConditions.Kv;
            }
            else if (resultCase == DraleliaResultCase.SeismicAndMaxWater)
            {
                currentSeismicConditions.Kh = -seismicConditions.Kh;
            }

            return currentSeismicConditions;
        }

        /// <summary>
        /// Correction factor of the dead weight.
        /// </summary>
        /// <param name="currentSeismicConditions"></param>
        /// <returns>The correction factor.</returns>
        public double CorrectionFactor(ISeismicConditions currentSeismicConditions)
        {
            // This is the square root of Kh squared plus (1 + Kv) squared, written out; with Kh 0
            // and Kv -0.2 it gives 0.8, so a negative Kv shrinks the weight.
            return Math.Sqrt(Math.Pow(currentSeismicConditions.Kh, 2) + Math.Pow(currentSeismicConditions.Kv, 2) + 2 * currentSeismicConditions.Kv + 1);
        }

        /// <summary>
        /// Gets the localized weight (1.0m of width).
        /// </summary>
        /// <param name="wall">The wall.</param>
        /// <returns>The localized weight.</returns>
        public double GetLocalizedWeight(IWall wall)
        {
            double weight = 0;

            // Uses the HZM/AZ combination mass when the picker's database type is HZM_AZ and the
            // sheet section's WSspIni otherwise; the result is divided by 100, so 150 becomes 1.5.
            if (wall.MainPicker.DataBaseType == DataBaseSerieType.HZM_AZ)
            {
                if (wall.MainPicker.HzmSolution == HzmSolutionType.KingPile ||
                    wall.MainPicker.HzmSolution == HzmSolutionType.Shaft)
                {
                    weight = wall.MainPicker.HzmAzCombination.Mass;
                }
                else
                {
                    weight = wall.MainPicker.HzmAzCombination.Mass;
                }
            }
            else
            {
                weight = wall.MainPicker.SheetSection.WSspIni;
            }

            //kN/m3 converted to Tn/m2
            return weight / 100;
        }

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalLoadsService" /> class.
        /// </summary>
        /// <param name="resultCase">The result case.</param>
        /// <param name="wall">The wall.</param>
        /// <param name="draleliaFactors">The dralelia factors.</param>
        /// <param name="seismicConditions">The seismic conditions.</param>
        public ExternalLoadsService(DraleliaResultCase resultCase, IWall wall, IDraleliaFactors draleliaFactors, ISeismicConditions seismicConditions)
        {
            //Cargamos todos los servicios y los metemos en properties

            // LINEAR LOADS
            LinearLoadsService = new LinearLoadsService(draleliaFactors, wall.LinearLoads);

            // WAVE
            WaveService = new WaveService(wall.GetWaveDescription());

            // SEISMIC CONDITIONS
            _seismicConditions = seismicConditions;

            // DISTRIBUTED AND WAVE LOADS
            DistributedAndWaveLoadsItems = GetDistributedAndWaveLoadsAndWallWeightItems(wall, resultCase);

            // DEAD WEIGHT
            DeadWeight = GetDeadWeight(wall, resultCase);
            
            // DISTRIBUTED LOADS
            DistributedLoadsService = new DistributedLoadsService(draleliaFactors, DistributedAndWaveLoadsItems, DeadWeight);
        }

        /// <summary>
        /// Private overload used by the constructor; it picks the weight and hands it to the public
        /// overload.
        /// </summary>
        private IDistributedLoads GetDeadWeight(IWall wall, DraleliaResultCase resultCase)
        {
            // The wall weight counts when either the wall weight option or inertial wall
            // equilibrium is on; otherwise 0 is passed, which still builds a dead weight load, but
            // with zero values.
            var localizedWeightToDead = (wall.TakeIntoAccountWallWeight || _seismicConditions.InertialForceWallEquilibrium) ? GetLocalizedWeight(wall) : 0;

            return GetDeadWeight(wall, resultCase, localizedWeightToDead);
        }
        #endregion
    }
}
