/*
 * Gathers the per-case results of one Dralelia scenario, answers queries over them, and exports
 * them to a durability project. Most queries filter Results by wall type and combination, where
 * CombinationType.UlsAndSls acts as a wildcard matching every combination. The scenario passed to
 * the constructor is kept and read later for the calculation method, description, project type,
 * walls and tie rods, so naming and export reflect its state at call time, not at construction.
 * CopyFrom clones the syntheses and cases but keeps the same scenario reference.
 */
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Extensions;

namespace Business.Dralelia
{
    public class DraleliaResult : IDraleliaResult
    {
        /// <summary>
        /// Both syntheses start as empty instances; CopyFrom calls CopyFrom on each, so they must
        /// not be null when it runs.
        /// </summary>
        public IDraleliaWallResultSynthesis HeadWallResultSynthesis { get; set; }= new DraleliaWallResultSynthesis();
        public IDraleliaWallResultSynthesis AnchorWallResultSynthesis { get; set; }= new DraleliaWallResultSynthesis();        
        private IDraleliaScenario _scenario;
        /// <summary>
        /// Starts empty; the query methods enumerate it directly and need it non-null, while
        /// CopyFrom keeps a null list as null.
        /// </summary>
        public List<IDraleliaCaseResult> Results { get; set; }= new List<IDraleliaCaseResult>();

        public DraleliaResult(IDraleliaScenario scenario)
        {
            _scenario = scenario;
        }

        public Common.Enums.DraleliaCalculationMethod CalculationMethod { get; set; }
        public bool IsSeismic { get; set; }
        public Common.Enums.DraleliaProjectType ProjectType { get; set; }

        /// <summary>
        /// Each synthesis and each case is cloned through its own CopyFrom, so edits to the copy do
        /// not reach the case objects of the original; the scenario is shared, not copied.
        /// </summary>
        public IDraleliaResult CopyFrom()
        {
            return new DraleliaResult(_scenario)
            {
                HeadWallResultSynthesis = HeadWallResultSynthesis.CopyFrom(),
                AnchorWallResultSynthesis = AnchorWallResultSynthesis.CopyFrom(),
                CalculationMethod = CalculationMethod,
                IsSeismic = IsSeismic,
                ProjectType = ProjectType,
                Results =  Results?.ConvertAll(x => x.CopyFrom())
            };
        }

        /// <summary>
        /// Returns the case whose largest |MEd| over all levels is the greatest, for the given wall
        /// and combination. UlsAndSls matches every combination and also appends the same result
        /// case under the other combination. Cases with no level results are skipped. If nothing
        /// qualifies, the list holds a single null, and with UlsAndSls a second null is appended.
        /// </summary>
        public List<IDraleliaCaseResult> FindWorstCase(WallDisplayType wallType, CombinationType combination)
        {
            // Starting at double.MinValue lets the first case with any level results win, even
            // when its largest |MEd| is 0.
            double calcValue = double.MinValue;
            IDraleliaCaseResult firstRes = null;
            List<IDraleliaCaseResult> results = new List<IDraleliaCaseResult>();
            foreach (var resultCase in Results.Where(x=>(x.Combination == combination || combination == CombinationType.UlsAndSls) && x.WallType == wallType))
            {
                // Skipping empty level lists matters because Max throws on an empty sequence.
                if(resultCase.LevelResults == null || resultCase.LevelResults.Count == 0)continue;

                var newCalcValue = resultCase.LevelResults.Max(x=>System.Math.Abs(x.MEd));
                // The strict comparison keeps the earlier case on a tie: with two cases both
                // peaking at |MEd| = 350, the first one in Results stays.
                if (newCalcValue > calcValue)
                {
                    calcValue = newCalcValue;
                    firstRes = resultCase;
                }
            }
            results.Add(firstRes);

            if (combination != CombinationType.UlsAndSls)
                return results;

            // The partner is the first result for the same wall and result case whose combination
            // differs from the winner's; for example, if the winner is a Uls case, an Sls case
            // with the same result case qualifies, and null is added when none exists.
            results.Add(firstRes == null ? null : Results.Find(x => x.Combination != firstRes.Combination && x.WallType == wallType && x.ResultCase == firstRes.ResultCase));

            return results;
        }
        /// <summary>
        /// Lazily evaluated: the filter runs when the caller enumerates, so later changes to
        /// Results show up in it.
        /// </summary>
        public IEnumerable<IDraleliaCaseResult> GetWallResults(WallDisplayType wallType)
        {
            return Results.Where(resultCase => resultCase.WallType == wallType);
        }

