/*
 * A durability scenario: calculation and result modes, gamma and anchor factors, service life, EPD
 * scenarios and options, and the list of anchorages with a selected one. Anchor helpers answer for
 * one wall's parameters whether a bolt, swivel or waling applies, and corrosion helpers give
 * totals per wall. AnchorCalculationMethod is read by Swivel.Refresh, which picks the plate grade
 * list for a non-anchor wall whenever the method is not EC35.
 */
using Business.Durability.Anchor;
using Business.Durability.EPD;
using Business.Interfaces;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Interface
{
    public interface IDurabilityScenario: IScenario
    {
        IDurabilityScenario CopyFrom();

        /// <summary>
        /// Specify if results are retained or not for display
        /// </summary>
        bool IsRetained { get; set; }

        bool IsAnchorWallPresent { get; set; }

        CalculationMethod CalculationMethod { get; set; }

        ResultsComputationType ResultType { get; set; }

        ChartDisplayPropertyType ChartDisplayPropertyType { get; set; }
        
        IGammaStandard GammaStandard { get; set; }

        IGammaFactors SpecificGammaFactors { get; set; }

        AnchorCalculationMethod AnchorCalculationMethod { get; set; }
        
        IWalingSfFactor WalingSfFactor { get; set; }

        IAnchorSfFactors AnchorSfFactors { get; set; }

        int ServiceLife { get; set; }
       
        List<IEPDScenario> EPDScenarios { get; set; }

        double FS { get; set; }

        double FSMax { get; set; }

        bool SumEPDA4 { get; set; }

        bool SumEPDC3AndD { get; set; }

        bool CalculateEPDHeadWall { get; set; }

        bool CalculateEPDAnchorWall { get; set; }

        /// <summary>
        /// Specify if the LCA mode is activated or not
        /// </summary>
        bool IsLCAComparisonActivated { get; set; }

        List<IAnchorage> Anchors { get; set; }

        /// <summary>
        /// SelectedAnchor is a settable int and AnchorSelected is get-only, so the selection can be
        /// changed only through SelectedAnchor.
        /// </summary>
        int SelectedAnchor { get; set; }

        IAnchorage AnchorSelected { get; }

        /// <summary>
        /// null = not enough data to check
        /// </summary>
        bool? AreAnchorResultsOk { get; set; }

        /// <summary>
        /// HasBolt, HasSwivel and HasWaling each take one wall's parameters, so the answer can
        /// differ between the head wall and the anchor wall.
        /// </summary>
        bool HasBolt(IWallAnchorParameters wall);

        bool HasSwivel(IWallAnchorParameters wall);

        bool HasWaling(IWallAnchorParameters wall);

        bool BucklingNeeded(IWall wall);

        /// <summary>
        /// False if english project or if unit sytem is in imperial, true otherwise
        /// </summary>
        bool EnableEPDForThisProject { get; }

        double GetTotalCorrosion(IWall wall, ICorrosionValue corrosion, bool isFront);

        double GetTotalCorrosion(IWall wall, ICorrosionValue corrosion);

        /// <summary>
        /// Service life is passed here as a double, although ServiceLife is an int.
        /// </summary>
        double GetCorrosionEC3(ICorrosionTableLine corrosionTable, double cir, double serviceLife);
    }
}
