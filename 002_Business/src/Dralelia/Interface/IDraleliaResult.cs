/*
 * Gathers the output of a Dralelia run: a synthesis for the head wall and one for the anchor wall,
 * the calculation method, the seismic flag, the project type, and the list of case results. Its
 * query methods take a wall type, a combination and a result case, or an explicit set of cases.
 * They return matching cases, worst cases, counts, bottom levels, error flags or case names.
 * ExportToDurability passes the results on to a durability project.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Durability.Interface;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface IDraleliaResult
    {
        IDraleliaResult CopyFrom();

        /// <summary>
        /// Head wall summary
        /// </summary>
        IDraleliaWallResultSynthesis HeadWallResultSynthesis { get; set; }

        /// <summary>
        /// Anchor wall summary
        /// </summary>
        IDraleliaWallResultSynthesis AnchorWallResultSynthesis { get; set; }

        DraleliaCalculationMethod CalculationMethod { get; set; }

        bool IsSeismic { get; set; }

        DraleliaProjectType ProjectType { get; set; }

        List<IDraleliaCaseResult> Results { get; set; }

        /// <summary>
        /// Returns a list rather than a single case, so more than one case can come back for one
        /// wall type and combination.
        /// </summary>
        List<IDraleliaCaseResult> FindWorstCase(WallDisplayType wallType, CombinationType combination);

        int NumberOfCases(WallDisplayType wallType, CombinationType combination);

        IEnumerable<IDraleliaCaseResult> GetWallResults(WallDisplayType wallType);

        List<IDraleliaCaseResult> GetWallResult(WallDisplayType wallType, DraleliaResultCase resultCase, CombinationType combination);

        /// <summary>
        /// The three Z getters take their cases as an argument. A sequence such as the one
        /// GetWallResults returns fits that parameter type.
        /// </summary>
        double GetZBottomUls(IEnumerable<IDraleliaCaseResult> cases);

        double GetZBottomSls(IEnumerable<IDraleliaCaseResult> cases);

        double GetZAnchorBottom(IEnumerable<IDraleliaCaseResult> cases);

        bool IsAnyCaseInError(WallDisplayType wallType, CombinationType combination);

        bool IsAnyCaseInError();

        /// <summary>
        /// Transfert results to durability : must be called after computation, even in Selnoza/Absi method
        /// </summary>
        void ExportToDurability(IDataProvider dataProvider, IDurabilityProject durabilityProject);

        string GetCaseName(IDraleliaCaseResult draleliaCase);

        string GetShortCaseName(IDraleliaCaseResult draleliaCase);
    }
}