        /// <summary>
        /// UlsAndSls acts as a wildcard on the combination here too.
        /// </summary>
        public List<IDraleliaCaseResult> GetWallResult(WallDisplayType wallType, DraleliaResultCase resultCase, CombinationType combination)
        {
            return Results.FindAll(x => 
                x.ResultCase == resultCase && 
                (x.Combination == combination || combination == CombinationType.UlsAndSls) && 
                x.WallType == wallType
            );
        }

        public double GetZBottomUls(IEnumerable<IDraleliaCaseResult> cases)
        {
            if (cases != null && cases.Any())
            {
                // Cases in error and pure Sls cases are mapped to NaN rather than dropped, while a
                // UlsAndSls case passes. An infinite or double.MaxValue minimum is turned into
                // NaN, so callers see NaN for null or empty input and for that sentinel result
                // alike.
                double res = cases.NoNaNMin(resultCase =>
                        resultCase.Error == DraleliaKernelErrorType.NoError && resultCase.Combination != CombinationType.Sls
                            ? resultCase.GetZBottom()
                            : double.NaN

                );
                return double.IsInfinity(res) || res == double.MaxValue ?  double.NaN : res;
            }

            return double.NaN;
        }

        public double GetZBottomSls(IEnumerable<IDraleliaCaseResult> cases)
        {
            if (cases != null && cases.Any())
            {
                // Mirror of GetZBottomUls with Uls excluded instead of Sls.
                double res = cases.NoNaNMin(resultCase =>
                        resultCase.Error == DraleliaKernelErrorType.NoError && resultCase.Combination != CombinationType.Uls
                            ? resultCase.GetZBottom()
                            : double.NaN

                );
                return double.IsInfinity(res) || res == double.MaxValue ?  double.NaN : res;
            }

            return double.NaN;
        }

        public double GetZAnchorBottom(IEnumerable<IDraleliaCaseResult> cases)
        {
            if (cases != null && cases.Any())
            {
                // Only non-errored anchor-wall cases contribute, and the depth is read from the
                // global equilibrium result Za1 rather than from GetZBottom.
                double res = cases.NoNaNMin(resultCase =>
                        resultCase.Error == DraleliaKernelErrorType.NoError && resultCase.WallType == WallDisplayType.AnchorWall
                            ? resultCase.GlobalEquilibriumResults.Za1
                            : double.NaN

                );
                return double.IsInfinity(res) || res == double.MaxValue ? double.NaN : res;
            }

            return double.NaN;
        }

        public bool IsAnyCaseInError(WallDisplayType wallType, CombinationType combination)
        {
            // With UlsAndSls this checks every combination for the wall; a wall with no matching
            // cases yields false.
            return Results.Where(x=>x.WallType == wallType && (x.Combination == combination || combination == CombinationType.UlsAndSls))
                .Any(x=>x.Error != DraleliaKernelErrorType.NoError);
        }

        public int NumberOfCases(WallDisplayType wallType, CombinationType combination)
        {
            // Uses the same filter as IsAnyCaseInError, so the count covers exactly the cases that
            // method inspects.
            return Results.Where(x => x.WallType == wallType && (x.Combination == combination || combination == CombinationType.UlsAndSls)).Count();
        }
        public bool IsAnyCaseInError()
        {
            return Results.Any(x=>x.Error != DraleliaKernelErrorType.NoError);
        }

