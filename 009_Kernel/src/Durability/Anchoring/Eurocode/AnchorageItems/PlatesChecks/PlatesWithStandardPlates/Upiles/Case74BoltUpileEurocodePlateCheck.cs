/*
 * Checks a standard U-pile plate held by a bolt. The design force is taken per bolt, the loads
 * pass only when FMVRd, FRdL1 and FRdL2 are all valid, and sizes come from the shared U-pile
 * routine.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles;
using Kernel.Durability.Anchoring.Shared;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.PlatesWithStandardPlates.Upiles
{
    public class Case74BoltUpileEurocodePlateCheck : AbstractUpileStandardEurocodePlateCheck, ICase74BoltUpileEurocodePlateCheck
    {
        public Case74BoltUpileEurocodePlateCheck(IDurabilityScenario scenario, 
                                                 ISheetSection sheetSection, 
                                                 IAnchorage anchorage, 
                                                 IWallAnchorParameters wallAnchorParameters, 
                                                 IAnchorFixationContext anchorFixationContext, 
                                                 IPlate plate, 
                                                 IGammaFactors gammaFactors) 
            : base(scenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, plate, gammaFactors)
        {
        }
        public override double Fed
        {
            // Uses the Eurocode case of the anchorage's head wall and the main picker's sheet
            // section, not the SheetSection passed in. Because Fed is overridden, the shared
            // routine's load-based thickness also follows this per-bolt reaction.
            get { return AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase); }
        }

        public override double FlexuralWidth
        {
            get { return Plate.Ba; }
        }

        public override double FlexuralHeight
        {
            get { return Plate.Ha; }
        }

        public override bool LoadsCheck
        {
            // Relies on the base validity flags rather than comparing Fed directly, as the other
            // U-pile cases do.
            get { return FMVRdValid && FRdL1Valid && FRdL2Valid; }
        }

        public override bool IsBolt
        {
            get { return true; }
        }

        public override void CalculateSuggestedValues()
        {
            CalculateSuggestedValues_Upiles_Method01();
        }
    }
}
