/*
 * Models a sloping berm whose width grows linearly from A at level Z0 to B at level Z1, and
 * derives two results from it. As the caller goes down through the berm,
 * AddAdditionalBoussinesqLoadAtThisLevel adds one negative strip load for each slice of soil
 * between the previous and the current level. These loads sit in a list that the constructor
 * shares by reference with a BoussinesqService, so GetCumulatedVerticalStress counts every load
 * added so far. Separately, GetMaximumPassiveEarthPressureBetweenTwoLevels limits passive pressure
 * to the friction and cohesion that can be mobilised along horizontal planes, using the weight of
 * the soil trapezoids above each plane.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common;
using Common.Calculation;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;

namespace Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class
{
    public class BermService : IBermService
    {
        #region Constructors

        /// <summary>
        /// The two layer indices bound the layers scanned by GetTotalWeightOfBermUpperThisLevel and
        /// GetSoilLayerIndexUnderThisLevel. gammaPb only reaches the factors handed to
        /// BoussinesqService.
        /// </summary>
        public BermService(ISideWallProperties sideWallProperties, int firstSoilLayerIndexInBerm, int lastSoilLayerIndexInBerm, double gammaPb)
        {
            SideWallProperties = sideWallProperties;
            A = SideWallProperties.Soil.GroundLevel.A;
            B = SideWallProperties.Soil.GroundLevel.B;
            Z0 = SideWallProperties.Soil.GroundLevel.Z0;
            Z1 = SideWallProperties.Soil.GroundLevel.Z1;
            // Slope must be computed after A, B, Z0 and Z1 are set, because GetBermSlope reads all
            // four.
            Slope = GetBermSlope();

            FirstSoilLayerIndexInBerm = firstSoilLayerIndexInBerm;
            LastSoilLayerIndexInBerm = lastSoilLayerIndexInBerm;
            SoilLayersItems = SideWallProperties.Soil.SoilLayers;

            // The list starts empty and the same instance goes to BoussinesqService below, so
            // loads appended later are visible to it without re-creating the service.
            NegativesBoussinesqLoads = new List<IBoussinesqLoads>();

            // Within this class only GetCumulatedVerticalStress is called on the service, and that
            // method does not read these factors.
            var pf = new DraleliaFactors
                         {
                             GammaPaDst = 0,
                             GammaPaStb = 0,
                             GammaPb = gammaPb,
                             FavorableSoilLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 0 },
                             UnfavorableSoilLoads = new LoadsFactors { GammaLoadsSoilG = 1, GammaLoadsSoilQ = 0 },
                         };

            BoussinesqService = new BoussinesqService(SideType.FrontSide, NegativesBoussinesqLoads, pf);
        }
        #endregion

        #region Private properties

        private double Z0 { get; }

        private double Z1 { get; }

        private double A { get; }

        private double B { get; }

        private double Slope { get; }

        private double GetBermSlope()
        {
            // Vertical drop per unit of horizontal width, for example Z0 = 10, Z1 = 8, A = 2, B =
            // 6 gives (10 - 8) / (6 - 2) = 0.5.
            return (Z0 - Z1) / (B - A);
        }

        private List<ISoilLayer> SoilLayersItems { get; }
        #endregion

        #region Public properties

        public ISideWallProperties SideWallProperties { get; }

        public int FirstSoilLayerIndexInBerm { get; }

        public int LastSoilLayerIndexInBerm { get; }

        #endregion

        #region Private methods

        private double DistanceInsideBermAtThisLevel(double level)
        {
            // Linear width of the berm at a level: Z0 maps to A and Z1 maps to B. With the example
            // slope of 0.5, level 9 gives 2 + (10 - 9) / 0.5 = 4.
            return A + (Z0 - level) / Slope;
        }
        #endregion

        #region Boussinesq

        private List<IBoussinesqLoads> NegativesBoussinesqLoads { get; set; }

        /// <summary>
        /// Each call covers the slice from the last added load's level, or Z0 for the first call,
        /// down to currentLevel. The load is placed at the mean berm width of the slice, with a
        /// pressure equal to minus the slice's weight per unit area.
        /// </summary>
        public IBoussinesqLoads AddAdditionalBoussinesqLoadAtThisLevel(double currentLevel)
        {
            // Thickness is measured from the last load added, so the order of calls decides each
            // slice. Calling twice with the same level gives a zero load.
            var previousLevel = NegativesBoussinesqLoads.Count > 0 ? NegativesBoussinesqLoads[NegativesBoussinesqLoads.Count - 1].Z : Z0;

            var previousDistance = DistanceInsideBermAtThisLevel(previousLevel);
            var currentDistance = DistanceInsideBermAtThisLevel(currentLevel);

            // Calcul de la distance de la charge équivalente (surface de transmission du trapèze)
            var a = (previousDistance + currentDistance) / 2;

            // The unit weight comes from the layer that contains currentLevel and depends on the
            // water level Zw. Example with slope 0.5 and A = 2: a first call at level 9 gives
            // widths 2 and 4, a = 3 and Q = -gamma × 1.
            var gammaSoil = SoilLayersItems[GetNumberLayer(currentLevel)].GetGamma(currentLevel, SideWallProperties.HydraulicCondition.Zw);
            // The load is marked FrontSide and Permanent, matching the side the BoussinesqService
            // was built for, so it is not filtered out.
            var load = new BoussinesqLoads
                           {
                               Side = SideType.FrontSide,
                               Z = currentLevel,
                               A = a,
                               L = 10000,
                               Type = SoilLoadsType.Permanent,
                               Q = -gammaSoil * (previousLevel - currentLevel)
                           };

            // Appending sets this level as the start of the next slice and adds the load to the
            // shared list the service sums.
            NegativesBoussinesqLoads.Add(load);
            return load;
        }


        private IBoussinesqService BoussinesqService { get; }

        /// <summary>
        /// The result includes only the loads added by earlier calls to
        /// AddAdditionalBoussinesqLoadAtThisLevel.
        /// </summary>
        public double GetCumulatedVerticalStress(double level)
        {
            return BoussinesqService.GetCumulatedVerticalStress(level);
        }

        #endregion

        #region Get actives pressure
        /// <summary>
        /// Returns -1 for a level above the first layer's top. Otherwise it returns the first layer
        /// whose interval contains the level, or the last layer if none does.
        /// </summary>
        private int GetNumberLayer(double level)
        {
            if (level > SoilLayersItems[0].ZTop)
            {
                return -1;
            }
            for (int i = 0; i < Math.Max(0, SoilLayersItems.Count); i++)
            {
                if (IsLevelInsideThisSoilLayer(level, i, SoilLayersItems))
                {
                    return i;
                }
            }

            return SoilLayersItems.Count - 1;
        }

        /// <summary>
        /// A level equal to the top of the next layer belongs to that next layer, and the last
        /// layer extends downward without limit. Example with tops 10, 6 and 2: level 6 is rejected
        /// for layer 0 and accepted for layer 1, while level 8 gives (10 - 8)(6 - 8) = -4 ≤ 0, so
        /// it falls in layer 0.
        /// </summary>
        private bool IsLevelInsideThisSoilLayer(double level, int indexSoilLayer, List<ISoilLayer> soilLayerItems)
        {
            // Within tolerance, a level at or above this layer's top counts as inside it.
            if (soilLayerItems[indexSoilLayer].ZTop - level < Constants.DoubleAccuracy)
            {
                return true;
            }
            if ((indexSoilLayer + 1 <= soilLayerItems.Count - 1 && soilLayerItems[indexSoilLayer + 1] != null) &&
                     Math.Abs(soilLayerItems[indexSoilLayer + 1].ZTop - level) < Constants.DoubleAccuracy)
            {
                return false;
            }

            if (indexSoilLayer + 1 > soilLayerItems.Count - 1 || soilLayerItems[indexSoilLayer + 1] == null)
            {
                return true;
            }

            return (soilLayerItems[indexSoilLayer].ZTop - level) * (soilLayerItems[indexSoilLayer + 1].ZTop - level) <= 0;
        }

        /// <summary>
        /// Computes the resistance R = W·tan(phi) + c·L along the horizontal plane at each of the
        /// two levels. The difference R(bottom) - R(top), divided by the height of the slice, is
        /// returned as an average pressure. Coinciding levels return 0, which avoids dividing by
        /// zero.
        /// </summary>
        public double GetMaximumPassiveEarthPressureBetweenTwoLevels(double bottomLevel, double topLevel)
        {
            var totalWeight = GetTotalWeightOfBermUpperThisLevel(topLevel);
            var frictionAngle = GetAngleFrictionUnderThisLevel(topLevel);
            var cohesion = GetCohesionUnderThisLevel(topLevel);
            var length = DistanceInsideBermAtThisLevel(topLevel);

            var maxFrictionAtTopLevel = GetMobilizableFrictionAlongStraightHorizontalLine(totalWeight, frictionAngle, cohesion, length);

            totalWeight = GetTotalWeightOfBermUpperThisLevel(bottomLevel);
            frictionAngle = GetAngleFrictionUnderThisLevel(bottomLevel);
            cohesion = GetCohesionUnderThisLevel(bottomLevel);
            length = DistanceInsideBermAtThisLevel(bottomLevel);

            // Despite its name, this value holds the extra resistance gained between topLevel and
            // bottomLevel.
            var maxFrictionAtBottomLevel = GetMobilizableFrictionAlongStraightHorizontalLine(totalWeight, frictionAngle, cohesion, length) - maxFrictionAtTopLevel;

            if (Math.Abs(topLevel - bottomLevel) > Constants.DoubleAccuracy)
            {
                return maxFrictionAtBottomLevel / (topLevel - bottomLevel);
            }
            return 0;
        }

        /// <summary>
        /// Adds up, for each berm layer, the trapezoidal cross-section of the part lying between Z0
        /// and lev, multiplied by that layer's unit weight.
        /// </summary>
        private double GetTotalWeightOfBermUpperThisLevel(double lev)
        {
            double totalWeight = 0;
            for (int i = FirstSoilLayerIndexInBerm; i <= LastSoilLayerIndexInBerm; i++)
            {
                // The top is capped at Z0 and never drops below lev. A layer lying wholly below
                // lev gets top = bottom = lev, so it adds zero weight.
                var topLevel = Math.Max(lev, Math.Min(Z0, SoilLayersItems[i].ZTop));

                // The last layer in the soil list reaches down to lev. Example with Z0 = 10, A =
                // 2, slope 0.5, a single layer and lev = 9: the bases are 2 and 4, the area is 3
                // and the weight is 3 × gamma.
                var bottomLevel = i + 1 <= SoilLayersItems.Count - 1 ? Math.Max(lev, SoilLayersItems[i + 1].ZTop) : lev;

                double topBase = DistanceInsideBermAtThisLevel(topLevel);
                double bottomBase = DistanceInsideBermAtThisLevel(bottomLevel);

                // The unit weight is evaluated at the bottom of the portion, with the water level
                // Zw.
                var layerWeight = SoilLayersItems[i].GetGamma(bottomLevel, SideWallProperties.HydraulicCondition.Zw) * GetTrapezoidSurface(bottomBase, topBase, topLevel - bottomLevel);
                totalWeight += layerWeight;
            }

            return totalWeight;
        }

        private double GetAngleFrictionUnderThisLevel(double lev)
        {
            return SoilLayersItems[GetSoilLayerIndexUnderThisLevel(lev)].PhiD;
        }

        private double GetCohesionUnderThisLevel(double lev)
        {
            return SoilLayersItems[GetSoilLayerIndexUnderThisLevel(lev)].CD;
        }


        /// <summary>
        /// Scans the berm layers and keeps the first match. A level strictly above a layer's top
        /// points to the layer before it, while a level equal to a top points to that layer.
        /// </summary>
        private int GetSoilLayerIndexUnderThisLevel(double lev)
        {
            // If no berm layer matches, the first berm layer is kept.
            int index = FirstSoilLayerIndexInBerm;
            for (int i = FirstSoilLayerIndexInBerm; i <= LastSoilLayerIndexInBerm; i++)
            {
                if (lev > SoilLayersItems[i].ZTop)
                {
                    index = i - 1;
                    break;
                }
                else if (Math.Abs(lev - SoilLayersItems[i].ZTop) < Constants.DoubleAccuracy)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// The angle goes through ToRadians before Math.Tan. Example: W = 30, an angle of 30 (tan ≈
        /// 0.577), c = 5 and L = 4 give 17.32 + 20 = 37.32.
        /// </summary>
        private double GetMobilizableFrictionAlongStraightHorizontalLine(double weight, double frictionAngle, double cohesion, double length)
        {
            return weight * Math.Tan(frictionAngle.ToRadians()) + cohesion * length;
        }

        private double GetTrapezoidSurface(double bottomBase, double topBase, double height)
        {
            // The height is topLevel - bottomLevel, so it is zero when both levels are clamped to
            // the same value.
            return 0.5 * (bottomBase + topBase) * height;
        }
        #endregion
    }
}
