/*
 * Computes equilibrium for a wall held by one support (anchor, strut or tie rod head) with free
 * earth support, running the ULS combination and then the SLS combination over their own element
 * lists. Each pass generates elements with the global moment from the reference level as the value
 * brought to null. It then takes the support reaction from horizontal force equilibrium and sets
 * the toe values to zero. Finally it integrates upwards and offsets the rotation and displacement
 * diagrams from the element at the support level. A stopped calculation is kept in Error, and
 * level results are generated either way.
 */
using Common.Enums;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using System;
using Kernel.Dralelia.WallCase.ElementGeneration;
using System.Linq;
using Business.Dralelia;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase.ElementCalculation;
using System.Collections.Generic;
using Common.Extensions;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    public abstract class AbstractEurocodeSupportedWallCase : AbstractEurocodeMethodWallCase, IEurocodeSupportedWallCase
    {
        public AbstractEurocodeSupportedWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
        }

        public override void CalculateEquilibrium()
        {
            CalculateEquilibriumWithFreeEarthSupport();
        }

        /// <summary>
        /// These reactions belong to the latest pass, so the SLS pass overwrites the ULS values.
        /// </summary>
        protected override double SupportReactionHorizontal { get; set; }
        protected double SupportReactionVertical { get; set; }
        protected double SupportReactionAxial { get; set; }


        /// <summary>
        /// ULS runs before SLS inside one try, so a stop in the ULS pass skips the SLS pass;
        /// GenerateLevelResults sits outside the try and always runs.
        /// </summary>
        public void CalculateEquilibriumWithFreeEarthSupport()
        {
            try
            {
                GenerateCaseResultsElements();
                GetCalculationResults(WallResult, WallElementItems, PartialFactors);
                GetCalculationResults(SlsWallResult, SlsWallElementItems, SlsPartialFactors);


            }
            catch (DraleliaCalculationStoppedException e)
            {
                Error = e.Error;

            }
            GenerateLevelResults();

        }

        /// <summary>
        /// Fills the global equilibrium results of one combination, and partial factors are applied
        /// only when that combination is ULS.
        /// </summary>
        private void GetCalculationResults(IDraleliaCaseResult wallResult, List<IWallElement> wallElementItems, IDraleliaFactors partialFactors)
        {
            bool isSave = true;
            bool isPartialFactorApplied = wallResult.Combination == CombinationType.Uls;
            IGenerator stressGenerator = PrepareCalculation(wallElementItems, partialFactors, isPartialFactorApplied);
            // Only the ULS pass stores its generator, so the SLS pass leaves the ULS one in place.
            if (wallResult.Combination == CombinationType.Uls)
            {
                // The SLS generator stays local and is used only within its own pass.
                StressGenerator = stressGenerator;
            }
            
            wallElementItems = GenerateWallElementListToEnsureNullResultValue(stressGenerator,
                wallElementItems, null, n => n.GlobalMomentumFromReferenceLevel,
                n => n.BottomResultsLevel.Z, isSave);
            // Support level and inclination come from the anchor, strut or tie rods by project
            // type; for any other project type the values from an earlier pass remain.
            switch (_draleliaScenario.ProjectType)
            {
                case DraleliaProjectType.AnchoredWall:
                    SupportLevel = _draleliaScenario.Anchor.ZHeadWall;
                    SupportInclination = _draleliaScenario.Anchor.Beta;
                    break;
                case DraleliaProjectType.ProppedWall:
                    SupportLevel = _draleliaScenario.Strut.Z;
                    SupportInclination = _draleliaScenario.Strut.Alpha;
                    break;
                case DraleliaProjectType.HeadWallAndAnchorWall:
                    SupportLevel = _draleliaScenario.TieRods.ZHeadWall;
                    SupportInclination = _draleliaScenario.TieRods.Beta;
                    break;
            }

            SupportReactionHorizontal = GetAnchorReactionByHorizontalForceEquilibrium(wallElementItems);
            // Vertical and axial parts follow from the horizontal reaction and the inclination:
            // with H = -100 and 30°, vertical = 100 × tan 30° ≈ 57.7 and axial = 100 / cos 30° ≈
            // 115.5.
            SupportReactionVertical = -SupportReactionHorizontal * Math.Tan(SupportInclination.ToRadians());
            SupportReactionAxial = -SupportReactionHorizontal / Math.Cos(SupportInclination.ToRadians());

            




            var resultEquilibrium = wallResult.GlobalEquilibriumResults;

            if (wallResult.Combination == CombinationType.Sls)
            {
                // For SLS the stored Sf is forced to 1.
                resultEquilibrium.Sf = 1;
            }
            // The stored horizontal reaction has the opposite sign to SupportReactionHorizontal.
            resultEquilibrium.AnchorReactionHorizontal = -SupportReactionHorizontal;
            resultEquilibrium.AnchorReactionVertical = SupportReactionVertical;
            resultEquilibrium.AnchorReactionAxial = SupportReactionAxial;

            resultEquilibrium.Zp = wallElementItems.Last().BottomResultsLevel.Z;
            resultEquilibrium.T = Wall.FrontSideProperties.Soil.GroundLevel.Z0 - wallElementItems.Last().BottomResultsLevel.Z;
            // With free earth support the toe takes no shear, moment, rotation or displacement, so
            // these are zero before the upward calculation; T is the embedment below the front
            // ground level.
            resultEquilibrium.ShearFoot = 0d;
            resultEquilibrium.BendingFoot = 0d;
            resultEquilibrium.RotationFoot = 0d;
            resultEquilibrium.DisplacementFoot = 0d;
            resultEquilibrium.AxialLoadFoot = wallElementItems.Last().BottomResultsLevel.NEd;

            // Order matters: the support reaction is put on the elements before the upward
            // integration, and the diagram offset then uses the element found at the support
            // level.
            UpdateSupportReaction(SupportLevel, SupportReactionHorizontal, SupportReactionVertical, wallElementItems,
                resultEquilibrium);
            wallElementItems = CalculationUpwards(wallElementItems, resultEquilibrium);
            OffsetRotationAndDisplacementDiagramToReachNullDisplacementAtAnchorAndBottomLevel(GetElementWhereAnchorIsLocatedAtTopLevel(SupportLevel), wallElementItems);

            //Anchor ReactionPerUnitLength
            if (wallResult.Combination == CombinationType.Uls)
            {
                // Only the ULS axial reaction is written to the scenario's Anchor, whatever the
                // project type.
                _draleliaScenario.Anchor.ReactionUlsAxialPerUnitLength = SupportReactionAxial;
            }

            // Kranz results come only from the ULS pass of an anchored wall, using the anchor wall
            // level.
            if (wallResult.Combination == CombinationType.Uls && _draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall)
            {
                KranzResults = GetKranzResults(stressGenerator,
                    wallElementItems, null, WallDisplayType.HeadWall, partialFactors, resultEquilibrium, _draleliaScenario.Anchor.ZAnchorWall);
                wallResult.KranzResults = KranzResults;
            }
            
            var verticalEquilibrium = wallResult.VerticalEquilibriumResults;
            verticalEquilibrium = FillVerticalEquilibrium(verticalEquilibrium, wallElementItems);
        }
    }
}
