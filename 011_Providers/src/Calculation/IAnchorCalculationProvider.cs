/*
 * Declares the anchoring calculations for a durability scenario. These cover eccentric checks at
 * points of a wall, the full anchorage check, the lists of Eurocode and eccentric cases, and
 * methods that work on an anchorage, a plate or a waling with recommended or suggested values.
 */
using System.Collections.Generic;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Providers.Calculation
{
    public interface IAnchorCalculationProvider
    {
        List<IEccentricSheetPileAtSomePointCheck> ComputeEccentricAtSomePoints(IDurabilityScenario scenario, IWall wall, List<IAbstractEccentricSheetPileAnchorageItemsCheck> levelChecks);

        /// <summary>
        /// isOk is an out flag set alongside the returned anchorage check.
        /// </summary>
        IAnchorageCheck ComputeAnchorage(IDurabilityScenario scenario, IAnchorage anchorage, out bool isOk);

        List<IEurocodeAnchorCase> GetEurocodeCases();

        List<IEccentricAnchorCase> GetEccentricCases();

        void GetRecommandedAnchorage(IDurabilityScenario scenario, IAnchorage anchorage);

        void GetSuggestedAnchorage(IDurabilityScenario scenario, IAnchorage anchorage);

        /// <summary>
        /// Unlike the other recommendation methods, this one returns a bool and takes flags for a
        /// bolt and for the anchor wall.
        /// </summary>
        bool GetRecommendedPlate(IDurabilityScenario scenario, IWall wall, IAnchorage anchorage, IAnchorFixationContext anchorContext, IWallAnchorParameters wallParameters, bool isBolt, bool isAnchorWall, IPlate plate);

        void GetRecommendedWaling(IDurabilityScenario scenario, IWall wall, IAnchorage anchorage, IWallAnchorParameters anchorParameters, bool changeSValue, bool isAnchorWall);
    }
}
