/*
 * Swivel variant of the Eurocode-data eccentric anchor plate. It keeps the same sizing and force
 * but reports plate case E and anchoring case Double_Case_F_A_E, and it bases DPrime on the swivel
 * diameter Dsp instead of the hole diameter.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks;


namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks
{
    public class EccentricPlateAnchorCheckWithEurocodeDataWithSwivel : EccentricPlateAnchorCheckWithEurocodeData
    {
        public EccentricPlateAnchorCheckWithEurocodeDataWithSwivel(IDurabilityScenario scenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IPlate plate, IGammaFactors gammaFactors)
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
            // Repeats the base constructor's condition and steps, so Plate.D and the suggested Ta,
            // Ba and Ha are set again from the same inputs.
            if (anchorFixationContext.AnchorFixation != null && anchorage.AnchorContext.AnchorFixation != null)
            {
                Plate.D = anchorFixationContext.AnchorFixation.UpsetThreadDiameter + anchorFixationContext.AnchorFixation.Tolerance;
                CalculateSuggestedValues();
            }
        }

        public override EnumCasePlate Case
        {
            get { return EnumCasePlate.E; }
        }

        public override double DPrime
        {
            // Mean of swivel and nut diameters, e.g. Dsp = 60 and Dsg = 90 give 75.
            get { return 0.5 * (Plate.Swivel.Dsp + Plate.Nut.Dsg); }
        }

        public override EnumEurocodeAnchoringCase EurocodeAnchoringCase
        {
            get { return EnumEurocodeAnchoringCase.Double_Case_F_A_E; }
        }
    }
}
