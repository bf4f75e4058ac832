/*
 * Spreads the vertical stress of an embankment between levels Z1 and Z0 into the soil below Z0.
 * The constructor computes three values once: the total stress of the soil between Z1 and Z0, and
 * the top and bottom of a transition zone. The zone edges come from diffusing the horizontal
 * distances A and B - A downward, layer by layer, at angles derived from each layer's phi.
 * GetAdditionalVerticalStressAtThisLevel gives 0 above the zone, interpolates between 0 and the
 * total inside it, and gives the full total below it. The first layer index must be set before
 * either zone level, because both diffusion loops start from it.
 */
using System;
using System.Collections.Generic;
using Business.Dralelia.Interface;
using Common;
using Common.Calculation;
using Common.Extensions;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class EmbankmentService : IEmbankmentService
    {
        private readonly ISoil _soil;
        private readonly List<ISoilLayer> _layersItems;
        private readonly double _a;
        private readonly double _b;
        private readonly double _z0;
        private readonly double _z1;
        private readonly double _totalDeltaVerticalStress;
        private readonly int _firstSoilLayerIndexUnderEmbankement;
        private readonly double _topLevelInterpolationZone;
        private readonly double _bottomLevelInterpolationZone;

        public EmbankmentService(ISoil soil)
        {
            _soil = soil;

            _layersItems = _soil.SoilLayers;
            _a = _soil.GroundLevel.A;
            _b = _soil.GroundLevel.B;
            _z0 = _soil.GroundLevel.Z0;
            _z1 = _soil.GroundLevel.Z1;

            // Reads only the layers, Z0 and Z1, which are already set at this point.
            _totalDeltaVerticalStress = GetTotalDeltaVerticalStress();

            _firstSoilLayerIndexUnderEmbankement = GetFirstSoilLayerIndexUnderEmbankement();
            _topLevelInterpolationZone = GetTopLevelInterpolationZone();
            _bottomLevelInterpolationZone = GetBottomLevelInterpolationZone();
        }

        /// <summary>
        /// Returns the layer just above the first layer whose top lies below Z0. If no layer lies
        /// below Z0, the result is the deepest layer.
        /// </summary>
        private int GetFirstSoilLayerIndexUnderEmbankement()
        {
            int index = Math.Max(0, _layersItems.Count - 1);
            for (int i = 0; i < _layersItems.Count; i++)
            {
                if (_z0 > _layersItems[i].ZTop)
                {
                    index = i - 1;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Recomputed on every call. Example: with tops 12 (gamma 20) and 9 (gamma 18), Z1 = 11
        /// found in layer 0 and Z0 = 8 found in layer 1, the result is 20 × (11 - 9) + 18 × (9 - 8)
        /// = 58.
        /// </summary>
        public double GetTotalDeltaVerticalStress()
        {
            var firstIndexLevel = GetSoilLayerIndex(_z1);
            var lastIndexLevel = GetSoilLayerIndex(_z0);
            double deltaVerticalStress = 0;

            for (int i = firstIndexLevel; i <= lastIndexLevel; i++)
            {
                // The first layer in the range starts at Z1 instead of at its own top.
                var topLevel = i == firstIndexLevel ? _z1 : _layersItems[i].ZTop;

                double bottomLevel;
                try
                {
                    // The last layer in the range stops at Z0, and every other layer stops at the
                    // next layer's top.
                    bottomLevel = i == lastIndexLevel ? _z0 : _layersItems[i + 1].ZTop;
                }
                catch (Exception)
                {
                    bottomLevel = _z0;
                    throw;
                }

                // This uses the plain Gamma property, with no water level applied.
                double gammaTerrain = _layersItems[i].Gamma;
                deltaVerticalStress += gammaTerrain * (topLevel - bottomLevel);
            }

            return deltaVerticalStress;
        }

        /// <summary>
        /// Finds the layer whose interval contains the level. A level below the last layer top
        /// gives the last layer; otherwise, if no interval matches, the result is 0.
        /// </summary>
        private int GetSoilLayerIndex(double level)
        {
            int index = 0;
            // The loop below can override this fallback with the first interval that contains the
            // level.
            if (_layersItems.Count > 0 && level <= _layersItems[_layersItems.Count - 1].ZTop)
            {
                index = _layersItems.Count - 1;
            }
            for (int i = 0; i < _layersItems.Count - 1; i++)
            {
                if (CalculationTools.IsInsideInterval(level, _layersItems[i].ZTop, _layersItems[i + 1].ZTop))
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Starts at Z0 with distance A and diffuses at each layer's phi. The loop ends at the
        /// first step where the distance is used up within the layer. With no layers, the loop does
        /// not run and Z0 is returned.
        /// </summary>
        private double GetTopLevelInterpolationZone()
        {
            double level = _z0;
            double actualLevel = _z0;
            double distanceToCover = _a;
            for (int i = _firstSoilLayerIndexUnderEmbankement; i < _layersItems.Count; i++)
            {
                var point = GetImpactLevelAfterDiffusion(actualLevel, distanceToCover, _layersItems[i].PhiD, _layersItems, i + 1);

                // zero: the point vanish in the first layer
                if (Math.Abs(point.Distance) < Constants.DoubleAccuracy)
                {
                    level = point.Level;
                    break;
                }

                actualLevel = point.Level;
                distanceToCover = point.Distance;
            }
            return level;
        }

        /// <summary>
        /// The first pass diffuses B - A at phi until it is used up. The second pass restarts from
        /// that level with distance A at 45 + phi/2, beginning in the layer where the first pass
        /// stopped.
        /// </summary>
        private double GetBottomLevelInterpolationZone()
        {
            double level = _z0;
            double actualLevel = _z0;
            double distanceToCover = _b - _a;
            IPoint point;
            int indexOfTheLayerDiffusionIsComplete = 0;
            for (int i = _firstSoilLayerIndexUnderEmbankement; i < _layersItems.Count; i++)
            {
                point = GetImpactLevelAfterDiffusion(actualLevel, distanceToCover, _layersItems[i].PhiD, _layersItems, i + 1);

                // zero: the point vanish in the first layer
                if (Math.Abs(point.Distance) < Constants.DoubleAccuracy)
                {
                    actualLevel = point.Level;
                    distanceToCover = _a;
                    indexOfTheLayerDiffusionIsComplete = i;
                    break;
                }

                actualLevel = point.Level;
                distanceToCover = point.Distance;
            }

            for (int i = indexOfTheLayerDiffusionIsComplete; i < _layersItems.Count; i++)
            {
                // For example, phi = 30 gives a diffusion angle of 60.
                point = GetImpactLevelAfterDiffusion(actualLevel, distanceToCover, 45 + _layersItems[i].PhiD / 2, _layersItems, i + 1);

                // zero: the point vanish in the first layer
                if (Math.Abs(point.Distance) < Constants.DoubleAccuracy)
                {
                    level = point.Level;
                    break;
                }

                actualLevel = point.Level;
                distanceToCover = point.Distance;
            }
            return level;
        }

        /// <summary>
        /// Descends from initialLevel by distance × tan(angle). If this crosses the next layer's
        /// top, the point stops at that top and returns the distance still to cover; otherwise the
        /// remaining distance is 0. Example at 45°: from 8 with distance 2 the level reaches 6.
        /// With a next top of 7, the point stops at 7 with 2 - 1 = 1 left; with a next top of 5, it
        /// stops at 6 with 0 left.
        /// </summary>
        private IPoint GetImpactLevelAfterDiffusion(double initialLevel, double distanceToCover, double diffusionAngle, List<ISoilLayer> listSoilLayers, int nextLayerIndex)
        {
            var distance = distanceToCover;
            var oldLevel = initialLevel;
            var actualLevel = initialLevel - distance * Math.Tan(diffusionAngle.ToRadians());

            double zMin;
            double remainingDist;
            if ((nextLayerIndex <= listSoilLayers.Count - 1 && listSoilLayers[nextLayerIndex] != null))
            {
                if (actualLevel >= listSoilLayers[nextLayerIndex].ZTop)
                {
                    zMin = actualLevel;
                    remainingDist = 0;
                }
                else
                {
                    zMin = listSoilLayers[nextLayerIndex].ZTop;
                    remainingDist = (distance - (oldLevel - listSoilLayers[nextLayerIndex].ZTop) / Math.Tan(diffusionAngle.ToRadians()));
                }
            }
            else
            {
                // With no next layer the diffusion always ends in the current layer, so every loop
                // stops by the last layer.
                zMin = actualLevel;
                remainingDist = 0;
            }

            return new Point(zMin, remainingDist);
        }

        /// <summary>
        /// A level at or above the zone top returns 0. Inside the zone, GetInterpolatedValue
        /// receives the points (top, 0) and (bottom, total). Below the zone the full total applies,
        /// for example 58 in the GetTotalDeltaVerticalStress example.
        /// </summary>
        public double GetAdditionalVerticalStressAtThisLevel(double level)
        {
            if (level >= _topLevelInterpolationZone)
            {
                return 0;
            }

            if (CalculationTools.IsInsideInterval(level, _topLevelInterpolationZone, _bottomLevelInterpolationZone))
            {
                return CalculationTools.GetInterpolatedValue(level, _topLevelInterpolationZone, 0, _bottomLevelInterpolationZone, _totalDeltaVerticalStress);
            }

            return _totalDeltaVerticalStress;
        }
    }
}
