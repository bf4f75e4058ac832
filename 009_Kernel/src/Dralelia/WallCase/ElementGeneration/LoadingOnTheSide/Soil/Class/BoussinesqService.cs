/*
 * Computes the stresses that strip loads cause at levels below them. The load list is held by
 * reference, so loads the owner adds after construction are included, and only loads whose Side
 * matches this service's side count. GetDeltaSigmaHorizontal gives each load's contribution.
 * GetBoussinesqDeltaHorizontalStresses wraps each contribution with a partial factor, while
 * GetCumulatedVerticalStress sums them without factors.
 */
using System;
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Common.Enums;
using Kernel.Dralelia.Shared;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class BoussinesqService : IBoussinesqService
    {
        private readonly SideType _side;
        /// <summary>
        /// This is the caller's list instance, assigned as is.
        /// </summary>
        private readonly List<IBoussinesqLoads> _listBoussinesqLoads;
        private readonly IDraleliaFactors _draleliaFactors;

        public BoussinesqService(SideType side, List<IBoussinesqLoads> listBoussinesqLoads, IDraleliaFactors draleliaFactors)
        {
            _side = side;
            _listBoussinesqLoads = listBoussinesqLoads;
            _draleliaFactors = draleliaFactors;
        }

        /// <summary>
        /// Returns one Ponderable per matching load, including loads that contribute 0 because they
        /// lie at or below the level.
        /// </summary>
        public List<IPonderable> GetBoussinesqDeltaHorizontalStresses(double level, EnumLoadingCaracter soilPermanentLoadingCaracter)
        {
            var resultList = new List<IPonderable>();

            for (int i = 0; i <= _listBoussinesqLoads.Count - 1; i++)
            {
                var load = _listBoussinesqLoads[i];

                if (load.Side != _side)
                {
                    continue;
                }

                var value = GetDeltaSigmaHorizontal(level, load);

                double designGamma;

                // The factor depends on whether the load is favourable or not and on whether it is
                // permanent (G) or variable (Q).
                if (load.Nature == LoadsNature.Favorable)
                {
                    designGamma = load.Type == SoilLoadsType.Permanent ? _draleliaFactors.FavorableSoilLoads.GammaLoadsSoilG : _draleliaFactors.FavorableSoilLoads.GammaLoadsSoilQ;
                }
                else
                {
                    designGamma = load.Type == SoilLoadsType.Permanent ? _draleliaFactors.UnfavorableSoilLoads.GammaLoadsSoilG : _draleliaFactors.UnfavorableSoilLoads.GammaLoadsSoilQ;
                }

                var gammaPa = soilPermanentLoadingCaracter == EnumLoadingCaracter.Destabilizing ? _draleliaFactors.GammaPaDst : _draleliaFactors.GammaPaStb;

                // The load factor is divided by the permanent soil factor chosen from the loading
                // character. For example, 1.35 / 1.35 gives a coefficient of 1.
                var gammaCoefficient = designGamma / gammaPa;

                IPonderable ponderable = new Ponderable(value, gammaCoefficient, EnumVariation.Increase);
                resultList.Add(ponderable);
            }

            return resultList;
        }

        /// <summary>
        /// Here a is the distance to the strip's near edge, l is the strip width and z is the depth
        /// below the load, which is positive because of the early return. The result scales
        /// linearly with Q, so a negative Q gives a negative stress.
        /// </summary>
        private double GetDeltaSigmaHorizontal(double level, IBoussinesqLoads load)
        {
            // Points at or above the load level receive no stress from it.
            if (level >= load.Z)
            {
                return 0;
            }

            var a = load.A;
            // The multiplier m approaches 1 as a grows. For example, a = 0 gives m = 2 and a = 3
            // gives 1.25.
            var m = (a + 2) / (a + 1);

            var z = load.Z - level;
            var l = load.L;

            var beta = Math.Atan((z * l) / (a * (a + l) + Math.Pow(z, 2)));

            var alpha1 = a * z / (Math.Pow(a, 2) + Math.Pow(z, 2));
            var alpha2 = (a + l) * z / (Math.Pow(a + l, 2) + Math.Pow(z, 2));

            return (m) * load.Q / Math.PI * (beta + alpha1 - alpha2);
        }

        /// <summary>
        /// Adds up the effect of every load on this side. Dividing by 0.5 doubles each
        /// horizontal contribution to give a vertical stress.
        /// </summary>
        public double GetCumulatedVerticalStress(double level)
        {
            double cumuledStress = 0;

            foreach (var load in _listBoussinesqLoads)
            {
                if (load.Side != _side)
                {
                    continue;
                }

                double stress = GetDeltaSigmaHorizontal(level, load);
                cumuledStress += stress / 0.5;
            }

            return cumuledStress;
        }
    }
}
