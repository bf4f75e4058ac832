/*
 * Runs two classical wall cases in a fixed order for a head wall tied to an anchor wall. The head
 * wall is solved first as an anchored wall. Its horizontal anchor reaction is turned into an axial
 * pull per unit length and written into the scenario's TieRods. The anchor wall case then reads
 * that pull, because ClassicalAnchorWallCase takes TieRods as its anchorage for this project type.
 * WallResult holds the head wall result and SecondWallResult the anchor wall result.
 */
using System;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.ClassicalMethod.Class
{
   public class ClassicalHeadWallAndAnchorWallCase : AbstractClassicalMethodWallCase, IClassicalHeadWallAndAnchorWallCase
   {
        #region Protected Fields

        /// <summary>
        /// Solved first; its global results give the anchor reaction.
        /// </summary>
        protected IClassicalAnchoredWallCase _anchoredWallCase;
        /// <summary>
        /// Solved second, using the tie-rod reaction written into the scenario.
        /// </summary>
        protected IClassicalAnchorWallCase _anchorWallCase;

        #endregion

        #region Constructors

        /// <summary>
        /// The base case gets no wall, because each inner case holds its own. The head wall level
        /// of TieRods is copied into Anchor before the inner cases are built.
        /// </summary>
        public ClassicalHeadWallAndAnchorWallCase(IDraleliaScenario draleliaScenario, DraleliaResultCase resultCase,
            WallDisplayType wallType, double maximumAllowedLength)
            : base(draleliaScenario, null, resultCase, wallType, maximumAllowedLength)
        {
            _draleliaScenario.Anchor.ZHeadWall = _draleliaScenario.TieRods.ZHeadWall;
            _anchoredWallCase = new ClassicalAnchoredWallCase(draleliaScenario, draleliaScenario.HeadWall, resultCase, wallType, maximumAllowedLength);
            _anchorWallCase = new ClassicalAnchorWallCase(draleliaScenario, draleliaScenario.AnchorWall, resultCase, wallType, maximumAllowedLength);
        }

        #endregion

        #region ClassicalHeadWallAndAnchorWallCase Members

        public IDraleliaCaseResult SecondWallResult { get; protected set; }

        public override void CalculateEquilibrium()
        {
            _anchoredWallCase.CalculateEquilibrium();
            WallResult = _anchoredWallCase.WallResult;

            // Picks the angle by project type: Anchor.Beta for an anchored wall, Strut.Alpha for a
            // propped wall, and TieRods.Beta otherwise.
            var tieRodsAngleInDegree = _draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall ?
                _draleliaScenario.Anchor.Beta : _draleliaScenario.ProjectType == DraleliaProjectType.ProppedWall ? _draleliaScenario.Strut.Alpha : _draleliaScenario.TieRods.Beta;
            // Example: horizontal reaction 100 and angle 60 degrees give 200 per unit length
            // applied to the anchor wall.
            var tieRodsReactionNormaleToWall = WallResult.GlobalEquilibriumResults.AnchorReactionHorizontal / 
                                               Math.Cos((tieRodsAngleInDegree).ToRadians());

            // This write must come before the anchor wall case runs, because that case reads the
            // value as its pull.
            _draleliaScenario.TieRods.ReactionUlsAxialPerUnitLength = tieRodsReactionNormaleToWall;
            _anchorWallCase.CalculateEquilibrium();
            SecondWallResult = _anchorWallCase.WallResult;
        }

        #endregion
    }
}
