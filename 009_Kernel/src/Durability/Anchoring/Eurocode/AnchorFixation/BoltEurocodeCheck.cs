/*
 * Checks a bolted fixation: the horizontal ULS and SLS reactions per bolt, taken over one section
 * width, must not exceed the inherited FtRd and Ftser.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;


namespace Kernel.Durability.Anchoring.Eurocode.AnchorFixation
{
    public class BoltEurocodeCheck : AbstractEurocodeAnchorFixationCheck, IBoltEurocodeCheck
    {

        public BoltEurocodeCheck(IDurabilityScenario scenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors) : base(scenario, anchorage, anchorFixationContext, sheetSection, gammaFactors)
        {
        }

        public override double ReactionULS => ReactionUlsPerBolt;
        public override double ReactionSLS => ReactionSlsPerBolt;


        public override bool UlsValid => ReactionULS <= FtRd;


        public override bool SlsValid => ReactionSLS <= Ftser;


        /// <summary>
        /// Both reactions being zero means there is nothing to check, for example when the head
        /// wall section is null and the per-system reaction is 0.
        /// </summary>
        public override bool Needed =>  !(ReactionULS == 0 && ReactionSLS ==0); 


        public override bool Valid => UlsValid && SlsValid;

        public override bool IsBolt => true;
    }

}