        /// <summary>
        /// Eurocode7 scenarios put the combination first in the name, because the same wall and
        /// result case then occur under several combinations.
        /// </summary>
        public string GetShortCaseName(IDraleliaCaseResult draleliaCase)
        {
            // The Eurocode7 form prints ResultCase through GetDescription, while the other form
            // prints the enum's own name, so the two texts can differ for the same case.
            if (_scenario.CalculationMethod ==Common.Enums.DraleliaCalculationMethod.Eurocode7)
                return draleliaCase.Combination + " " + draleliaCase.WallType + " " + draleliaCase.ResultCase.GetDescription();   

            return draleliaCase.WallType + " " + draleliaCase.ResultCase;   
        }

        public string GetCaseName(IDraleliaCaseResult draleliaCase)
        {
           // Localization keys are built from enum names, e.g. DraleliaResultCase_ followed by the
           // ResultCase member name, so renaming an enum member changes the key looked up.
           if (_scenario.CalculationMethod ==Common.Enums.DraleliaCalculationMethod.Eurocode7)
                return _scenario.Description + " "+Common.Language.LanguageProvider.Get(draleliaCase.Combination.GetDescription()) + " " + Common.Language.LanguageProvider.Get("DraleliaResultCase_" + draleliaCase.ResultCase);   
            
            return _scenario.Description + " " + Common.Language.LanguageProvider.Get("DraleliaResultCase_" + draleliaCase.ResultCase);   
        }

