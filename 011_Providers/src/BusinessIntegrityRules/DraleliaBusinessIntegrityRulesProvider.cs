/*
 * Prepares a Dralelia project for calculation by normalizing scenario settings and filling derived
 * soil data in place. CheckProject sets the wall display type from the project type, then hands
 * the current scenario to CheckScenario. CheckScenario adjusts the tie rod angle and earth
 * support, sets Caquot load levels through CheckSoils, and fills the soils through the injected
 * provider for each wall the project has. When seismic calculation is on, GetSeismicThetas stores
 * scenario-wide theta maxima and FillSoilsSeismic writes per-layer thetas and coefficients; errors
 * are collected so every side is processed before a DraleliaCalculationStoppedException is thrown.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Dralelia;
using Business.Shared.Interface;

using Common.Enums;
using Common.Utils;

using Kernel.Dralelia.Shared;
using Kernel.Dralelia.Utils;

namespace Providers.BusinessIntegrityRules
{
    /// <summary>
    /// A provider giving methods to check the integrity of the business objects applying to the Dralelia calculation
    /// </summary>
    public class DraleliaBusinessIntegrityRulesProvider : IDraleliaBusinessIntegrityRulesProvider
    {
        /// <summary>
        /// The Selnozaabsi provider.
        /// </summary>
        private ISelnozaAbsiProvider _selnozaAbsiProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="DraleliaBusinessIntegrityRulesProvider"/> class.
        /// </summary>
        /// <param name="selnozaAbsiProvider">The Selnozaabsi provider.</param>
        public DraleliaBusinessIntegrityRulesProvider(ISelnozaAbsiProvider selnozaAbsiProvider)
        {
            // The provider is kept for the FillSoils calls in CheckScenario, its only use in this
            // class.
            this._selnozaAbsiProvider = selnozaAbsiProvider;
        }

        #region IDraleliaBusinessIntegrityRulesProvider Members

        /// <summary>
        /// Check a project's coherence before calculation.
        /// </summary>
        /// <param name="project">The project to check</param>
        public void CheckProject(IDraleliaProject project)
        {
            // A null project, or a project with no current scenario, is left untouched: no display
            // type changes and no scenario check runs.
            if (project?.CurrentScenario == null)
            {
                return;
            }

            if (project.CurrentScenario.ProjectType == DraleliaProjectType.TieRod)
            {
                // TieRod uses the head wall display and other types use the anchor wall display.
                // HeadWallAndAnchorWall keeps its current display type.
                project.WallDisplayType = WallDisplayType.HeadWall;
            }
            else if (project.CurrentScenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall)
            {
                project.WallDisplayType = WallDisplayType.AnchorWall;
            }

            // The display type set above is kept even if the scenario check throws
            // DraleliaCalculationStoppedException during seismic filling.
            this.CheckScenario(project.CurrentScenario);
        }

        /// <summary>
        /// Check a scenario's coherence before calculation.
        /// </summary>
        /// <param name="scenario">The scenario to check</param>
        public void CheckScenario(IDraleliaScenario scenario)
        {
            if (scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall)
            {
                // For a head wall and anchor wall, the tie rod inclination follows the scenario's
                // tie rod angle.
                scenario.TieRods.Beta = scenario.TieRodAngle;
            }

            if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                // With Eurocode7, the head wall is set to free earth support.
                scenario.HeadWall.EarthSupport = EarthSupportType.Free;
            }

            // Only the walls the project actually has are processed; the anchor wall block below
            // repeats the same steps.
            if (scenario.HasProjectHeadWall)
            {
                // CheckSoils only sets the Caquot load level and does nothing when the side has no
                // soil layer list.
                this.CheckSoils(scenario.HeadWall.FrontSideProperties);

                this.CheckSoils(scenario.HeadWall.BackSideProperties);
                // Filling runs after the Caquot levels of both sides are set, back side first,
                // then front side, with the scenario and owning wall passed as context.
                scenario.HeadWall.BackSideProperties.Soil.FillSoils(this._selnozaAbsiProvider, scenario, scenario.HeadWall);
                scenario.HeadWall.FrontSideProperties.Soil.FillSoils(this._selnozaAbsiProvider, scenario, scenario.HeadWall);
            }

            // Runs independently of the head wall block, so a project with both walls goes through
            // both.
            if (scenario.HasProjectAnchorWall)
            {
                this.CheckSoils(scenario.AnchorWall.FrontSideProperties);

                this.CheckSoils(scenario.AnchorWall.BackSideProperties);
                scenario.AnchorWall.BackSideProperties.Soil.FillSoils(this._selnozaAbsiProvider, scenario, scenario.AnchorWall);
                scenario.AnchorWall.FrontSideProperties.Soil.FillSoils(this._selnozaAbsiProvider, scenario, scenario.AnchorWall);
            }

            // The seismic part runs only after all static soil filling; with SeismicCalculation
            // off, per-layer seismic values are not touched here.
            if (scenario.SeismicCalculation)
            {
                // The scenario-wide thetas are written first, and any exception they raise is not
                // caught here, unlike the per-layer filling below.
                this.GetSeismicThetas(scenario);

                // Stays NoError unless one of the FillSoilsSeismic calls reports a failure.
                DraleliaKernelErrorType error = DraleliaKernelErrorType.NoError;

                if (scenario.HasProjectHeadWall)
                {
                    // FillSoilsSeismic returns a layer failure instead of throwing it, so the back
                    // side is still filled after a front side failure.
                    DraleliaKernelErrorType frontSideError = this.FillSoilsSeismic(scenario, scenario.HeadWall, scenario.HeadWall.FrontSideProperties, SideType.FrontSide);

                    if (frontSideError != DraleliaKernelErrorType.NoError)
                    {
                        // Every side is filled even after one fails. The last error other than
                        // NoError wins, in this order: head front, head back, anchor front, anchor
                        // back.
                        error = frontSideError;
                    }

                    DraleliaKernelErrorType backSideError = this.FillSoilsSeismic(scenario, scenario.HeadWall, scenario.HeadWall.BackSideProperties, SideType.BackSide);

                    if (backSideError != DraleliaKernelErrorType.NoError)
                    {
                        error = backSideError;
                    }
                }

                // The anchor wall errors are checked after the head wall's, so they take
                // precedence when both walls fail.
                if (scenario.HasProjectAnchorWall)
                {
                    DraleliaKernelErrorType frontSideError = this.FillSoilsSeismic(scenario, scenario.AnchorWall, scenario.AnchorWall.FrontSideProperties, SideType.FrontSide);

                    if (frontSideError != DraleliaKernelErrorType.NoError)
                    {
                        error = frontSideError;
                    }

                    DraleliaKernelErrorType backSideError = this.FillSoilsSeismic(scenario, scenario.AnchorWall, scenario.AnchorWall.BackSideProperties, SideType.BackSide);

                    if (backSideError != DraleliaKernelErrorType.NoError)
                    {
                        error = backSideError;
                    }
                }

                // A single failed layer anywhere stops the calculation, but only after every side
                // has been filled, with the failed layers holding NaN coefficients.
                if (error != DraleliaKernelErrorType.NoError)
                {
                    throw new DraleliaCalculationStoppedException(error);
                }
            }
        }
        #endregion

        #region Seismic

        /// <summary>
        /// Gets the seismic thetas.
        /// </summary>
        /// <param name="scenario">The project scenario.</param>
        public void GetSeismicThetas(IDraleliaScenario scenario)
        {
            // NaN is the start value; with no wall or no soil layers, no loop runs and all four
            // stored thetas remain NaN.
            double thetaLeftUp = double.NaN;
            double thetaLeftDown = double.NaN;
            double thetaRightUp = double.NaN;
            double thetaRightDown = double.NaN;
            // The four variants cover the sign combinations of Kh and Kv: (+,+) feeds left up,
            // (+,-) left down, (-,+) right up, (-,-) right down. Example: Kh 0.1 and Kv 0.05 give
            // condition2 with Kh 0.1 and Kv -0.05.
            var seismicCondition1 = new SeismicConditions { Kh = scenario.SeismicConditions.Kh, Kv = scenario.SeismicConditions.Kv };
            var seismicCondition2 = new SeismicConditions { Kh = scenario.SeismicConditions.Kh, Kv = -scenario.SeismicConditions.Kv };
            var seismicCondition3 = new SeismicConditions { Kh = -scenario.SeismicConditions.Kh, Kv = scenario.SeismicConditions.Kv };
            var seismicCondition4 = new SeismicConditions { Kh = -scenario.SeismicConditions.Kh, Kv = -scenario.SeismicConditions.Kv };
            // Both walls feed the same four running maxima, so each result is the largest over
            // every layer on every side of every wall present.
            if (scenario.HasProjectHeadWall)
            {
                // One service per side, because each side has its own ground level; the geometry
                // is the wall's and the factors are the scenario's.
                ISeismicCoefficientsService frontSeismicCoefficientsService = new SeismicCoefficientsService(
                                                scenario.HeadWall.Geometry,
                                                scenario.HeadWall.FrontSideProperties.Soil.GroundLevel,
                                                scenario.Factors);
                ISeismicCoefficientsService backSeismicCoefficientsService = new SeismicCoefficientsService(
                                                scenario.HeadWall.Geometry,
                                                scenario.HeadWall.BackSideProperties.Soil.GroundLevel,
                                                scenario.Factors);

                IEnumerable<ISoilLayer> headFrontSoilLayers = scenario.HeadWall.FrontSideProperties.Soil.SoilLayers;
                // Front side layers are evaluated with the front side service and
                // SideType.FrontSide.
                foreach (ISoilLayer current in headFrontSoilLayers)
                {
                    thetaLeftUp = thetaLeftUp.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition1, current, SideType.FrontSide));
                    thetaLeftDown = thetaLeftDown.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition2, current, SideType.FrontSide));
                    thetaRightUp = thetaRightUp.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition3, current, SideType.FrontSide));
                    thetaRightDown = thetaRightDown.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition4, current, SideType.FrontSide));
                }

                IEnumerable<ISoilLayer> headSoilLayers = scenario.HeadWall.BackSideProperties.Soil.SoilLayers;
                // Back side layers use the back side service and SideType.BackSide, continuing the
                // same maxima.
                foreach (ISoilLayer current in headSoilLayers)
                {
                    thetaLeftUp = thetaLeftUp.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition1, current, SideType.BackSide));
                    thetaLeftDown = thetaLeftDown.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition2, current, SideType.BackSide));
                    thetaRightUp = thetaRightUp.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition3, current, SideType.BackSide));
                    thetaRightDown = thetaRightDown.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition4, current, SideType.BackSide));
                }
            }

            // The anchor wall keeps accumulating into the values left by the head wall instead of
            // starting over.
            if (scenario.HasProjectAnchorWall)
            {
                ISeismicCoefficientsService frontSeismicCoefficientsService = new SeismicCoefficientsService(
                                                scenario.AnchorWall.Geometry,
                                                scenario.AnchorWall.FrontSideProperties.Soil.GroundLevel,
                                                scenario.Factors);
                ISeismicCoefficientsService backSeismicCoefficientsService = new SeismicCoefficientsService(
                                                scenario.AnchorWall.Geometry,
                                                scenario.AnchorWall.BackSideProperties.Soil.GroundLevel,
                                                scenario.Factors);

                IEnumerable<ISoilLayer> anchorFrontSoilLayers = scenario.AnchorWall.FrontSideProperties.Soil.SoilLayers;
                // The front side of the anchor wall is evaluated in the same way as the head
                // wall's.
                foreach (ISoilLayer current in anchorFrontSoilLayers)
                {
                    thetaLeftUp = thetaLeftUp.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition1, current, SideType.FrontSide));
                    thetaLeftDown = thetaLeftDown.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition2, current, SideType.FrontSide));
                    thetaRightUp = thetaRightUp.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition3, current, SideType.FrontSide));
                    thetaRightDown = thetaRightDown.NoNaNMax(frontSeismicCoefficientsService.GetTheta(seismicCondition4, current, SideType.FrontSide));
                }

                IEnumerable<ISoilLayer> anchorSoilLayers = scenario.AnchorWall.BackSideProperties.Soil.SoilLayers;
                // The back side of the anchor wall is evaluated in the same way as the head
                // wall's.
                foreach (ISoilLayer current in anchorSoilLayers)
                {
                    thetaLeftUp = thetaLeftUp.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition1, current, SideType.BackSide));
                    thetaLeftDown = thetaLeftDown.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition2, current, SideType.BackSide));
                    thetaRightUp = thetaRightUp.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition3, current, SideType.BackSide));
                    thetaRightDown = thetaRightDown.NoNaNMax(backSeismicCoefficientsService.GetTheta(seismicCondition4, current, SideType.BackSide));
                }
            }

            // The maxima are written into the scenario's own SeismicConditions, whose Kh and Kv
            // were read above but are left unchanged.
            scenario.SeismicConditions.ThetaLeftUp = thetaLeftUp;
            scenario.SeismicConditions.ThetaLeftDown = thetaLeftDown;
            scenario.SeismicConditions.ThetaRightUp = thetaRightUp;
            scenario.SeismicConditions.ThetaRightDown = thetaRightDown;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Checks the soil layers.
        /// </summary>
        /// <param name="sideWallProperties">The side wall properties.</param>
        private void CheckSoils(ISideWallProperties sideWallProperties)
        {
            // When SoilLayers is null, the Caquot load level keeps its previous value.
            if (sideWallProperties.Soil.SoilLayers != null)
            {
                if (sideWallProperties.Soil.GroundLevel.Type == NGLType.Inclined || sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment)
                {
                    // For an inclined or embankment ground level, the Caquot load sits at the
                    // lower of Z0 and Z1.
                    // Example: Z0=2 and Z1=-1 give -1.
                    sideWallProperties.CaquotLoads.Z = Math.Min(sideWallProperties.Soil.GroundLevel.Z0, sideWallProperties.Soil.GroundLevel.Z1);
                }
                else
                {
                    // Other ground level types use Z0 alone, and Z1 is ignored.
                    sideWallProperties.CaquotLoads.Z = sideWallProperties.Soil.GroundLevel.Z0;
                }
            }
        }

        /// <summary>
        /// Fills the soils for seismic.
        /// </summary>
        /// <param name="scenario">The project scenario.</param>
        /// <param name="wall">The wall containing the soils.</param>
        /// <param name="sideWallProperties">The side of the wall.</param>
        /// <param name="side">The side.</param>
        /// <returns>A DraleliaErrorType</returns>
        private DraleliaKernelErrorType FillSoilsSeismic(IDraleliaScenario scenario, IWall wall, ISideWallProperties sideWallProperties, SideType side)
        {
            // Holds the error of the last failing layer on this side, or NoError if all layers
            // succeed.
            DraleliaKernelErrorType error = DraleliaKernelErrorType.NoError;
            // The variants are declared in a different order than in GetSeismicThetas, but the
            // sign-to-theta pairing is the same: (+Kh,-Kv) goes to ThetaLeftDown and (+Kh,+Kv)
            // goes to ThetaLeftUp.
            var seismicCondition1 = new SeismicConditions { Kh = scenario.SeismicConditions.Kh, Kv = -scenario.SeismicConditions.Kv };
            var seismicCondition2 = new SeismicConditions { Kh = scenario.SeismicConditions.Kh, Kv = scenario.SeismicConditions.Kv };
            var seismicCondition3 = new SeismicConditions { Kh = -scenario.SeismicConditions.Kh, Kv = -scenario.SeismicConditions.Kv };
            var seismicCondition4 = new SeismicConditions { Kh = -scenario.SeismicConditions.Kh, Kv = scenario.SeismicConditions.Kv };
            // A single service serves this side, built from the wall geometry, this side's ground
            // level and the scenario factors.
            ISeismicCoefficientsService seismicCoefficientsService = new SeismicCoefficientsService(wall.Geometry, sideWallProperties.Soil.GroundLevel, scenario.Factors);

            IEnumerable<ISoilLayer> soilLayers = sideWallProperties.Soil.SoilLayers;
            // Each layer is handled on its own, so a failure in one layer does not stop the
            // following ones.
            foreach (ISoilLayer current in soilLayers)
            {
                try
                {

                    // ThetaMax comes from a static call that depends only on the layer and the
                    // factors, not on any sign variant.
                    current.ThetaMax = SeismicCoefficientsService.GetThetaMax(current, scenario.Factors);
                    current.ThetaLeftDown = seismicCoefficientsService.GetTheta(seismicCondition1, current, side);
                    current.ThetaLeftUp = seismicCoefficientsService.GetTheta(seismicCondition2, current, side);
                    current.ThetaRightDown = seismicCoefficientsService.GetTheta(seismicCondition3, current, side);
                    current.ThetaRightUp = seismicCoefficientsService.GetTheta(seismicCondition4, current, side);

                    // The coefficients use the scenario's actual signed conditions rather than one
                    // of the four variants.
                    ISeismicCoefficients seismicCoefficients = seismicCoefficientsService.GetSeismicCoefficients(scenario.SeismicConditions, current, side);
                    // The active values come from Kagd and Kacd, and the passive values from Kpgd
                    // and Kpcd.
                    current.SeismicActive.KGamma = seismicCoefficients.Kagd;
                    current.SeismicActive.KC = seismicCoefficients.Kacd;

                    current.SeismicPassive.KGamma = seismicCoefficients.Kpgd;
                    current.SeismicPassive.KC = seismicCoefficients.Kpcd;
                }
                catch (DraleliaCalculationStoppedException ex)
                {
                    // On failure only the four coefficients become NaN; thetas assigned before the
                    // throw keep their new values, and those after it keep their earlier ones.
                    current.SeismicActive.KGamma = double.NaN;
                    current.SeismicActive.KC = double.NaN;
                    current.SeismicPassive.KGamma = double.NaN;
                    current.SeismicPassive.KC = double.NaN;
                    // A later failing layer overwrites the error of an earlier one.
                    error = ex.Error;
                }
            }

            // Returned so the caller can keep filling other sides before it decides whether to
            // stop.
            return error;
        }

        #endregion
    }
}
