/*
 * Computes the classical-method equilibrium of a wall held by one support near its top (anchor,
 * strut or tie rods), using a free or a fixed earth-support scheme depending on the wall. Both
 * schemes build the result elements and a stress generator, then rebuild the element list through
 * GenerateWallElementListToEnsureNullResultValue with a chosen quantity. From that list they
 * derive the support reaction, set it on the top of the element holding the support level, and run
 * downward, upward and displacement-offset passes. The support-reaction properties and
 * ReferenceLevelForMomentsCalculation carry state between these steps, so the steps must keep the
 * order shown.
 */
using System;
using System.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase.ElementCalculation;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
    /// <summary>
    /// Shared base for supported-wall cases; subclasses such as the anchored case only forward
    /// constructor arguments, so all equilibrium logic lives here.
    /// </summary>
    public abstract class AbstractClassicalSupportedWallCase
        : AbstractClassicalMethodWallCase
          , IAbstractClassicalSupportedWallCase
    {
        /// <summary>
        /// The reference level is the tie-rod head level for head-wall-and-anchor-wall projects and
        /// the anchor head level for anchored walls; every other project type falls through to the
        /// strut level, so the strut must be readable even when it is not the support.
        /// </summary>
        public AbstractClassicalSupportedWallCase(IDraleliaScenario draleliaScenario,
                                                  IWall wall,
                                                  DraleliaResultCase resultCase,
                                                  WallDisplayType wallType,
                                                  double maximumAllowedLength)
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
            ReferenceLevelForMomentsCalculation = _draleliaScenario.IsProjectTypeHeadWallAndAnchorWall
                                                      ? _draleliaScenario.TieRods.ZHeadWall
                                                      : _draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall ? _draleliaScenario.Anchor.ZHeadWall : _draleliaScenario.Strut.Z;
        }

        /// <summary>
        /// Only Free and Fixed are handled; any other EarthSupport value leaves results, Error and
        /// level results untouched.
        /// </summary>
        public override void CalculateEquilibrium()
        {
            switch (Wall.EarthSupport)
            {
                case EarthSupportType.Free:
                    CalculateEquilibriumWithFreeEarthSupport();
                    break;
                case EarthSupportType.Fixed:
                    CalculateEquilibriumWithFixedEarthSupport();
                    break;
            }
        }

        /// <summary>
        /// Horizontal reaction at the support; the vertical and axial reactions below are derived
        /// from it and the support inclination, so they must be set after it.
        /// </summary>
        protected double SupportReactionHorizontal
        {
            get; set;
        }

        protected double SupportReactionVertical
        {
            get; set;
        }

        protected double SupportReactionAxial
        {
            get; set;
        }

        // Calculation de la réaction de l'appui
        protected double GetAnchorReactionByHorizontalForceEquilibrium()
        {
            // The support must balance every element's horizontal resultant, so the reaction is
            // the negated sum; e.g. resultants 30 and -10 give a reaction of -20, and an empty
            // element list gives 0.
            var fTotalResultantHorizontalForce = 0.0;
            foreach (var element in WallElementItems)
            {
                fTotalResultantHorizontalForce += element.ResultantHorizontalForce;
            }
            return -fTotalResultantHorizontalForce;
        }

        #region CalculateEquilibriumWithFreeEarthSupport

        /// <summary>
        /// Free earth support: the element list is sized from the global moment about the reference
        /// level, and the reaction comes from horizontal force equilibrium alone, so no shear is
        /// carried at the foot.
        /// </summary>
        public void CalculateEquilibriumWithFreeEarthSupport()
        {
            try
            {
                GenerateCaseResultsElements();

                var considerLateralOffset = true;
                var generateVirtualWallList = false;
                if (considerLateralOffset)
                {
                    // The stress generator built here is reused by the element-list rebuild that
                    // follows and by the extension step when DeltaF is positive.
                    StressGenerator = PrepareCalculation(WallElementItems, PartialFactors, generateVirtualWallList);
                }

                // With no first selector, the list is rebuilt on the global moment about
                // ReferenceLevelForMomentsCalculation and on the bottom level of each element.
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(StressGenerator,
                                                                                  WallElementItems,
                                                                                  null,
                                                                                  n => n.GlobalMomentumFromReferenceLevel,
                                                                                  n => n.BottomResultsLevel.Z,
                                                                                  considerLateralOffset);

                // Starts from the scenario's factor; it is replaced below only when DeltaF is
                // positive.
                ClassicalGlobalEquilibriumResults.Sf = _draleliaScenario.Factors.ClassicalSf;

                // Ajout des murs nécessaires en cas de poussée différentielle
                if (_draleliaScenario.DeltaF > 0.0)
                {
                    // A positive DeltaF extends the wall below the length already found, then
                    // recomputes the passive-pressure factor that restores moment equilibrium
                    // about the reference level.
                    this.AddMoreWallElementsToEnsureOverLength(StressGenerator,
                                                               WallElementItems,
                                                               _draleliaScenario.DeltaF,
                                                               true,
                                                               true);
                    ClassicalGlobalEquilibriumResults.Sf = GetNewSfOnPassiveEarthPressureToEnsureMomentEquilibrium(WallElementItems,
                                                                                                                   ReferenceLevelForMomentsCalculation);

                    // Writes the new factor back into the shared scenario, so anything that later
                    // reads Factors.ClassicalSf from this scenario sees the adjusted value.
                    _draleliaScenario.Factors.ClassicalSf = ClassicalGlobalEquilibriumResults.Sf;

                    considerLateralOffset = true;
                    generateVirtualWallList = false;
                    if (considerLateralOffset)
                    {
                        // The generator is rebuilt because the element list has changed, and the
                        // list is then regenerated with the same selectors as the first pass.
                        StressGenerator = PrepareCalculation(WallElementItems, PartialFactors, generateVirtualWallList);
                    }

                    WallElementItems = GenerateWallElementListToEnsureNullResultValue(StressGenerator,
                                                                                      WallElementItems,
                                                                                      null,
                                                                                      n => n.GlobalMomentumFromReferenceLevel,
                                                                                      n => n.BottomResultsLevel.Z,
                                                                                      considerLateralOffset);
                }

                // Level and inclination depend on project type; both are needed before the
                // reactions because the inclination splits the horizontal reaction.
                SupportLevel = GetSupportLevel(_draleliaScenario.ProjectType);

                SupportInclination = GetSupportInclination(_draleliaScenario.ProjectType);

                SupportReactionHorizontal = GetAnchorReactionByHorizontalForceEquilibrium();
                // Inclination is in degrees; e.g. a horizontal reaction of -100 at 30° gives a
                // vertical reaction of 100·tan 30° ≈ 57.7 and an axial reaction of 100/cos 30° ≈
                // 115.5.
                SupportReactionVertical = -SupportReactionHorizontal *
                                          Math.Tan(SupportInclination.ToRadians());
                SupportReactionAxial = -SupportReactionHorizontal /
                                       Math.Cos(SupportInclination.ToRadians());

                // These stored values are the element-side forces; the horizontal one is
                // overwritten further down with the opposite sign.
                ClassicalGlobalEquilibriumResults.AnchorReactionHorizontal = SupportReactionHorizontal;
                ClassicalGlobalEquilibriumResults.AnchorReactionVertical = SupportReactionVertical;
                ClassicalGlobalEquilibriumResults.AnchorReactionAxial = SupportReactionAxial;

                // Recherche de l'élément où se situe l'appui
                var fAnchorElementIndex = GetElementWhereAnchorIsLocatedAtTopLevel(SupportLevel);

                // Initialisation des réactions d'appui de l'élément
                WallElementItems[fAnchorElementIndex]
                    .TopResultsLevel.ExternalHorizontalLinearForce = SupportReactionHorizontal;
                // Only the top level of the support's element gets the reaction, so the downward
                // pass starts from it.
                WallElementItems[fAnchorElementIndex].TopResultsLevel.ExternalVerticalLinearForce =
                    SupportReactionVertical;

                // Calcul vers le bas
                WallElementItems[fAnchorElementIndex].CalculateDownwards(ReferenceLevelForMomentsCalculation);
                // Continues the downward pass element by element below the support; elements above
                // the support index are not visited by this loop.
                for (var i = fAnchorElementIndex + 1; i < WallElementItems.Count; i++)
                {
                    WallElementItems[i].CalculateDownwards(ReferenceLevelForMomentsCalculation);
                }

                // Forces in and moment in the anchor connection
                ClassicalGlobalEquilibriumResults.AnchorReactionHorizontal = -SupportReactionHorizontal;
                ClassicalGlobalEquilibriumResults.DeltaF = _draleliaScenario.DeltaF;
                // T is the embedment depth below the front ground level; e.g. a ground level of 0
                // and a bottom at -6 give T = 6.
                ClassicalGlobalEquilibriumResults.Zp = WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.T = Wall.FrontSideProperties.Soil.GroundLevel.Z0 -
                                                      WallElementItems.Last().BottomResultsLevel.Z;
                //No need to calculate a real value since this is a free support
                ClassicalGlobalEquilibriumResults.ShearFoot = 0.0;
                // With a free foot, only the axial load is taken from the bottom level and the
                // other foot values stay zero.
                ClassicalGlobalEquilibriumResults.BendingFoot = 0.0;
                ClassicalGlobalEquilibriumResults.RotationFoot = 0.0;
                ClassicalGlobalEquilibriumResults.DisplacementFoot = 0.0;
                ClassicalGlobalEquilibriumResults.AxialLoadFoot = WallElementItems.Last().BottomResultsLevel.NEd;

                // The upward pass needs the filled global results, so it must run after them.
                WallElementItems = CalculationUpwards(WallElementItems, ClassicalGlobalEquilibriumResults);

                // Shifts the rotation and displacement diagrams so the support element and the
                // bottom level end with zero displacement.
                OffsetRotationAndDisplacementDiagramToReachNullDisplacementAtAnchorAndBottomLevel
                    (fAnchorElementIndex, WallElementItems);

                // Vertical equilibrium uses the element list after both the upward pass and the
                // offset.
                ClassicalVerticalEquilibriumResults = FillVerticalEquilibrium(ClassicalVerticalEquilibriumResults, WallElementItems);

                // Results are attached only when no stop exception occurred before this point.
                WallResult.GlobalEquilibriumResults = ClassicalGlobalEquilibriumResults;
                WallResult.VerticalEquilibriumResults = ClassicalVerticalEquilibriumResults;
            }
            catch (DraleliaCalculationStoppedException calculationStoppedException)
            {
                // A stopped calculation keeps its error and skips the rest of the try block, but
                // level results are still generated below.
                Error = calculationStoppedException.Error;
            }

            GenerateLevelResults();
        }

        /// <summary>
        /// A propped wall uses the strut's Alpha with its sign reversed; project types not listed
        /// get 0, giving a purely horizontal reaction.
        /// </summary>
        private double GetSupportInclination(DraleliaProjectType projectType)
        {
            var supportInclination = 0.0;
            switch (projectType)
            {
                case DraleliaProjectType.AnchoredWall:
                    supportInclination = _draleliaScenario.Anchor.Beta;
                    break;
                case DraleliaProjectType.ProppedWall:
                    supportInclination = -_draleliaScenario.Strut.Alpha;
                    break;
                case DraleliaProjectType.HeadWallAndAnchorWall:
                    supportInclination = _draleliaScenario.TieRods.Beta;
                    break;
            }
            return supportInclination;
        }

        /// <summary>
        /// Project types not listed give level 0, which then decides which element receives the
        /// reaction.
        /// </summary>
        private double GetSupportLevel(DraleliaProjectType projectType)
        {
            var supportLevel = 0.0;
            switch (projectType)
            {
                case DraleliaProjectType.AnchoredWall:
                    supportLevel = _draleliaScenario.Anchor.ZHeadWall;
                    break;
                case DraleliaProjectType.ProppedWall:
                    supportLevel = _draleliaScenario.Strut.Z;
                    break;
                case DraleliaProjectType.HeadWallAndAnchorWall:
                    supportLevel = _draleliaScenario.TieRods.ZHeadWall;
                    break;
            }
            return supportLevel;
        }

        #endregion

        #region CalculateEquilibriumWithFixedEarthSupport

        /// <summary>
        /// Fixed earth support: the list is sized where the differential horizontal pressure
        /// vanishes, the reaction comes from moment equilibrium about the wall bottom, and the
        /// remaining horizontal force becomes shear at the foot.
        /// </summary>
        public void CalculateEquilibriumWithFixedEarthSupport()
        {
            try
            {
                GenerateCaseResultsElements();

                // Re-set here because a free-support run may have used another level; a propped
                // wall keeps the value from the constructor.
                if (_draleliaScenario.IsProjectTypeHeadWallAndAnchorWall)
                {
                    ReferenceLevelForMomentsCalculation = _draleliaScenario.TieRods.ZHeadWall;
                }
                else if (_draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall)
                {
                    ReferenceLevelForMomentsCalculation = _draleliaScenario.Anchor.ZHeadWall;
                }

                var considerLateralOffset = true;
                var generateVirtualWallList = false;
                if (considerLateralOffset)
                {
                    StressGenerator = PrepareCalculation(WallElementItems, PartialFactors, generateVirtualWallList);
                }

                // This first rebuild uses the differential horizontal pressure, both per element
                // and at each bottom level.
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(StressGenerator,
                                                                                  WallElementItems,
                                                                                  n => n.DifferentialHorizontalPressure,
                                                                                  n => n.BottomResultsLevel
                                                                                           .DifferentialHorizontalPressure,
                                                                                  n => n.BottomResultsLevel.Z,
                                                                                  considerLateralOffset);

                // Records the bottom level reached by the pressure criterion, before the second
                // rebuild can change the list.
                ClassicalGlobalEquilibriumResults.Z0 = WallElementItems.Last().BottomResultsLevel.Z;

                SupportLevel = GetSupportLevel(_draleliaScenario.ProjectType);

                SupportInclination = GetSupportInclination(_draleliaScenario.ProjectType);

                // The moment about the wall bottom must already be known from the rebuilt list, so
                // this call follows the rebuild.
                SupportReactionHorizontal = GetAnchorReactionByGlobalMomentEquilibrium(SupportLevel);
                SupportReactionVertical = -SupportReactionHorizontal *
                                          Math.Tan(SupportInclination.ToRadians());
                SupportReactionAxial = -SupportReactionHorizontal /
                                       Math.Cos(SupportInclination.ToRadians());

                // Unlike the free path, the connection force is stored negated at once and is not
                // overwritten later.
                ClassicalGlobalEquilibriumResults.AnchorReactionHorizontal = -SupportReactionHorizontal;
                ClassicalGlobalEquilibriumResults.AnchorReactionVertical = SupportReactionVertical;
                ClassicalGlobalEquilibriumResults.AnchorReactionAxial = SupportReactionAxial;

                // Recherche de l'élément où se situe l'appui
                var fAnchorElementIndex = GetElementWhereAnchorIsLocatedAtTopLevel(SupportLevel);

                // Initialisation des réactions d'appui de l'élément
                WallElementItems[fAnchorElementIndex]
                    .TopResultsLevel.ExternalHorizontalLinearForce = SupportReactionHorizontal;
                WallElementItems[fAnchorElementIndex].TopResultsLevel.ExternalVerticalLinearForce =
                    SupportReactionVertical;

                // Calcul vers le bas
                WallElementItems[fAnchorElementIndex].CalculateDownwards(ReferenceLevelForMomentsCalculation);
                for (var i = fAnchorElementIndex + 1; i < WallElementItems.Count; i++)
                {
                    WallElementItems[i].CalculateDownwards(ReferenceLevelForMomentsCalculation);
                }
                // Calcul des critères de l'appui au pied
                /*
                13. Design example according to Eurocode 7
                Design example 13.3.3  
                Point B
                Il faut noter que la résultante normale au pied est verticale. 
                La situation est donc identique à celle prévalant en tête de mur avec les hypothèses mentionnées au §8.5.1.1.  
                Les critères de l'appui au pied peuvent donc être calculés par :
                - VEd = Rx (Ancrage.Rhd)
                - NEd = 0.0
                - MEd = 0.0
                */
                WallElementItems.Last().BottomResultsLevel.VEd = GetShearPointB();

                // Moments are now taken about the wall's bottom level
                ReferenceLevelForMomentsCalculation = WallElementItems.Last().BottomResultsLevel.Z;
                // Moments are reset so that the second rebuild accumulates them from zero about
                // the new bottom reference level.
                foreach (var element in WallElementItems)
                {
                    element.DeltaGlobalMomentum = 0.0;
                    element.GlobalMomentumFromReferenceLevel = 0.0;
                    element.BottomResultsLevel.GlobalMomentumAtBottomLevel = 0.0;
                }

                // With the lateral offset off, the rebuild reuses the stress generator prepared
                // above without preparing a new one.
                considerLateralOffset = false;
                generateVirtualWallList = false;

                //Calculation downwards at the wall's bottom, use updated or not virtual walls depending on the considerLateralOffset value
                WallElementItems = GenerateWallElementListToEnsureNullResultValue(StressGenerator,
                                                                                  WallElementItems,
                                                                                  n => n.GlobalMomentumAtBottomLevel,
                                                                                  n => n.BottomResultsLevel
                                                                                           .GlobalMomentumAtBottomLevel,
                                                                                  n => n.BottomResultsLevel.Z,
                                                                                  considerLateralOffset);

                // Read after the second rebuild, which may have changed the last element and its
                // shear.
                ClassicalGlobalEquilibriumResults.ShearFoot = WallElementItems.Last().BottomResultsLevel.VEd;
                ClassicalGlobalEquilibriumResults.BendingFoot = 0.0;
                ClassicalGlobalEquilibriumResults.RotationFoot = 0.0;
                ClassicalGlobalEquilibriumResults.DisplacementFoot = 0.0;
                ClassicalGlobalEquilibriumResults.AxialLoadFoot = WallElementItems.Last().BottomResultsLevel.NEd;
                // Zc and Zp both record the final bottom level, and T is the embedment below the
                // front ground level.
                ClassicalGlobalEquilibriumResults.Zc = WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.T =
                    Wall.FrontSideProperties.Soil.GroundLevel.Z0 - WallElementItems.Last().BottomResultsLevel.Z;
                ClassicalGlobalEquilibriumResults.Sf = _draleliaScenario.Factors.ClassicalSf;
                ClassicalGlobalEquilibriumResults.DeltaF = _draleliaScenario.DeltaF;
                ClassicalGlobalEquilibriumResults.Zp = WallElementItems.Last().BottomResultsLevel.Z;
                // Ch is the counter-force at the foot, the negated foot shear.
                ClassicalGlobalEquilibriumResults.Ch = -WallElementItems.Last().BottomResultsLevel.VEd;

                // The upward pass uses the global results filled just above, including Ch.
                WallElementItems = CalculationUpwards(WallElementItems, ClassicalGlobalEquilibriumResults);

                // Displacement is brought to zero at the support element and at the bottom, as in
                // the free path.
                OffsetRotationAndDisplacementDiagramToReachNullDisplacementAtAnchorAndBottomLevel(
                    fAnchorElementIndex,
                    WallElementItems);

                // The passive soil at the foot adds a vertical share of Ch on top of this.
                ClassicalVerticalEquilibriumResults = FillVerticalEquilibrium
                    (ClassicalVerticalEquilibriumResults, WallElementItems);

                // Résultats dans le sol
                var fRightPassiveReactionAngle = (WallElementItems.Last().RightSoilElement.SoilLayer.StaticPassive.DeltaPhi *
                                                  WallElementItems.Last().RightSoilElement.SoilLayer.PhiD).ToRadians();
                // The angle is the last element's right-side passive DeltaPhi times its PhiD, in
                // degrees; e.g. 0.5 × 30° = 15° and Ch = 50 give RvdCh ≈ 50 × 0.268 ≈ 13.4.
                ClassicalVerticalEquilibriumResults.RvdCh = ClassicalGlobalEquilibriumResults.Ch *
                                                            Math.Tan(fRightPassiveReactionAngle);
                // Adds onto the total already filled by FillVerticalEquilibrium.
                ClassicalVerticalEquilibriumResults.RvdTotal += ClassicalVerticalEquilibriumResults.RvdCh;

                WallResult.GlobalEquilibriumResults = ClassicalGlobalEquilibriumResults;
                WallResult.VerticalEquilibriumResults = ClassicalVerticalEquilibriumResults;
            }
            catch (DraleliaCalculationStoppedException calculationStoppedException)
            {
                // Keeps the stopping error; level results are still generated after the catch.
                Error = calculationStoppedException.Error;
            }

            GenerateLevelResults();
        }

        /// <summary>
        /// Shear at the foot is whatever horizontal force the support does not balance; e.g.
        /// resultants summing to 80 with a support reaction of -60 leave 20.
        /// </summary>
        private double GetShearPointB()
        {
            var fTotalResultantHorizontalForce = 0.0;
            foreach (var element in WallElementItems)
            {
                fTotalResultantHorizontalForce += element.ResultantHorizontalForce;
            }
            return fTotalResultantHorizontalForce + SupportReactionHorizontal;
        }

        /// <summary>
        /// Takes the moment of each element's horizontal resultant about the wall bottom, then
        /// divides by the support's lever arm; e.g. a force of 100 at level -4 with the bottom at
        /// -10 gives 600, and a support at 0 gives a reaction of -600/10 = -60.
        /// </summary>
        private double GetAnchorReactionByGlobalMomentEquilibrium(double supportLevel)
        {
            double fGlobalMomentumAtBottomPosition = 0.0;
            var fBottomPositionOfWall = WallElementItems[WallElementItems.Count - 1].BottomResultsLevel.Z;
            foreach (var element in WallElementItems)
            {
                fGlobalMomentumAtBottomPosition += element.ResultantHorizontalForce *
                                                   (element.ResultantHorizontalForceLevel - fBottomPositionOfWall);
            }
            return -fGlobalMomentumAtBottomPosition / (supportLevel - fBottomPositionOfWall);
        }

        #endregion
    }
}
