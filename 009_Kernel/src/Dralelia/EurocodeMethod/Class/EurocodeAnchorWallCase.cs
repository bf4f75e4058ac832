/*
 * Computes equilibrium for the anchor wall that takes the tie force, with free or fixed earth
 * support. The anchor force is applied as a temporary linear load appended to Wall.LinearLoads,
 * and each pass relies on it staying the last entry. It is removed again, with ZTopSheetPile
 * restored, before a pass returns and before it throws its own stop errors. Free earth support
 * finds the anchor level Za1 by global moment equilibrium, and its SLS pass moves the sheet pile
 * top until the SLS Za1 matches the ULS one. Fixed earth support applies the force at the anchor
 * wall level, closes the moment at the bottom, adds over-length for the counter reaction and
 * checks embedment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Durability.Anchor;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementGeneration;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public class EurocodeAnchorWallCase : AbstractEurocodeMethodWallCase, IEurocodeAnchorWallCase
    {
        public IAnchorage Anchor { get; private set; }

        public double AnchorLevelResult { get; private set; }


        public override double LevelToBeCrossed
        {
            get => base.LevelToBeCrossed;
            set => base.LevelToBeCrossed = value;
        }

        /// <summary>
        /// Moments are taken about the top of the sheet pile, and the level to cross starts just
        /// below the lower of the tie rods' anchor wall level and the front ground level.
        /// </summary>
        public EurocodeAnchorWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {

            ReferenceLevelForMomentsCalculation = Wall.Geometry.ZTopSheetPile;
            LevelToBeCrossed = GetInitialLevelToVeCrossed();
        }

        /// <summary>
        /// Anchor is picked by project type and keeps its earlier value for other types. Fixed
        /// earth support first resets the level to cross, so that it is at most the anchor wall
        /// level.
        /// </summary>
        public override void CalculateEquilibrium()
        {
            if (_draleliaScenario.ProjectType == DraleliaProjectType.AnchorWall)
            {
                Anchor = _draleliaScenario.AnchorTieRod;
            }
            else if (_draleliaScenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                Anchor = _draleliaScenario.TieRods;
            }
            switch (Wall.EarthSupport)
            {
                case EarthSupportType.Free:
                    CalculateEquilibriumWithFreeEarthSupport();
                    break;
                case EarthSupportType.Fixed:
                    LevelToBeCrossed = GetInitialLevelToBeCrossedForFixedEarthSupport();
                    CalculateEquilibriumWithFixedEarthSupport();
                    break;
            }
        }

        /// <summary>
        /// ULS must run first, because the SLS pass reads the ULS Za1 from WallResult as its
        /// target; both share the try, so a stop in ULS skips SLS.
        /// </summary>
        private void CalculateEquilibriumWithFreeEarthSupport()
        {
            try
            {
                GenerateCaseResultsElements();
                GetCalculationResultsFreeEarthSupport(WallResult, WallElementItems, PartialFactors, false);
                GetCalculationResultsFreeEarthSupport(SlsWallResult, SlsWallElementItems, SlsPartialFactors, true);
            }
            catch (DraleliaCalculationStoppedException e)
            {
                Error = e.Error;

            }
            GenerateLevelResults();
        }

        /// <summary>
        /// Only the SLS call iterates, up to 200 times, and ULS runs the body once. Each iteration
        /// appends the anchor load at the current top and runs two passes. The search on
        /// ZTopSheetPile uses the Za1 from the previous iteration.
        /// </summary>
        private void GetCalculationResultsFreeEarthSupport(IDraleliaCaseResult wallResult, List<IWallElement> wallElementItems, IDraleliaFactors partialFactors, bool iterateOnZtopLevel)
        {
            double originalZTopSheetPileLevel = Wall.Geometry.ZTopSheetPile;

            double calculationStep = _draleliaScenario.CalculationStep;
            int maxIterationStep = 1;
            double tempZtop = 0.0;
            ILinearLoads resultLinearLoadRef = new LinearLoads();

            if (iterateOnZtopLevel)
            {
                tempZtop = WallResult.GlobalEquilibriumResults.Za1;
                maxIterationStep = 200;
            }

            IGlobalEquilibriumResults resultEquilibrium;
            IVerticalEquilibriumResults verticalEquilibrium;
            for (int j = 0; j < maxIterationStep; j++)
            {
                // The search stops when Za1 is within 0.001 of the ULS target. A negative step is
                // made positive when Za1 is above it. When Za1 is below, the last lowering is
                // undone and the step halved. Example with step 0.5, top 10 and target 8: Za1 8.3
                // gives top 9.5, then Za1 7.9 gives top 10, step 0.25 and top 9.75.
                if (iterateOnZtopLevel && j > 0)
                {
                    if (Math.Abs(AnchorLevelResult - tempZtop) < 0.001)
                    {
                        break;
                    }
                    if (AnchorLevelResult > tempZtop && calculationStep < 0)
                    {
                        calculationStep *= -1;
                    }

                    if (AnchorLevelResult < tempZtop)
                    {
                        Wall.Geometry.ZTopSheetPile += calculationStep;
                        calculationStep *= 0.50;
                    }

                    Wall.Geometry.ZTopSheetPile -= calculationStep;
                    // The top may not sink below the target level, so geometry and load are
                    // restored before the convergence failure is thrown.
                    if (Wall.Geometry.ZTopSheetPile < tempZtop)
                    {
                        Wall.Geometry.ZTopSheetPile = originalZTopSheetPileLevel;
                        Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                        throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.AnchoredWallTopLevelConvergenceFailure);
                    }
                }

                // Each later SLS iteration removes the anchor load of the iteration before; on j =
                // 0 the ULS pass has already removed its own. The level to cross that the first
                // pass moved is also reset.
                if (wallResult.Combination == CombinationType.Sls)
                {
                    if (j > 0)
                        Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                    LevelToBeCrossed = GetInitialLevelToVeCrossed();
                }



                // The load starts at the current sheet pile top with the ULS or SLS axial reaction
                // per unit length.
                resultLinearLoadRef = GetAnchorLoadAsLinearLoad(wallResult.Combination);

                Wall.LinearLoads.Add(resultLinearLoadRef);



                // The first pass closes the shear (VEd) to get a trial toe and Za1 and moves the
                // load to Za1, and the second pass reruns with the load there.
                for (int i = 1; i <= 2; i++)
                {
                    bool isSave = true;
                    bool isPartialFactorApplied = wallResult.Combination == CombinationType.Uls;

                    // StressGenerator is overwritten by every pass, so after the SLS call it holds
                    // the last SLS generator.
                    StressGenerator = PrepareCalculation(wallElementItems, partialFactors, isPartialFactorApplied);

                    try
                    {
                        wallElementItems = GenerateWallElementListToEnsureNullResultValue(StressGenerator,
                            wallElementItems,
                            n => n.VEd,
                            n => n.BottomResultsLevel.VEd,
                            n => n.BottomResultsLevel.Z,
                            isSave);
                    }
                    catch (DraleliaCalculationStoppedException e)
                    {
                        // Restoring here leaves the wall unchanged when element generation stops
                        // the calculation.
                        Wall.Geometry.ZTopSheetPile = originalZTopSheetPileLevel;
                        Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                        throw e;
                    }

                    if (i == 1)
                    {

                        AnchorLevelResult = GetAnchorLevelByGlobalMomentumEquilibrium(wallElementItems,
                            wallResult.Combination, partialFactors.FavorableWallLoads.GammaLoadsSoilG);

                        // A Za1 below the toe is rejected after the geometry is restored and the
                        // load removed.
                        if (AnchorLevelResult < wallElementItems.Last().BottomResultsLevel.Z)
                        {
                            Wall.Geometry.ZTopSheetPile = originalZTopSheetPileLevel;
                            Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                            throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.Za1IsAboveLevelToken);

                        }


                        //transform za1 into linear loads so can modification are applied at once
                        Wall.LinearLoads.Last().Z = AnchorLevelResult;

                        // The second pass closes the shear at the first-pass toe again: the level to
                        // cross sits 0.01 above it.
                        LevelToBeCrossed = wallElementItems.Last().BottomResultsLevel.Z + Constants.DeltaLengthForLevelToBeCrossed1;
                    }
                }





            }


            // The stored results come from the last iteration, including when the loop runs all
            // 200 steps without meeting the tolerance.
            resultEquilibrium = wallResult.GlobalEquilibriumResults;

            if (wallResult.Combination == CombinationType.Sls)
            {
                resultEquilibrium.Sf = 1;
            }


            // The reaction components are read from the load object of the last iteration, the one
            // whose Z was moved to Za1.
            resultEquilibrium.AnchorReactionHorizontal = resultLinearLoadRef.Fx;
            resultEquilibrium.AnchorReactionVertical = resultLinearLoadRef.Fy;
            resultEquilibrium.AnchorReactionAxial = resultLinearLoadRef.F;
            resultEquilibrium.Za1 = AnchorLevelResult;


            // T is measured from the sheet pile top as moved by the SLS search, so it must be
            // taken before the top is restored below.
            resultEquilibrium.T = Wall.Geometry.ZTopSheetPile - wallElementItems.Last().BottomResultsLevel.Z;
            resultEquilibrium.Zp = wallElementItems.Last().BottomResultsLevel.Z;
            resultEquilibrium.ShearFoot = 0d;
            resultEquilibrium.BendingFoot = 0d;
            resultEquilibrium.RotationFoot = 0d;
            resultEquilibrium.DisplacementFoot = 0d;
            resultEquilibrium.AxialLoadFoot = wallElementItems.Last().BottomResultsLevel.NEd;

            wallElementItems = CalculationUpwards(wallElementItems, resultEquilibrium);
            verticalEquilibrium = wallResult.VerticalEquilibriumResults;
            verticalEquilibrium = FillVerticalEquilibrium(verticalEquilibrium, wallElementItems);

            // Restores the geometry and drops the anchor load so that the next pass starts from
            // the original wall.
            Wall.Geometry.ZTopSheetPile = originalZTopSheetPileLevel;
            Wall.LinearLoads.Remove(Wall.LinearLoads.Last());




        }


        /// <summary>
        /// Derives Za1 as the top plus a lever arm: delta = -M / (gamma × |F cos beta|), with M the
        /// global moment left at the last element. Example: M = -50, gamma = 1, F = 100 and beta =
        /// 0 give delta = 0.5, so Za1 = top + 0.5. A zero force or a beta of 90° makes the divisor
        /// zero.
        /// </summary>
        private double GetAnchorLevelByGlobalMomentumEquilibrium(List<IWallElement> listWallElement,
            CombinationType combination, double anchorReactionPartialFactor)
        {
            double topSheetPileZ = Wall.Geometry.ZTopSheetPile;

            double fx = combination == CombinationType.Sls ? Anchor.ReactionSlsAxialPerUnitLength : Anchor.ReactionUlsAxialPerUnitLength;

            double beta = Anchor.Beta.ToRadians();

            double delta = (-listWallElement.Last().GlobalMomentumFromReferenceLevel) / (anchorReactionPartialFactor * Math.Abs(fx * Math.Cos(beta)));


            return topSheetPileZ + delta;
        }

        /// <summary>
        /// The load count is taken first so that the finally block strips every load added here,
        /// even when a pass stops; the error is also copied onto WallResult.
        /// </summary>
        private void CalculateEquilibriumWithFixedEarthSupport()
        {
            int initialLinearLoadCount = Wall.LinearLoads.Count();
            try
            {
                GenerateCaseResultsElements();
                GetCalculationResultsFixedEarthSupport(WallResult, WallElementItems, PartialFactors);
                GetCalculationResultsFixedEarthSupport(SlsWallResult, SlsWallElementItems, SlsPartialFactors);
            }
            catch (DraleliaCalculationStoppedException e)
            {
                Error = e.Error;
                WallResult.Error = Error;

            }
            finally
            {
                while (Wall.LinearLoads.Count() > initialLinearLoadCount)
                {
                    Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                }
            }
            GenerateLevelResults();
        }

        /// <summary>
        /// The ULS anchor load stays on the wall until the SLS call removes it before adding its
        /// own, and the caller removes the last one.
        /// </summary>
        private void GetCalculationResultsFixedEarthSupport(IDraleliaCaseResult wallResult, List<IWallElement> wallElementItems, IDraleliaFactors partialFactors)
        {
            if (wallResult.Combination == CombinationType.Sls)
            {
                Wall.LinearLoads.Remove(Wall.LinearLoads.Last());
                LevelToBeCrossed = GetInitialLevelToBeCrossedForFixedEarthSupport();

            }
            // Unlike free earth support, this load sits at the fixed anchor wall level and is not
            // iterated.
            ILinearLoads resultLinearLoadRef = AddAnchorReactionAsLinearLoad(wallResult.Combination);
            Wall.LinearLoads.Add(resultLinearLoadRef);





            bool isSave = true;
            bool isPartialFactorApplied = wallResult.Combination == CombinationType.Uls;

            IGenerator stressGenerator = PrepareCalculation(wallElementItems, partialFactors, isPartialFactorApplied);

            if (wallResult.Combination == CombinationType.Uls)
            {
                StressGenerator = stressGenerator;
            }

            // Here the value brought to null is the global moment at the bottom level, and only
            // the ULS generator is kept.
            wallElementItems = GenerateWallElementListToEnsureNullResultValue(stressGenerator,
                wallElementItems,
                n => n.GlobalMomentumAtBottomLevel,
                n => n.BottomResultsLevel.GlobalMomentumAtBottomLevel,
                n => n.BottomResultsLevel.Z,
                isSave);


            // Zp is read from the list returned after the over-length for the counter reaction has
            // been added.
            wallElementItems = AddOverLengthForTheCounterReaction(wallResult.GlobalEquilibriumResults, stressGenerator, wallElementItems, DraleliaCalculationMethod.Eurocode7);

            IGlobalEquilibriumResults resultEquilibrium = wallResult.GlobalEquilibriumResults;

            if (wallResult.Combination == CombinationType.Sls)
            {
                resultEquilibrium.Sf = 1;
            }
            resultEquilibrium.Zp = wallElementItems.Last().BottomResultsLevel.Z;

            // The check rounds Fb/F0 to two places: Fb = 3.58 and F0 = 3.0 give 1.193, rounded
            // 1.19, which fails, while 3.59 gives 1.197, rounded 1.2, which passes.
            resultEquilibrium.Fb = resultEquilibrium.Z0 - resultEquilibrium.Zp;
            resultEquilibrium.RatioFbF0 = resultEquilibrium.Fb / resultEquilibrium.F0;
            resultEquilibrium.EmbedmentLengthCheck = Math.Round(resultEquilibrium.RatioFbF0, 2) >= 1.2;


            resultEquilibrium.T = Wall.FrontSideProperties.Soil.GroundLevel.Z0 - wallElementItems.Last().BottomResultsLevel.Z;
            resultEquilibrium.ShearFoot = 0d;
            resultEquilibrium.BendingFoot = 0d;
            resultEquilibrium.RotationFoot = 0d;
            resultEquilibrium.DisplacementFoot = 0d;
            resultEquilibrium.AxialLoadFoot = wallElementItems.Last().BottomResultsLevel.NEd;

            wallElementItems = CalculationUpwards(wallElementItems, resultEquilibrium);


            IVerticalEquilibriumResults verticalEquilibrium = wallResult.VerticalEquilibriumResults;
            verticalEquilibrium = FillVerticalEquilibrium(verticalEquilibrium, wallElementItems);

            //now fill AnchorReactionAxial, AnchorReactionHorizontal, AnchorReactionVertical

            resultEquilibrium.AnchorReactionAxial = resultLinearLoadRef.F;
            resultEquilibrium.AnchorReactionHorizontal = resultLinearLoadRef.Fx;
            resultEquilibrium.AnchorReactionVertical = resultLinearLoadRef.Fy;





        }

        /// <summary>
        /// Anchor load for fixed earth support at the anchor wall level, with the SLS or ULS
        /// reaction by combination, taken as a favourable permanent load.
        /// </summary>
        private ILinearLoads AddAnchorReactionAsLinearLoad(CombinationType combination)
        {
            var anchorLoad = new LinearLoads
            {
                Z = Anchor.ZAnchorWall,
                F = combination == CombinationType.Sls ? Anchor.ReactionSlsAxialPerUnitLength : Anchor.ReactionUlsAxialPerUnitLength,
                Alpha = Anchor.Beta,
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Favorable
            };


            return anchorLoad;
        }

        /// <summary>
        /// Anchor load for free earth support at the current ZTopSheetPile, which the SLS search
        /// moves; the first pass later overwrites its Z with Za1.
        /// </summary>
        private ILinearLoads GetAnchorLoadAsLinearLoad(CombinationType combination)
        {
            var anchorLoad = new LinearLoads
            {
                Z = Wall.Geometry.ZTopSheetPile,
                Alpha = Anchor.Beta,
                F = combination == CombinationType.Uls ? Anchor.ReactionUlsAxialPerUnitLength : Anchor.ReactionSlsAxialPerUnitLength,
                Type = SoilLoadsType.Permanent,
                Nature = LoadsNature.Favorable
            };
             

            return anchorLoad;
        }

        private void OffsetRotationAndDisplacementDiagram(int iElementAnchor, List<IWallElement> listWallElement)
        {
            double x0 = listWallElement[iElementAnchor].TopResultsLevel.Rotation;
            double e0 = listWallElement[iElementAnchor].TopResultsLevel.E;
            double c = AnchorLevelResult - listWallElement.Last().BottomResultsLevel.Z;
            double zTop = listWallElement[0].TopResultsLevel.Z;
            double zBottom = listWallElement.Last().BottomResultsLevel.Z;
            double zRef = listWallElement.Last().BottomResultsLevel.Z;
            double dZ = 0d;

            foreach (IWallElement wallElement in listWallElement)
            {
                dZ = wallElement.TopResultsLevel.Z - zRef;
                wallElement.TopResultsLevel.Rotation = wallElement.TopResultsLevel.Rotation - x0;
                wallElement.TopResultsLevel.E =
                    wallElement.TopResultsLevel.E - (x0 / c) * dZ;


                dZ = wallElement.BottomResultsLevel.Z - zRef;
                wallElement.BottomResultsLevel.Rotation = wallElement.BottomResultsLevel.Rotation - x0;
                wallElement.BottomResultsLevel.E =
                    wallElement.BottomResultsLevel.E - (x0 / c) * dZ;
            }

            double e0New = listWallElement[0].TopResultsLevel.E;

            foreach (IWallElement wallElement in listWallElement)
            {
                wallElement.TopResultsLevel.E = wallElement.TopResultsLevel.E - (x0 / c) * dZ - e0New;
                wallElement.BottomResultsLevel.E = wallElement.BottomResultsLevel.E - (x0 / c) * dZ - e0New;
            }
        }

        /// <summary>
        /// Example: with an anchor wall level of 5 and a ground level of 4, the result is the
        /// ground level minus the offset.
        /// </summary>
        private double GetInitialLevelToVeCrossed()
        {
            return Math.Min(_draleliaScenario.TieRods.ZAnchorWall - Constants.DeltaLengthForLevelToBeCrossed1,
                Wall.FrontSideProperties.Soil.GroundLevel.Z0 - Constants.DeltaLengthForLevelToBeCrossed1);
        }

        /// <summary>
        /// For fixed earth support the anchor wall level of Anchor, without the offset, also bounds
        /// the result.
        /// </summary>
        private double GetInitialLevelToBeCrossedForFixedEarthSupport()
        {
            return Math.Min(GetInitialLevelToVeCrossed(), Anchor.ZAnchorWall);
        }


    }
}
