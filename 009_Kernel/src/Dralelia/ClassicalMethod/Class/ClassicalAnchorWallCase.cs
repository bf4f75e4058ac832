/*
 * Runs the classical-method equilibrium of the anchor wall, the wall that takes the pull of an
 * anchorage, and stores global and vertical equilibrium results in WallResult.
 * CalculateEquilibrium reads the anchorage from the scenario and sets LevelToBeCrossed, then takes
 * the free or the fixed earth support path. Each path builds the elements and adds the pull to
 * Wall.LinearLoads as a temporary linear load. It then grows the element list until a chosen
 * result is zero, fills the foot values and recomputes upwards. In a finally block it removes the
 * temporary load, and GenerateLevelResults runs in both outcomes. On the free path a two-pass loop
 * first finds the anchor level by moment balance and moves the pull there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Durability;
using Business.Durability.Anchor;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;
using Kernel.Dralelia.WallCase.ElementCalculation;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
   public class ClassicalAnchorWallCase : AbstractClassicalMethodWallCase, IClassicalAnchorWallCase
   {
        #region Constructors
        /// <summary>
        /// Moments are taken about the top of the sheet pile, which
        /// GetAnchorLevelByGlobalMomentumEquilibrium also uses as its reference level.
        /// </summary>
        public ClassicalAnchorWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase,
            WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            ReferenceLevelForMomentsCalculation = Wall.Geometry.ZTopSheetPile;
        }
        #endregion

        #region IClassicalAnchorWallCase Members

        /// <summary>
        /// Stays null until CalculateEquilibrium runs, and is left unset for project types other
        /// than the two handled there. Both support paths read it, so one of those two types must
        /// apply.
        /// </summary>
        public IAnchorage Anchor { get; private set; }

        /// <summary>
        /// Only the free earth support path sets this, in the first pass of
        /// CalculateAnchorWallFreeEarthSupport; the fixed path leaves it unchanged.
        /// </summary>
        public double AnchorLevelResult { get; private set; }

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
                    // The search must pass a level just below the lower of the pile top and the
                    // front ground level. For example, a pile top at 0 and ground at -2 put it
                    // just below -2.
                    LevelToBeCrossed = Math.Min(Wall.Geometry.ZTopSheetPile, Wall.FrontSideProperties.Soil.GroundLevel.Z0) - Constants.DeltaLengthForLevelToBeCrossed2;
                    CalculateEquilibriumWithFreeEarthSupport();
                    break;
                case EarthSupportType.Fixed:
                    // Fixed support also takes the given anchor level into the minimum. For
                    // example, top 0, ground -2 and anchor -3 put the level to cross just below
                    // -3.
                    LevelToBeCrossed = Math.Min(Wall.Geometry.ZTopSheetPile, Math.Min(Wall.FrontSideProperties.Soil.GroundLevel.Z0, Anchor.ZAnchorWall)) - Constants.DeltaLengthForLevelToBeCrossed2;
                    CalculateEquilibriumWithFixedEarthSupport();
                    break;
            }
        }

        private void CalculateEquilibriumWithFreeEarthSupport()
        {
            // Declared outside the try so the finally block can tell whether the pull was created
            // before an error.
            ILinearLoads anchorAsLinearLoad = null;
            try
            {
                GenerateCaseResultsElements();
                // The pull starts at the pile top. The first pass of
                // CalculateAnchorWallFreeEarthSupport moves this same load, found as the last
                // linear load, to the anchor level it computes.
                anchorAsLinearLoad = GetAnchorLoadAsLinearLoadOnTopLevelOfWWall();

                Wall.LinearLoads.Add(anchorAsLinearLoad);
                
                CalculateAnchorWallFreeEarthSupport();
                
                // A positive DeltaF lengthens the toe for the counter-reaction after the
                // zero-shear length has been found.
                if (_draleliaScenario.DeltaF > 0)
                {
                    WallElementItems = AddOverLengthForTheCounterReaction(ClassicalGlobalEquilibriumResults,
                                                                          StressGenerator, WallElementItems,
                                                                          DraleliaCalculationMethod.ClassicalMethod);
                }

                // Za1 is the computed anchor level, Zp the toe level, and T the embedded length
                // measured from the pile top down to the toe.
                ClassicalGlobalEquilibriumResults.Za1 = AnchorLevelResult;
                ClassicalGlobalEquilibriumResults.Zp = WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.Sf = _draleliaScenario.Factors.ClassicalSf;
                ClassicalGlobalEquilibriumResults.DeltaF = _draleliaScenario.DeltaF;

                // The reactions are read from the pull load. Only its level was changed, not its
                // force or angle.
                ClassicalGlobalEquilibriumResults.AnchorReactionAxial = anchorAsLinearLoad.F;
                ClassicalGlobalEquilibriumResults.AnchorReactionHorizontal = anchorAsLinearLoad.Fx;
                ClassicalGlobalEquilibriumResults.AnchorReactionVertical = anchorAsLinearLoad.Fy;

                ClassicalGlobalEquilibriumResults.T = Wall.Geometry.ZTopSheetPile -
                                                      WallElementItems.Last().BottomResultsLevel.Z;
                // With free earth support the foot carries no shear, moment, rotation or
                // displacement; only the axial load at the toe is kept.
                ClassicalGlobalEquilibriumResults.ShearFoot = 0;
                ClassicalGlobalEquilibriumResults.BendingFoot = 0;
                ClassicalGlobalEquilibriumResults.RotationFoot = 0;
                ClassicalGlobalEquilibriumResults.DisplacementFoot = 0;
                ClassicalGlobalEquilibriumResults.AxialLoadFoot = WallElementItems.Last().BottomResultsLevel.NEd;

                // Recomputes every element from the toe upwards, starting from the foot values set
                // above.
                WallElementItems = CalculationUpwards(WallElementItems, ClassicalGlobalEquilibriumResults);
                // The element at the anchor level gives the rotation that the offset below brings
                // back to zero.
                var offsetElementAnchor = GetElementWhereAnchorIsLocatedAtTopLevel(AnchorLevelResult);
                OffsetRotationAndDisplacementDiagram(offsetElementAnchor);
                ClassicalVerticalEquilibriumResults = FillVerticalEquilibrium(ClassicalVerticalEquilibriumResults,
                                                                              WallElementItems);
                WallResult.GlobalEquilibriumResults = ClassicalGlobalEquilibriumResults;
                WallResult.VerticalEquilibriumResults = ClassicalVerticalEquilibriumResults;
            }
            catch (DraleliaCalculationStoppedException exception)
            {
                // The error is kept on the case instead of being rethrown, and result fields set
                // before the stop stay as they were.
                Error = exception.Error;
            }
            finally
            {
                // Removes the anchor load added above.
                if (anchorAsLinearLoad != null)
                {
                    // Removes the last linear load, which relies on the pull still being the last
                    // entry of the list.
                    Wall.LinearLoads.Remove(Wall.LinearLoads[Wall.LinearLoads.Count - 1]);
                }
            }
            // Runs after both a successful and a stopped calculation.
            GenerateLevelResults();
        }

        private void CalculateAnchorWallFreeEarthSupport()
        {
            // Pass 1 solves with the pull at the pile top, then moves the pull to the balancing
            // level. Pass 2 solves again with the pull at that level.
            for (int iStep = 1; iStep <= 2; iStep++)
            {

                // Both flags are fixed, so the stress generator is always rebuilt in each pass.
                bool resultOnArea = true;
                bool neglectCohesionIfStressTensionNegative = false;
                if (resultOnArea)
                {
                    // Rebuilt in every pass because pass 2 sees the pull at its new level.
                    StressGenerator = PrepareCalculation(WallElementItems, 
                        PartialFactors,
                        neglectCohesionIfStressTensionNegative);
                }

                // Extends or trims the element list until the bottom shear VEd is zero, searching
                // on the bottom level of the last element.
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(
                    StressGenerator,
                    WallElementItems,
                    n => n.VEd,
                    n => n.BottomResultsLevel.VEd,
                    n => n.BottomResultsLevel.Z,
                    resultOnArea);

                if (iStep == 1)
                {
                    // Only the first pass finds the anchor level, from the global moment at the
                    // toe of this first solution.
                    AnchorLevelResult = GetAnchorLevelByGlobalMomentumEquilibrium();
                    var anchorAsLinearLoad = Wall.LinearLoads.Last();
                    anchorAsLinearLoad.Z = AnchorLevelResult;

                    // The shear below the pull does not depend on its level, so the second pass
                    // closes it at the first-pass toe again: the level to cross sits 0.01 above it.
                    LevelToBeCrossed = WallElementItems.Last().BottomResultsLevel.Z + Constants.DeltaLengthForLevelToBeCrossed1;
                }
            }
        }

        /// <summary>
        /// Finds the level where the horizontal component of the pull balances the global moment M
        /// of the last element about the pile top. For example, M = 300, an axial pull of 100 per
        /// unit length and Beta 0 give a length of -3, so the anchor sits 3 below the top. A zero
        /// pull or a Beta of 90 degrees makes the division by zero.
        /// </summary>
        private double GetAnchorLevelByGlobalMomentumEquilibrium()
        {
            var referenceLevel = Wall.Geometry.ZTopSheetPile;
            var semiAnchorLengthAxialMoment = WallElementItems.Last().GlobalMomentumFromReferenceLevel;
            var reactionHorizontal = Anchor.ReactionUlsAxialPerUnitLength;
            var angle = Anchor.Beta.ToRadians();
            var lengthFromWall = -semiAnchorLengthAxialMoment/(reactionHorizontal*Math.Cos(angle));
            return referenceLevel + lengthFromWall;
        }

        /// <summary>
        /// Shifts the rotations and displacements so that the rotation at the top of the anchor
        /// element becomes zero. Each rotation loses that rotation, and each displacement loses
        /// rotation/toeLength times its height above the toe. For example, anchor -2 and toe -8
        /// give toeLength 6, so with rotation 0.003 a point 3 above the toe loses 0.0015. The
        /// second loop then takes one common amount from every displacement, based on the top
        /// displacement of the first element.
        /// </summary>
        private void OffsetRotationAndDisplacementDiagram(int iElementAnchor)
        {
            var wallTopRotation = WallElementItems[iElementAnchor].TopResultsLevel.Rotation;
            var toeLength = AnchorLevelResult - WallElementItems.Last().BottomResultsLevel.Z;
            var referenceLevel = WallElementItems.Last().BottomResultsLevel.Z;
            
            double levelToReferenceLevelDistance = 0;
            foreach (var element in WallElementItems)
            {
                levelToReferenceLevelDistance = element.TopResultsLevel.Z - referenceLevel;
                element.TopResultsLevel.Rotation = element.TopResultsLevel.Rotation - wallTopRotation;
                element.TopResultsLevel.E = element.TopResultsLevel.E - (wallTopRotation/toeLength)*levelToReferenceLevelDistance;

                levelToReferenceLevelDistance = element.BottomResultsLevel.Z - referenceLevel;
                element.BottomResultsLevel.Rotation = element.BottomResultsLevel.Rotation - wallTopRotation;
                element.BottomResultsLevel.E = element.BottomResultsLevel.E - (wallTopRotation / toeLength) * levelToReferenceLevelDistance;
            }
            var wallTopDisplacementNewValue = WallElementItems[0].TopResultsLevel.E;
            foreach (var element in WallElementItems)
            {
                element.TopResultsLevel.E = element.TopResultsLevel.E - (wallTopRotation / toeLength) * levelToReferenceLevelDistance - wallTopDisplacementNewValue;
                element.BottomResultsLevel.E = element.BottomResultsLevel.E - (wallTopRotation / toeLength) * levelToReferenceLevelDistance - wallTopDisplacementNewValue;
            }

        }

        /// <summary>
        /// Keeps the anchor at its given level and grows the element list until the global moment
        /// at the bottom is zero. The remaining bottom shear becomes the counter-reaction Ch at the
        /// foot.
        /// </summary>
        private void CalculateEquilibriumWithFixedEarthSupport()
        {
            ILinearLoads anchorReactionAsLinearLoad = null;
            try
            {
                GenerateCaseResultsElements();
                anchorReactionAsLinearLoad = GetAnchorReactionAsLinearLoad();
                
                // As in the free support case, this added anchor load is removed at the end.
                Wall.LinearLoads.Add(anchorReactionAsLinearLoad);

                bool resultOnArea = true;
                bool neglectCohesionIfStressTensionNegative = false;
                if (resultOnArea)
                {
                    StressGenerator = PrepareCalculation(WallElementItems, 
                        PartialFactors,
                        neglectCohesionIfStressTensionNegative);
                }

                // The search here runs on the top level of the element, unlike the bottom-level
                // search of the free path.
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(
                    StressGenerator,
                    WallElementItems,
                    n => n.GlobalMomentumAtBottomLevel,
                    n => n.BottomResultsLevel.GlobalMomentumAtBottomLevel,
                    n => n.TopResultsLevel.Z,
                    resultOnArea);

                if (_draleliaScenario.DeltaF > 0)
                {
                    WallElementItems = AddOverLengthForTheCounterReaction(ClassicalGlobalEquilibriumResults,
                                                                          StressGenerator, WallElementItems,
                                                                          DraleliaCalculationMethod.ClassicalMethod);
                }

                // The fixed path uses GammaPb as the safety factor where the free path uses
                // ClassicalSf.
                ClassicalGlobalEquilibriumResults.Sf = _draleliaScenario.Factors.GammaPb;
                ClassicalGlobalEquilibriumResults.DeltaF = _draleliaScenario.DeltaF;

                ClassicalGlobalEquilibriumResults.AnchorReactionAxial = anchorReactionAsLinearLoad.F;
                ClassicalGlobalEquilibriumResults.AnchorReactionHorizontal = anchorReactionAsLinearLoad.Fx;
                ClassicalGlobalEquilibriumResults.AnchorReactionVertical = anchorReactionAsLinearLoad.Fy;

                ClassicalGlobalEquilibriumResults.T = Wall.Geometry.ZTopSheetPile -
                                                      WallElementItems.Last().BottomResultsLevel.Z;
                // Ch is the bottom shear left once the moment is zero, and Zc is its level; it is
                // also reported as the foot shear.
                ClassicalGlobalEquilibriumResults.Ch = WallElementItems.Last().BottomResultsLevel.VEd;
                ClassicalGlobalEquilibriumResults.Zc = WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.ShearFoot = ClassicalGlobalEquilibriumResults.Ch;
                ClassicalGlobalEquilibriumResults.BendingFoot = 0;
                ClassicalGlobalEquilibriumResults.RotationFoot = 0;
                ClassicalGlobalEquilibriumResults.DisplacementFoot = 0;
                ClassicalGlobalEquilibriumResults.AxialLoadFoot = WallElementItems.Last().BottomResultsLevel.NEd;

                WallElementItems = CalculationUpwards(WallElementItems, ClassicalGlobalEquilibriumResults);

                // After the sign flip a negative Ch stops the calculation; the catch below stores
                // the error.
                ClassicalGlobalEquilibriumResults.Ch = -ClassicalGlobalEquilibriumResults.Ch;
                if (ClassicalGlobalEquilibriumResults.Ch<0)
                {
                    throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.AnchorIsTooHightSoAbsorbCompletelyTheBlockPropping);
                }
                ClassicalVerticalEquilibriumResults = FillVerticalEquilibrium(ClassicalVerticalEquilibriumResults,
                                                                              WallElementItems);
                // The passive soil of the last element's right-hand soil gives the vertical part
                // RvdCh of Ch, which is added to RvdTotal.
                var passiveDeltaPhi = WallElementItems.Last().RightSoilElement.SoilLayer.StaticPassive.DeltaPhi.ToRadians();
                var passivePhi = WallElementItems.Last().RightSoilElement.SoilLayer.PhiD;

                ClassicalVerticalEquilibriumResults.RvdCh = ClassicalGlobalEquilibriumResults.Ch * Math.Tan(passiveDeltaPhi * passivePhi);
                ClassicalVerticalEquilibriumResults.RvdTotal = ClassicalVerticalEquilibriumResults.RvdTotal + ClassicalVerticalEquilibriumResults.RvdCh;

                WallResult.GlobalEquilibriumResults = ClassicalGlobalEquilibriumResults;
                WallResult.VerticalEquilibriumResults = ClassicalVerticalEquilibriumResults;
            }
            catch (DraleliaCalculationStoppedException exception)
            {
                Error = exception.Error;
            }
            finally
            {
                // Removes the pull by reference, so its position in the list does not matter.
                Wall.LinearLoads.Remove(anchorReactionAsLinearLoad);
            }
            GenerateLevelResults();
        }

        
        /// <summary>
        /// the anchor force direction is positive from left to right if alpha is positive and positif z up
        /// the force per unit length assumed to be constant along Z
        /// </summary>
        private ILinearLoads GetAnchorReactionAsLinearLoad()
        {
            // The pull acts at the given level on the anchor wall with the anchorage's axial ULS
            // reaction and angle.
            var anchorAsLinearLoad = new LinearLoads();
            anchorAsLinearLoad.Z = Anchor.ZAnchorWall;
            anchorAsLinearLoad.F = Anchor.ReactionUlsAxialPerUnitLength;
            anchorAsLinearLoad.Alpha = Anchor.Beta;
            anchorAsLinearLoad.Type = SoilLoadsType.Permanent;
            anchorAsLinearLoad.Nature = LoadsNature.Unfavorable;
            return anchorAsLinearLoad;
        }

        
        /// <summary>
        /// Same load as GetAnchorReactionAsLinearLoad except that it sits at the pile top. That
        /// level holds only until the first free-support pass moves it.
        /// </summary>
        private ILinearLoads GetAnchorLoadAsLinearLoadOnTopLevelOfWWall()
        {
            var anchorAsLinearLoad = new LinearLoads();
            anchorAsLinearLoad.Z = Wall.Geometry.ZTopSheetPile;
            anchorAsLinearLoad.Alpha = Anchor.Beta;
            anchorAsLinearLoad.F = Anchor.ReactionUlsAxialPerUnitLength;
            anchorAsLinearLoad.Type = SoilLoadsType.Permanent;
            anchorAsLinearLoad.Nature = LoadsNature.Unfavorable;
            return anchorAsLinearLoad;
        }
        #endregion
   }
}
