/*
 * Adds two things on top of the base wall case: the Eurocode 7 serviceability (SLS) run and the
 * Kranz anchorage stability check. For SLS, PrepareSlsCalculation sets up shared state (unit
 * partial factors, a fresh element list and a generator writing into that list).
 * GenerateSlsWallElementItems then grows that list downward and trims its last element to end
 * exactly at a target level. The SLS drivers repeat this generation around changes to GammaPb and
 * build the global equilibrium summary. For Kranz, GetKranzResults decides whether the check
 * applies, assembles the input, runs KranzService and compares the design anchor force with the
 * resulting Kranz resistance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;
using Common.Extensions;
using Kernel.Dralelia.EurocodeMethod.Kranz;
using Kernel.Dralelia.EurocodeMethod.Kranz.Class;
using Kernel.Dralelia.Utils;
using Kernel.Dralelia.WallCase;
using Kernel.Dralelia.WallCase.ElementCalculation;
using Kernel.Dralelia.WallCase.ElementCalculation.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil;
using Kernel.Dralelia.WallCase.ElementGeneration.LoadingOnTheSide.Soil.Class;

namespace Kernel.Dralelia.EurocodeMethod.Class
{
    /// <summary>
    /// Wall case whose SLS results are produced only when the scenario's calculation method is
    /// Eurocode7; the ULS path comes from the base class.
    /// </summary>
    public abstract class AbstractEurocodeMethodWallCase : AbstractWallCase, IEurocodeMethodWallCase
    {
        public AbstractEurocodeMethodWallCase(IDraleliaScenario draleliaScenario, IWall wall, DraleliaResultCase resultCase, WallDisplayType wallType, double maximumAllowedLength) 
            : base(draleliaScenario, wall, resultCase, wallType, maximumAllowedLength)
        {
        }

        /// <summary>
        /// The scenario's own factors are used unchanged as the ULS partial factors.
        /// </summary>
        public override IDraleliaFactors PartialFactors
        {
            get
            {
                return _draleliaScenario.Factors;
            }
        }

        /// <summary>
        /// Horizontal equilibrium gives the anchor reaction as the negated sum of the element
        /// resultants, so the total with the anchor is zero. Example: resultants 30 and -10 sum to
        /// 20, which returns -20. An empty list returns 0.
        /// </summary>
        protected double GetAnchorReactionByHorizontalForceEquilibrium(List<IWallElement> list)
        {
            double sumOfWallElementHorizontalForces = 0;
            foreach (IWallElement wallElement in list)
            {
                sumOfWallElementHorizontalForces += wallElement.ResultantHorizontalForce;
            }

            return -sumOfWallElementHorizontalForces;
        }

        protected virtual double SupportReactionHorizontal { get; set; }

        /// <summary>
        /// The reactions are applied as external forces at the top of the element whose top lies at
        /// the anchor level. That element and every later element in the list are then recalculated
        /// downward in list order; elements above the anchor are left as they are.
        /// </summary>
        protected void UpdateSupportReaction(double anchorLevel, double supportReactionHorizontal, double supportReactionVertical, List<IWallElement> listWallElement, IGlobalEquilibriumResults globalEquilibriumResults)
        {
            int anchorWallElementNumber = GetElementWhereAnchorIsLocatedAtTopLevel(anchorLevel);
            listWallElement[anchorWallElementNumber].TopResultsLevel.ExternalHorizontalLinearForce = supportReactionHorizontal;
            listWallElement[anchorWallElementNumber].TopResultsLevel.ExternalVerticalLinearForce = supportReactionVertical;
            listWallElement[anchorWallElementNumber].CalculateDownwards(ReferenceLevelForMomentsCalculation);
            for (int j = anchorWallElementNumber + 1; j < listWallElement.Count; j++)
            {
                listWallElement[j].CalculateDownwards(ReferenceLevelForMomentsCalculation);
            }
        }

        public List<IWallElement> SlsWallElementItems { get; protected set; }

        public IDraleliaFactors SlsPartialFactors { get; protected set; }

        public IGenerator SlsStressGenerator { get; set; }

        public IDraleliaCaseResult SlsWallResult { get; protected set; }

        public IGlobalEquilibriumResults SlsGlobalEquilibriumResults { get; protected set; }

        public IVerticalEquilibriumResults SlsVerticalEquilibriumResults { get; protected set; }

        public double SlsSupportReaction { get; private set; }

        /// <summary>
        /// Generates the list of wall elements to be used in the Sls calculation.
        /// </summary>
        /// <param name="reinitializeWallElementItems">If true, the Sls wall element list is emptied before the calculation. False otherwise.</param>
        public void GenerateSlsWallElementItems(double targetEndingBottomLevel, bool reinitializeWallElementItems)
        {
            if (reinitializeWallElementItems)
            {
                this.PrepareSlsCalculation(this.SlsPartialFactors);
            }

            // At least one element is always added, even if the list already reaches the target.
            // The loop ends on the stop flag or once the helper reports that the last element's
            // bottom has passed the target level.
            do
            {
                this.AddNewWallElement(this.SlsStressGenerator, this.SlsWallElementItems, true, true);
            }
            while (!this.StopCalculation && !this.IsCurrentLevelLowerThanTargetLevel(this.SlsWallElementItems.Last().BottomResultsLevel.Z, targetEndingBottomLevel));

            if (this.StopCalculation)
            {
                throw new DraleliaCalculationStoppedException(DraleliaKernelErrorType.Other);
            }

            // The last element usually overshoots the target, so a replacement is built from the
            // penultimate element's bottom down to exactly the target. Example: penultimate bottom
            // -8.0, last bottom -8.5, target -8.3 gives a new element from -8.0 to -8.3. The list
            // needs at least two elements here.
            IWallElement penultimateWallElement = this.SlsWallElementItems[this.SlsWallElementItems.Count - 2];
            IWallElement newLastWallElement = this.SlsStressGenerator.GetNewLocalizedWallElement(
                this.SlsWallElementItems[this.SlsWallElementItems.Count - 2].BottomResultsLevel.Z,
                targetEndingBottomLevel,
                penultimateWallElement,
                true,
                true,
                double.NaN);

            // The replacement is calculated before it is swapped in, so the list never holds an
            // uncalculated element.
            newLastWallElement.CalculateDownwards(this.ReferenceLevelForMomentsCalculation);

            // The overshooting element is removed by reference, so only its first occurrence goes.
            this.SlsWallElementItems.Remove(this.SlsWallElementItems[this.SlsWallElementItems.Count - 1]);
            this.SlsWallElementItems.Add(newLastWallElement);
        }

        protected override void GenerateCaseResultsElements()
        {
            base.GenerateCaseResultsElements();

            // The SLS result, element list and unit factors exist only for Eurocode7 scenarios.
            // Later SLS steps rely on them having been created here.
            if (this._draleliaScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                this.SlsWallResult = this.GetDraleliaSlsCaseResult();
                this.SlsWallResult.Combination = CombinationType.Sls;
                this.SlsWallElementItems = new List<IWallElement>();
                this.GenerateSlsPartialFactors();
            }
        }

        protected override void GenerateLevelResults()
        {
            base.GenerateLevelResults();

            if (this._draleliaScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
            {
                // The SLS result receives the same error as the main case. Its level results are
                // filled only when there is no error, so after a failure they keep whatever they
                // held before.
                this.SlsWallResult.Error = Error;
                if (Error == DraleliaKernelErrorType.NoError)
                {
                    this.SlsWallResult.LevelResults = this.GetLevelResults(this.SlsWallElementItems);
                }
            }
        }

        /// <summary>
        /// The list stored in SlsWallElementItems is the same instance handed to the generator, so
        /// elements the generator produces land in the SLS list. Replacing the list elsewhere
        /// detaches it from this generator.
        /// </summary>
        protected void PrepareSlsCalculation(IDraleliaFactors slsDraleliaFactors)
        {
            this.SlsPartialFactors = slsDraleliaFactors;
            this.SlsWallElementItems = new List<IWallElement>();
            this.SlsStressGenerator = new Generator(this._draleliaScenario, this._resultCase, this.Wall, this.SlsPartialFactors, this.SlsWallElementItems, considerDeltaA: false);
        }

        /// <summary>
        /// Runs in two passes. The first pass uses unit factors to find the GammaPb value that
        /// brings the wall into equilibrium. The second pass regenerates the elements with that
        /// GammaPb and rebuilds the SLS equilibrium summary.
        /// </summary>
        protected void GenerateSlsCalculation(double referenceLevelMomentEquilibrium, bool isThereCounterPassiveEarthPressure, EnumSlsEquilibriumMethod slsEquilibriumMethod)
        {
            this.SlsPartialFactors = this.GetUnitPartialFactors();
            this.SlsPartialFactors.IsSlsPartialFactors = true;

            // Passing true rebuilds the generator from the freshly created unit factors, so the
            // first pass starts from an empty SLS list.
            this.GenerateSlsWallElementItems(this.WallElementItems.Last().BottomResultsLevel.Z, true);
            this.SlsGlobalEquilibriumResults = this.GetSlsGlobalEquilibriumResults(isThereCounterPassiveEarthPressure, this.SlsGlobalEquilibriumResults);
            // WallElementItems is replaced by the upward calculation over the SLS elements. The
            // second pass below therefore takes its target bottom level from this new list.
            this.WallElementItems = this.CalculationUpwards(this.SlsWallElementItems, this.SlsGlobalEquilibriumResults);

            // GammaPb becomes a safety factor on passive pressure chosen to satisfy either moment
            // equilibrium about referenceLevelMomentEquilibrium or horizontal force equilibrium,
            // depending on slsEquilibriumMethod.
            this.SlsPartialFactors.GammaPb = slsEquilibriumMethod == EnumSlsEquilibriumMethod.ByMomentEquilibrium ?
                                                GetNewSfOnPassiveEarthPressureToEnsureMomentEquilibrium(this.SlsWallElementItems, referenceLevelMomentEquilibrium) :
                                                GetNewSfOnPassiveEarthPressureToEnsureHorizontalForceEquilibrium(this.SlsWallElementItems);

            this.SlsGlobalEquilibriumResults.Sf = this.SlsPartialFactors.GammaPb;

            // Reinitializing again rebuilds the generator with the same factor object, which now
            // carries the new GammaPb.
            this.GenerateSlsWallElementItems(this.WallElementItems.Last().BottomResultsLevel.Z, true);
            this.SlsGlobalEquilibriumResults = this.GetSlsGlobalEquilibriumResults(isThereCounterPassiveEarthPressure, this.SlsGlobalEquilibriumResults);
        }

        protected void GenerateSlsPartialFactors()
        {
            this.SlsPartialFactors = this.GetUnitPartialFactors();
            this.SlsPartialFactors.IsSlsPartialFactors = true;
        }

        /// <summary>
        /// Used when a counter-reaction exists. Both generations run down to Zc, and each is
        /// followed by adjusting the top of the counter-reaction zone in the SLS elements. The
        /// summary is a new object holding only Sf, Zc, Zp and Ch; no foot values are carried over.
        /// </summary>
        protected void GenerateSlsCalculationWhenCounterReactionExists(double Zc, double Zp, double exactTopLevelZoneCh, int firstWallElementZoneCh, EnumSlsEquilibriumMethod slsEquilibriumMethod)
        {
            this.GenerateSlsPartialFactors();

            this.GenerateSlsWallElementItems(Zc, true);
            this.AdjustChTopZone(this.SlsStressGenerator, firstWallElementZoneCh, exactTopLevelZoneCh, this.SlsWallElementItems);

            this.SlsGlobalEquilibriumResults = new GlobalEquilibriumResult();
            this.SlsGlobalEquilibriumResults.Sf = this.SlsPartialFactors.GammaPb;

            this.GenerateSlsWallElementItems(Zc, true);
            this.AdjustChTopZone(this.SlsStressGenerator, firstWallElementZoneCh, exactTopLevelZoneCh, this.SlsWallElementItems);

            this.SlsGlobalEquilibriumResults.Zc = Zc;
            this.SlsGlobalEquilibriumResults.Zp = Zp;
            // Ch is the negated shear at the bottom of the last SLS element. Example: a bottom VEd
            // of -40 stores Ch = 40.
            this.SlsGlobalEquilibriumResults.Ch = -SlsWallElementItems.Last().BottomResultsLevel.VEd;
        }

        /// <summary>
        /// Always returns a new object. Foot values and Za1 are copied from the previous results,
        /// and a null previous object yields their defaults. Ch, Zc, Zp, T and Sf are recomputed
        /// from the last SLS element and the current GammaPb.
        /// </summary>
        protected IGlobalEquilibriumResults GetSlsGlobalEquilibriumResults(bool IsThereCounterPassiveEartgPressure, IGlobalEquilibriumResults currentGlobalEquilibriumResults)
        {
            IGlobalEquilibriumResults globalEquilibriumResults = new GlobalEquilibriumResult();

            if (currentGlobalEquilibriumResults == null)
            {
                currentGlobalEquilibriumResults = new GlobalEquilibriumResult();
            }

            // Ch takes the bottom shear with its own sign, but only when counter passive pressure
            // exists; otherwise it is 0.
            globalEquilibriumResults.Ch = IsThereCounterPassiveEartgPressure ? SlsWallElementItems.Last().BottomResultsLevel.VEd : 0.0;
            globalEquilibriumResults.Zc = SlsWallElementItems.Last().BottomResultsLevel.Z;
            globalEquilibriumResults.ShearFoot = currentGlobalEquilibriumResults.ShearFoot;
            globalEquilibriumResults.BendingFoot = currentGlobalEquilibriumResults.BendingFoot;
            globalEquilibriumResults.RotationFoot = currentGlobalEquilibriumResults.RotationFoot;
            globalEquilibriumResults.DisplacementFoot = currentGlobalEquilibriumResults.DisplacementFoot;
            globalEquilibriumResults.AxialLoadFoot = currentGlobalEquilibriumResults.AxialLoadFoot;
            globalEquilibriumResults.Za1 = currentGlobalEquilibriumResults.Za1;
            // T is the embedded depth: the lower of the sheet pile top and the front ground level,
            // minus the wall bottom. Example: top 2.0, ground 0.0 and bottom -8.5 give T = 8.5.
            globalEquilibriumResults.T = Math.Min(Wall.Geometry.ZTopSheetPile, Wall.FrontSideProperties.Soil.GroundLevel.Z0) - SlsWallElementItems.Last().BottomResultsLevel.Z;
            globalEquilibriumResults.Zp = SlsWallElementItems.Last().BottomResultsLevel.Z;
            globalEquilibriumResults.Sf = this.SlsPartialFactors.GammaPb;

            return globalEquilibriumResults;
        }

        /// <summary>
        /// Anchored walls use the scenario's Anchor and other project types use AnchorTieRod. When
        /// the check does not apply, an empty KranzResults marked as not done still receives the
        /// comparison values below.
        /// </summary>
        public IKranzResults GetKranzResults(IGenerator stressGenerator, List<IWallElement> listCurrentWallElements, List<IWallElement> listSecondaryWallElements, WallDisplayType currentWallType, IDraleliaFactors partialFactors, IGlobalEquilibriumResults globalEquilibriumResults, double zAnchorOnOppositeWall)
        {
            IKranzResults result;
            var currentDraleliaScenarioAnchorage = _draleliaScenario.ProjectType == DraleliaProjectType.AnchoredWall ? this._draleliaScenario.Anchor : this._draleliaScenario.AnchorTieRod;
            double anGamma;

            if (IsKranzCalculationToBeDone(currentDraleliaScenarioAnchorage, listCurrentWallElements, zAnchorOnOppositeWall))
            {
                // The head wall takes soil and loads from its back side. Any other wall display
                // type takes them from the anchor wall's front side.
                ISideWallProperties currentSideWallProperties = currentWallType == WallDisplayType.HeadWall ? this._draleliaScenario.HeadWall.BackSideProperties : this._draleliaScenario.AnchorWall.FrontSideProperties;
                KranzService kranzService = new KranzService();
                IKranzInputParameters kranzInputParameters = GetKranzInputParameters(stressGenerator, currentDraleliaScenarioAnchorage, listCurrentWallElements, listSecondaryWallElements, currentWallType, currentSideWallProperties, partialFactors);
                result = kranzService.GetKranzResults(kranzInputParameters);
                result.CalculationDone = true;
                result.Zc = kranzInputParameters.Zc;
            }
            else
            {
                result = new KranzResults();
                result.CalculationDone = false;
            }

            // The design Kranz resistance is the characteristic resistance divided by GammaKrz.
            // The reference design force is the absolute axial anchor reaction from global
            // equilibrium. For the A1M1R1 and A2M1R1 approaches, GammaAnc is replaced by 1 when
            // converting back to a characteristic force. Example: Tdsbk 300 and GammaKrz 1.5 give
            // Tdsbd 200; an axial reaction of -150 gives Trefd 150; GammaAnc 1.1 gives Trefk ≈
            // 136.4; Valid is true since 150 ≤ 200.
            result.Tdsbd = result.Tdsbk / partialFactors.GammaKrz;
            result.Trefd = Math.Abs(globalEquilibriumResults.AnchorReactionAxial);
            anGamma = partialFactors.FactorsType == DraleliaFactorsApproachType.A1M1R1 || partialFactors.FactorsType == DraleliaFactorsApproachType.A2M1R1 ? 1 : partialFactors.GammaAnc;
            result.Trefk = result.Trefd / anGamma;
            result.Valid = result.Trefd <= result.Tdsbd;
            return result;
        }

        /// <summary>
        /// Project types other than the two handled below return false, so no Kranz calculation is
        /// run for them.
        /// </summary>
        private bool IsKranzCalculationToBeDone(IAnchorage anchorage, List<IWallElement> wallElementItems, double zAnchorOnOppositeWall)
        {
            var kranzCalculationIsToBeDone = false;

            switch (_draleliaScenario.ProjectType)
            {
                case DraleliaProjectType.AnchoredWall:
                    // The anchorage point lies at mid-length of the embedded part, projected
                    // vertically. Example: ZHeadWall 0, LFree 10, LEmbedded 6 and Beta 30° give 0
                    // - 13 × 0.5 = -6.5. The check applies only if that length is positive, the
                    // point is below the back ground level and the anchor head is above the wall
                    // bottom.
                    double calculatedAnchoragePointOnAnchoredWallLevel = anchorage.ZHeadWall - (anchorage.LFree + anchorage.LEmbedded / 2) * Math.Sin(anchorage.Beta.ToRadians());
                    kranzCalculationIsToBeDone = anchorage.LFree + anchorage.LEmbedded / 2 > 0 && calculatedAnchoragePointOnAnchoredWallLevel < Wall.BackSideProperties.Soil.GroundLevel.Z0 && anchorage.ZHeadWall > wallElementItems.Last().BottomResultsLevel.Z;
                    break;

                case DraleliaProjectType.HeadWallAndAnchorWall:

                    switch (_wallType)
                    {
                        case WallDisplayType.HeadWall:
                            // In a two-wall project the head wall is checked only if the anchor on
                            // the opposite wall sits below this wall's sheet pile top; the anchor
                            // wall is always checked.
                            kranzCalculationIsToBeDone = zAnchorOnOppositeWall < Wall.Geometry.ZTopSheetPile;
                            break;
                        case WallDisplayType.AnchorWall:
                            kranzCalculationIsToBeDone = true;
                            break;
                    }

                    break;
            }

            return kranzCalculationIsToBeDone;
        }

        /// <summary>
        /// Builds the Kranz input in a fixed sequence: general data, soil layers split at the water
        /// table, one Caquot load, permanent unfavourable Boussinesq loads, and calculation points.
        /// The points run from the wall top down to the null-shear level Zd below the front ground.
        /// </summary>
        private IKranzInputParameters GetKranzInputParameters(IGenerator stressGenerator, IAnchorage anchorage, List<IWallElement> listCurrentWallElements, List<IWallElement> listSecondaryWallElements, WallDisplayType currentWallType, ISideWallProperties sideWallProperties, IDraleliaFactors partialFactors)
        {
            KranzInputParameters kranzInputParameters = new KranzInputParameters();

            kranzInputParameters.SoilLayersItems = new List<IKranzSoilLayer>();
            kranzInputParameters.BoussinesqLoadsItems = new List<IKranzBoussinesqLoad>();
            kranzInputParameters.CalculationPointsItems = new List<IKranzCalculationPoint>();
            kranzInputParameters.GrauxLoadsItems = new List<IKranzGrauxLoad>();
            kranzInputParameters.CaquotLoadsItems = new List<IKranzCaquotLoads>();

            // ---------- KRANZ GENERAL DATA
            kranzInputParameters.Icadre = 1;
            kranzInputParameters.Kh = this._draleliaScenario.SeismicConditions.Kh;
            kranzInputParameters.Kv = this._draleliaScenario.SeismicConditions.Kv;
            kranzInputParameters.Pas = this._draleliaScenario.CalculationStep;

            double z0NglFront = this.GetZ0NglFront(currentWallType);
            int nullShearWallElement = this.GetNullShearWallElementUnderZ0Front(listCurrentWallElements, z0NglFront);
            kranzInputParameters.Zd = this.GetNullShearLevelUnderZ0Front(nullShearWallElement, listCurrentWallElements);

            // The second element list belongs to the other wall, or is the current list for an
            // anchored wall, and only feeds Zc. Zd always comes from the current wall's list.
            kranzInputParameters.Zc = this.GetZc(currentWallType, this._draleliaScenario.ProjectType, listSecondaryWallElements, anchorage);

            // For an anchored wall, Xb is the horizontal projection of the length to the anchorage
            // point; in a two-wall project it is the distance between the walls. Example: 13 × cos
            // 30° ≈ 11.26.
            kranzInputParameters.Xb = _draleliaScenario.ProjectType != DraleliaProjectType.HeadWallAndAnchorWall ? (anchorage.LFree + anchorage.LEmbedded / 2) * Math.Cos(anchorage.Beta.ToRadians()) : _draleliaScenario.DistanceBetweenWalls;
            kranzInputParameters.Alpha = anchorage.Beta;
            // Without an embankment the slope inputs are filled with 1, 2 and a zero height, and
            // GTal below falls back to 1.0. With an embankment, GTal is the total extra vertical
            // stress divided by the embankment height.
            kranzInputParameters.ITal = sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment ? 1 : 0;
            kranzInputParameters.XTal1 = sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment ? sideWallProperties.Soil.GroundLevel.A : 1;
            kranzInputParameters.Xtal2 = sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment ? sideWallProperties.Soil.GroundLevel.B : 2;
            kranzInputParameters.HTal = sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment ? sideWallProperties.Soil.GroundLevel.Z1 - sideWallProperties.Soil.GroundLevel.Z0 : 0;

            IEmbankmentService embService = new EmbankmentService(sideWallProperties.Soil);
            kranzInputParameters.GTal = kranzInputParameters.HTal > 0 ? embService.GetTotalDeltaVerticalStress() / kranzInputParameters.HTal : 1.0;

            // Phreatic conditions use Zw and other conditions use the first pressure point's
            // level. With no pressure points, the level is set 1000 below the sheet pile top, so
            // it lies below every layer top that is above that depth and usually splits no layer.
            var zWater = sideWallProperties.HydraulicCondition.Condition == HydraulicConditionType.Phreatic ? sideWallProperties.HydraulicCondition.Zw :
              (sideWallProperties.HydraulicCondition.Pressures.Count > 0 ? sideWallProperties.HydraulicCondition.Pressures[0].Z : Wall.Geometry.ZTopSheetPile - 1000);

            // ---------- KRANZ SOIL LAYERS
            var isUnderWaterTable = false;
            // Each layer keeps its own top and ends at the next layer's top, or 1000 below its own
            // top if it is last. Once a layer has been split at the water table, every later layer
            // is built with the submerged unit weight.
            for (int i = 0; i < sideWallProperties.Soil.SoilLayers.Count; i++)
            {
                double gammaPhi = sideWallProperties.Soil.SoilLayers[i].Drained ? partialFactors.Drained.GammaPhi : partialFactors.Undrained.GammaPhi;
                double gammaC = sideWallProperties.Soil.SoilLayers[i].Drained ? partialFactors.Drained.GammaC : partialFactors.Undrained.GammaC;
                var kranzSoilLayer = GetKranzSoilLayer(sideWallProperties.Soil.SoilLayers[i], (i + 1 <= sideWallProperties.Soil.SoilLayers.Count - 1) ? sideWallProperties.Soil.SoilLayers[i + 1] : null, isUnderWaterTable, gammaPhi, gammaC, _draleliaScenario.SeismicCalculation);
                kranzInputParameters.SoilLayersItems.Add(kranzSoilLayer);

                // A layer is split only if the water table lies below its top and above the next
                // layer's top, or if it is the last layer. Example: tops 0 and -5 with zWater -3
                // give [0, -3] with Gamma, [-3, -5] with GammaPrime, then a submerged layer from
                // -5. Nc is then 3.
                if (zWater < sideWallProperties.Soil.SoilLayers[i].ZTop)
                {
                    if (i == sideWallProperties.Soil.SoilLayers.Count - 1 || zWater > sideWallProperties.Soil.SoilLayers[i + 1].ZTop)
                    {
                        kranzSoilLayer.Z2 = zWater;
                        isUnderWaterTable = true;
                        gammaPhi = sideWallProperties.Soil.SoilLayers[i].Drained ? partialFactors.Drained.GammaPhi : partialFactors.Undrained.GammaPhi;
                        gammaC = sideWallProperties.Soil.SoilLayers[i].Drained ? partialFactors.Drained.GammaC : partialFactors.Undrained.GammaC;
                        var kranzSoilLayerWaterTable = GetKranzSoilLayer(sideWallProperties.Soil.SoilLayers[i], (i + 1 <= sideWallProperties.Soil.SoilLayers.Count - 1) ? sideWallProperties.Soil.SoilLayers[i + 1] : null, isUnderWaterTable, gammaPhi, gammaC, _draleliaScenario.SeismicCalculation);
                        kranzSoilLayerWaterTable.Z1 = zWater;
                        kranzInputParameters.SoilLayersItems.Add(kranzSoilLayerWaterTable);
                    }
                }
            }

            kranzInputParameters.Nc = kranzInputParameters.SoilLayersItems.Count;

            // There is always at least one level of ground behind the wall (minimum at the wall toe level)
            kranzInputParameters.SoilLayersItems[0].Z1 = sideWallProperties.Soil.GroundLevel.Type == NGLType.Embankment ? sideWallProperties.Soil.GroundLevel.Z1 : sideWallProperties.Soil.GroundLevel.Z0;

            // ---------- KRANZ GENERAL CAQUOT LOAD
            kranzInputParameters.Nch0 = 1;
            var draleliaCaquotLoads = GetKranzCaquotLoad(sideWallProperties.CaquotLoads);
            kranzInputParameters.CaquotLoadsItems.Add(draleliaCaquotLoads);

            // ---------- KRANZ BOUSSINESQ LOADS
            kranzInputParameters.Nch1 = sideWallProperties.BoussinesqLoads.Count;
            // Non-permanent or favourable loads come back as null and are skipped, so the items
            // list may be shorter than the loop count.
            for (int i = 0; i < kranzInputParameters.Nch1; i++)
            {
                IKranzBoussinesqLoad kranzBoussinesqLoadResult = GetKranzBoussinesqLoad(sideWallProperties.BoussinesqLoads[i]);

                if (kranzBoussinesqLoadResult != null)
                {
                    kranzInputParameters.BoussinesqLoadsItems.Add(kranzBoussinesqLoadResult);
                }
            }

            // ---------- KRANZ GRAUX LOADS
            kranzInputParameters.Nch2 = 0;

            // ---------- KRANZ CALCULATION POINTS
            kranzInputParameters.Ni = nullShearWallElement != listCurrentWallElements.Count - 1 ? nullShearWallElement + 2 : nullShearWallElement + 1;

            for (int i = 0; i <= nullShearWallElement; i++)
            {
                // Each point takes the top stresses of the right soil element, i.e. the stresses
                // at that element's top level.
                IKranzCalculationPoint calculationPoint = GetKranzCalculationPoint(listCurrentWallElements[i], x => x.RightSoilElement.TopStressesLevel);
                kranzInputParameters.CalculationPointsItems.Add(calculationPoint);
            }

            if (nullShearWallElement != listCurrentWallElements.Count - 1)
            {
                // A temporary element is built from the top of the null-shear element down to Zd,
                // so its bottom stresses give the last point exactly at Zd. It uses the preceding
                // element, so the null-shear element must not be the first.
                IWallElement wallElementWithNullShearLevel = stressGenerator.GetNewLocalizedWallElement(listCurrentWallElements[nullShearWallElement].TopResultsLevel.Z, kranzInputParameters.Zd, listCurrentWallElements[nullShearWallElement - 1], true, true, Double.NaN);
                var currentCalculationPoint = GetKranzCalculationPoint(wallElementWithNullShearLevel, x => x.RightSoilElement.BottomStressesLevel);
                kranzInputParameters.CalculationPointsItems.Add(currentCalculationPoint);
            }

            return kranzInputParameters;
        }

        /// <summary>
        /// Zc is the level of the anchoring side. For an anchored wall it is the anchorage point
        /// used in the applicability check. For the head wall it is the anchor wall's bottom (free
        /// earth support) or the anchor wall's null-shear level (fixed earth support). For the
        /// anchor wall it is the head wall's null-shear level. Other cases return 0.
        /// </summary>
        private double GetZc(WallDisplayType currentWallType, DraleliaProjectType projectType, List<IWallElement> listSecondaryWallElements, IAnchorage anchorage)
        {
            var zC = 0.0;

            switch (projectType)
            {
                case DraleliaProjectType.AnchoredWall:
                    zC = anchorage.ZHeadWall - (anchorage.LFree + anchorage.LEmbedded / 2) * Math.Sin(anchorage.Beta.ToRadians());
                    break;
                case DraleliaProjectType.HeadWallAndAnchorWall:
                    switch (currentWallType)
                    {
                        case WallDisplayType.HeadWall:
                            switch (this._draleliaScenario.AnchorWall.EarthSupport)
                            {
                                case EarthSupportType.Free:
                                    zC = listSecondaryWallElements.Last().BottomResultsLevel.Z;
                                    break;
                                    
                                case EarthSupportType.Fixed:
                                    double z0NglFront = GetZ0NglFront(WallDisplayType.AnchorWall);
                                    int nullShearWallElementUnderZ0 = GetNullShearWallElementUnderZ0Front(listSecondaryWallElements, z0NglFront);
                                    zC = GetNullShearLevelUnderZ0Front(nullShearWallElementUnderZ0, listSecondaryWallElements);
                                    break;
                            }

                            break;
                        case WallDisplayType.AnchorWall:
                            double z0NglFrontAnchor = GetZ0NglFront(WallDisplayType.HeadWall);
                            int nullShearWallElementUnderZ0Anchor = GetNullShearWallElementUnderZ0Front(listSecondaryWallElements, z0NglFrontAnchor);
                            zC = GetNullShearLevelUnderZ0Front(nullShearWallElementUnderZ0Anchor, listSecondaryWallElements);
                            break;
                    }

                    break;
            }

            return zC;
        }

        /// <summary>
        /// Returns the front ground level of the requested wall. Any other display type falls back
        /// to the head wall's sheet pile top.
        /// </summary>
        private double GetZ0NglFront(WallDisplayType currentWallType)
        {
            double z0NglFront = this._draleliaScenario.HeadWall.Geometry.ZTopSheetPile;

            switch (currentWallType)
            {
                case WallDisplayType.HeadWall:
                    z0NglFront = this._draleliaScenario.HeadWall.FrontSideProperties.Soil.GroundLevel.Z0;
                    break;
                case WallDisplayType.AnchorWall:
                    z0NglFront = this._draleliaScenario.AnchorWall.FrontSideProperties.Soil.GroundLevel.Z0;
                    break;
            }

            return z0NglFront;
        }

        /// <summary>
        /// The selector decides which stress level of the element is read: top or bottom. Level,
        /// characteristic effective horizontal stress and characteristic vertical pressure are all
        /// read from that same level.
        /// </summary>
        private IKranzCalculationPoint GetKranzCalculationPoint(IWallElement wallElement, Func<IWallElement, IStressesLevel> func)
        {
            KranzCalculationPoint kranzCalculationPoint = new KranzCalculationPoint();

            kranzCalculationPoint.Z = func(wallElement).Level;
            kranzCalculationPoint.Pah1 = func(wallElement).HorizontalStresses.EffectiveStress.CharacteristicValue;
            kranzCalculationPoint.Pav1 = func(wallElement).VerticalPressure.CharacteristicValue;

            return kranzCalculationPoint;
        }

        /// <summary>
        /// Only permanent unfavourable loads are converted, and null is returned for all others.
        /// Inside this branch IVal is therefore always 1.
        /// </summary>
        private IKranzBoussinesqLoad GetKranzBoussinesqLoad(IBoussinesqLoads boussinesqLoads)
        {
            if (boussinesqLoads.Type == SoilLoadsType.Permanent && boussinesqLoads.Nature == LoadsNature.Unfavorable)
            {
                KranzBoussinesqLoad kranzBoussinesqLoad = new KranzBoussinesqLoad();
                kranzBoussinesqLoad.Zp = boussinesqLoads.Z;
                kranzBoussinesqLoad.Xp = boussinesqLoads.A;
                kranzBoussinesqLoad.Lp = boussinesqLoads.L;
                kranzBoussinesqLoad.Q = boussinesqLoads.Q;
                kranzBoussinesqLoad.IVal = boussinesqLoads.Type == SoilLoadsType.Permanent ? 1 : 0;
                return kranzBoussinesqLoad;
            }

            return null;
        }

        /// <summary>
        /// There is always exactly one Caquot entry. It carries the surcharge only when it is
        /// permanent and unfavourable; otherwise Q0 and IVal are zero.
        /// </summary>
        private IKranzCaquotLoads GetKranzCaquotLoad(ICaquotSoilLoads caquotLoads)
        {
            IKranzCaquotLoads result = new KranzCaquotLoads();

            if (caquotLoads.Type == SoilLoadsType.Permanent && caquotLoads.Nature == LoadsNature.Unfavorable)
            {
                result.Q0 = caquotLoads.Q;
                result.IVal = 1;
            }
            else
            {
                result.Q0 = 0;
                result.IVal = 0;
            }

            return result;
        }

        /// <summary>
        /// Angle and cohesion are the layer's design values, and the earth pressure coefficients
        /// are static or seismic active design values. The passed partial factors are not applied
        /// here, and the remaining Kranz coefficients are zero.
        /// </summary>
        private IKranzSoilLayer GetKranzSoilLayer(ISoilLayer soilLayer, ISoilLayer nextSoilLayer, bool isUnderWaterTable, double gammaPhi, double gammaC, bool seismicCalculation)
        {
            KranzSoilLayer kranzSoilLayer = new KranzSoilLayer();

            kranzSoilLayer.Z1 = soilLayer.ZTop;
            // A last layer with no successor gets a bottom 1000 below its top.
            kranzSoilLayer.Z2 = nextSoilLayer != null ? nextSoilLayer.ZTop : soilLayer.ZTop - 1000;
            kranzSoilLayer.G = !isUnderWaterTable ? soilLayer.Gamma : soilLayer.GammaPrime;
            kranzSoilLayer.Phi = soilLayer.PhiD;
            kranzSoilLayer.Da = 0;
            kranzSoilLayer.Db = 0;
            kranzSoilLayer.Ka = !seismicCalculation ? soilLayer.StaticActiveDesign.KGamma : soilLayer.SeismicActive.KGamma;
            kranzSoilLayer.C = soilLayer.CD;
            kranzSoilLayer.Kc = !seismicCalculation ? soilLayer.StaticActiveDesign.KC : soilLayer.SeismicActive.KC;
            kranzSoilLayer.Dc = 0;

            return kranzSoilLayer;
        }

        /// <summary>
        /// Finds the first element, from the top, whose top and bottom shear (rounded to two
        /// decimals) have strictly opposite signs and whose bottom is below the front ground. Shear
        /// that rounds to zero at either end does not count. If no element qualifies, the last
        /// index is returned. Example: VEd 12.30 at the top and -4.10 at the bottom qualifies.
        /// </summary>
        private int GetNullShearWallElementUnderZ0Front(List<IWallElement> listWallElements, double Z0NglFront)
        {
            int index = listWallElements.Count - 1;
            for (int i = 0; i < listWallElements.Count; i++)
            {
                if (Math.Round(listWallElements[i].TopResultsLevel.VEd, 2) * Math.Round(listWallElements[i].BottomResultsLevel.VEd, 2) < 0 && listWallElements[i].BottomResultsLevel.Z < Z0NglFront)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        private double GetNullShearLevelUnderZ0Front(int iElement, List<IWallElement> listWallElements)
        {
            return FindNullShearLevelByInterpolationInsideWallElement(listWallElements[iElement]);
        }

        /// <summary>
        /// Zero shear is found by linear interpolation between the element's ends. The computed
        /// value is the distance below the top. Example: top -6.0 with VEd 12 and bottom -6.5 with
        /// VEd -4 gives 12 / 16 × 0.5 = 0.375, so the level is -6.375. If both shears are zero, the
        /// bottom level is returned.
        /// </summary>
        private double FindNullShearLevelByInterpolationInsideWallElement(IWallElement wallElement)
        {
            double zMaxLevel = wallElement.TopResultsLevel.Z;
            double zMinLevel = wallElement.BottomResultsLevel.Z;
            double veMaxLevel = wallElement.TopResultsLevel.VEd;
            double veMinLevel = wallElement.BottomResultsLevel.VEd;

            double zNullShearFromMinLevel = Math.Abs(veMaxLevel) + Math.Abs(veMinLevel) != 0 ? (Math.Abs(veMaxLevel) / (Math.Abs(veMaxLevel) + Math.Abs(veMinLevel))) * (zMaxLevel - zMinLevel) : (zMaxLevel - zMinLevel);
            return zMaxLevel - zNullShearFromMinLevel;
        }
    }
}