        public void ExportToDurability(Interfaces.IDataProvider dataProvider,Durability.Interface.IDurabilityProject durabilityProject)
        {
            // Every project type other than HeadWallAndAnchorWall exports each qualifying case on
            // its own: no error, not pure Sls, and flagged ExportToDurability. Each such case gets
            // a fresh scenario from the data provider.
            if (_scenario.ProjectType != Common.Enums.DraleliaProjectType.HeadWallAndAnchorWall)
            {
                foreach (var result in Results)
                {
                    if (result.Error == DraleliaKernelErrorType.NoError && 
                        result.Combination != CombinationType.Sls &&
                        result.ExportToDurability)
                    {
                        var durabilityScenario = dataProvider.GetScenario(durabilityProject);
                        // The classical method maps to the durability ASD method; Eurocode 7 maps
                        // to EC3.
                        durabilityScenario.CalculationMethod = _scenario.CalculationMethod == Common.Enums.DraleliaCalculationMethod.ClassicalMethod ? Common.Enums.CalculationMethod.ASD : Common.Enums.CalculationMethod.EC3;
                        durabilityScenario.Description = GetCaseName(result);

                        Shared.Interface.IWall wallToCompute = null , draleliaWall = null;
                        // Any wall type other than HeadWall is treated as the anchor wall, and
                        // only that path marks the anchor wall as present.
                        if (result.WallType == WallDisplayType.HeadWall)
                        {
                            wallToCompute = durabilityScenario.HeadWall;
                            draleliaWall = _scenario.HeadWall;
                        }
                        else
                        {
                            wallToCompute = durabilityScenario.AnchorWall;
                            draleliaWall = _scenario.AnchorWall;
                            durabilityScenario.IsAnchorWallPresent = true;
                        }
                        wallToCompute.Loads = result.LevelResults.Select(x => x.CopyKNToMN()).ToList();
                        Shared.Wall.ExportToDurability(draleliaWall,wallToCompute);
                        // Sheet pile length is the top level minus the case's bottom level: a top
                        // at 2.0 and a bottom at -10.5 give 12.5.
                        wallToCompute.SteelQuantities.LSsp = draleliaWall.Geometry.ZTopSheetPile - result.GetZBottom();
                        if (_scenario.ProjectType == DraleliaProjectType.AnchorWall)
                        {
                            var anchorage = dataProvider.Get<Durability.Anchor.IAnchorage>();
                            anchorage.ZAnchorWall = _scenario.AnchorTieRod.ZAnchorWall;
                            // Only an AnchorWall project adds an anchorage in this branch; its
                            // reactions are divided by 1000, so 250 becomes 0.25.
                            anchorage.ReactionUlsAxialPerUnitLength = _scenario.AnchorTieRod.ReactionUlsAxialPerUnitLength / 1000;
                            anchorage.ReactionSlsAxialPerUnitLength = _scenario.AnchorTieRod.ReactionSlsAxialPerUnitLength / 1000;
                            durabilityScenario.Anchors.Add(anchorage);
                        }
                        durabilityProject.Scenarios.Add(durabilityScenario);
                    }
                }
            }
            else
            {
                // For a HeadWallAndAnchorWall project, each head-wall case is paired with the first
                // anchor-wall case that has the same result case and the same combination. The
                // pair goes into one scenario. The break limits each head case to one pair, and a
                // head case with no matching anchor case is dropped.
                foreach (var headResult in Results)
                {
                    if (headResult.WallType != WallDisplayType.HeadWall ||
                        headResult.Error != DraleliaKernelErrorType.NoError ||
                        headResult.Combination == CombinationType.Sls ||
                        !headResult.ExportToDurability) continue;

                    foreach (var anchorResult in Results)
                    {
                        if (anchorResult.WallType != WallDisplayType.AnchorWall ||
                            anchorResult.Error != DraleliaKernelErrorType.NoError ||
                            headResult.ResultCase != anchorResult.ResultCase ||
                            headResult.Combination != anchorResult.Combination) continue;

                        var durabilityScenario = dataProvider.GetScenario(durabilityProject);
                        durabilityScenario.Description = GetCaseName(headResult);
                        durabilityScenario.IsAnchorWallPresent = true;

                        if (headResult.Error == DraleliaKernelErrorType.NoError)
                        {
                            durabilityScenario.HeadWall.Loads = headResult.LevelResults.Select(x => x.CopyKNToMN()).ToList();
                            Shared.Wall.ExportToDurability(_scenario.HeadWall,durabilityScenario.HeadWall);
                            durabilityScenario.HeadWall.SteelQuantities.LSsp = _scenario.HeadWall.Geometry.ZTopSheetPile - headResult.GetZBottom();
                        }

                        if (anchorResult.Error == DraleliaKernelErrorType.NoError)
                        {
                            durabilityScenario.AnchorWall.Loads = anchorResult.LevelResults.Select(x => x.CopyKNToMN()).ToList();
                            Shared.Wall.ExportToDurability(_scenario.AnchorWall,durabilityScenario.AnchorWall);
                            durabilityScenario.AnchorWall.SteelQuantities.LSsp = _scenario.AnchorWall.Geometry.ZTopSheetPile - anchorResult.GetZBottom();
                        }

                        // The anchorage takes both tie-rod levels from the scenario and its Uls
                        // reaction from the head case's horizontal anchor reaction, scaled by
                        // 1/1000; no Sls reaction is set here.
                        var anchorage = dataProvider.Get<Durability.Anchor.IAnchorage>();
                        anchorage.ZAnchorWall = _scenario.TieRods.ZAnchorWall;
                        anchorage.ZHeadWall = _scenario.TieRods.ZHeadWall;
                        anchorage.ReactionUlsAxialPerUnitLength = headResult.GlobalEquilibriumResults.AnchorReactionHorizontal/1000;
                        durabilityScenario.Anchors.Add(anchorage);
                        durabilityProject.Scenarios.Add(durabilityScenario);
                        break;
                    }
                }
            }
            
            // The first scenario in the project becomes current, which may be one that existed
            // before this call rather than one added here.
            if (durabilityProject.Scenarios.Count > 0) 
                durabilityProject.CurrentScenario = durabilityProject.Scenarios[0];
        }
    }
}
