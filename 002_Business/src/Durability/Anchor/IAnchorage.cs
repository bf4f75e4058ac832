/*
 * Describes one anchorage level of a durability scenario: its position values, counts, lengths and
 * reactions per unit length, a bolt context and an anchor context, head and anchor wall
 * parameters, and verification flags. The Calculate queries take IsMainWall, so each can answer
 * differently for the head wall and the anchor wall. Refresh updates the anchorage from a sheet
 * pile provider and a scenario.
 */
using Business.Durability.EPD;
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Anchor
{
    public interface IAnchorage
    {
        IAnchorage CopyFrom();

        string ExcelId { get; set; }

        int Number { get; set; }

        double ZHeadWall { get; set; }

        double ZAnchorWall { get; set; }

        int NumberOfAnchor { get; set; }

        double LEmbedded { get; set; }

        double LFree { get; set; }

        double Beta { get; set; }

        double ReactionUlsAxialPerUnitLength { get; set; }
        
        double ReactionSlsAxialPerUnitLength { get; set; }

        /// <summary>
        /// BoltContext and AnchorContext share the IAnchorFixationContext type, so each exposes a
        /// fixation, a filter and a front and back plate.
        /// </summary>
        IAnchorFixationContext BoltContext { get; set; }

        IAnchorFixationContext AnchorContext { get; set; }

        bool AnchorWallVerification { get; set; }

        bool PlateVerification { get; set; }

        bool SismicalCheck { get; set; }

        IWallAnchorParameters HeadWallParameters { get; set; }

        IWallAnchorParameters AnchorWallParameters { get; set; }

        EccentricDetailsDisplayType AnchorFixationType { get; set; }


        /// <summary>
        /// True to print the anchorage in PDF report
        /// </summary>
        bool IsToPrint { get; set; }

        bool CalculateFrontPlate(bool IsMainWall);
        bool CalculateBoltFrontPlate(bool IsMainWall);
        bool CalculateBackPlate(bool IsMainWall);
        bool CalculateBoltBackPlate(bool IsMainWall);
        bool CalculateFrontSwivel(bool IsMainWall);
        bool CalculateBackSwivel(bool IsMainWall);

        bool IsNEqualTo1(AnchorCalculationMethod anchorCalculationMethod);

        void Refresh(ISheetPileProvider provider, IDurabilityScenario scenario);
    }
}
