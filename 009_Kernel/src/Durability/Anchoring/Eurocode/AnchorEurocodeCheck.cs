/*
 * Checks an anchor fixation by comparing the axial ULS and SLS reactions per anchor with the
 * inherited resistances FtRd and Ftser.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;


namespace Kernel.Durability.Anchoring.Eurocode
{
    public class AnchorEurocodeCheck : AbstractEurocodeAnchorFixationCheck, IAnchorEurocodeCheck
    {
        public AnchorEurocodeCheck()
        {
        }

        public AnchorEurocodeCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors)
        {
        }


        public override double ReactionULS => ReactionAxialUlsPerAnchor;

        public override double ReactionSLS => ReactionAxialSlsPerAnchor;


        /// <summary>
        /// Both limits are inclusive, so a reaction exactly equal to its resistance passes.
        /// </summary>
        public override bool UlsValid => ReactionULS <= FtRd;


        public override bool SlsValid => ReactionSLS <= Ftser;


        /// <summary>
        /// The check is skipped only when both reactions are exactly zero, as happens when
        /// GetSpacing returns 0 because the head wall section is missing or its width is NaN.
        /// </summary>
        public override bool Needed => !(ReactionULS == 0 && ReactionSLS == 0);


        public override bool Valid => UlsValid && SlsValid;


        public override bool IsBolt => false;
    }
}
