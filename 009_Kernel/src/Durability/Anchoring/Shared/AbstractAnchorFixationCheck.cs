/*
 * Shared base for anchor fixation checks. It holds the scenario, anchorage, fixation context,
 * sheet section and gamma factors. Through AnchorUtilities it turns the anchorage reactions into
 * axial values per anchor and horizontal values per bolt. Derived classes state the calculation
 * method and decide when the check is needed and valid.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;

using System.Collections.Generic;
using Kernel.Durability.Anchoring.Shared.Interfaces;


namespace Kernel.Durability.Anchoring.Shared
{
    public abstract class AbstractAnchorFixationCheck : IAbstractAnchorFixationCheck
    {
        protected IDurabilityScenario _durabilityScenario;


        /// <summary>
        /// This constructor leaves every input null, so the reaction properties throw a
        /// NullReferenceException until a scenario and anchorage are present, since they
        /// dereference both.
        /// </summary>
        public AbstractAnchorFixationCheck()
        {
        }


        public AbstractAnchorFixationCheck(IDurabilityScenario durabilityScenario, IAnchorage anchorage, IAnchorFixationContext anchorFixationContext, ISheetSection sheetSection, IGammaFactors gammaFactors)
        {
            _durabilityScenario = durabilityScenario;
            SheetSection = sheetSection;
            Anchorage = anchorage;
            AnchorFixationContext = anchorFixationContext;
            GammaFactors = gammaFactors;
        }


        public ISheetSection SheetSection { get; set; }

        public IAnchorage Anchorage { get; }

        public IAnchorFixationContext AnchorFixationContext { get; }

        public IGammaFactors GammaFactors { get; }


        /// <summary>
        /// Picks the head wall's Eurocode case when the scenario uses EC35 and the eccentric case
        /// otherwise. That choice decides the N and the bolt count used by the reactions below.
        /// </summary>
        private IAnchorCase _anchorCase
        {
            get
            {
                if (_durabilityScenario.AnchorCalculationMethod == AnchorCalculationMethod.EC35)
                    return Anchorage.HeadWallParameters.EurocodeCase;
                return Anchorage.HeadWallParameters.EccentricCase;
            }
        }

        /// <summary>
        /// Every reaction uses the head wall's main picker section rather than the SheetSection
        /// property, and each one is recomputed on every read.
        /// </summary>
        public double ReactionAxialUlsPerAnchor => AnchorUtilities.ReactionUlsAxialPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, _anchorCase);

        public double ReactionAxialSlsPerAnchor => AnchorUtilities.ReactionSlsAxialPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, _anchorCase);

        public double ReactionUlsPerBolt => AnchorUtilities.ReactionUlsHorizontalPerBolt(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, _anchorCase);

        public double ReactionSlsPerBolt => AnchorUtilities.ReactionSlsHorizontalPerBolt(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, _anchorCase);

        public abstract Common.Enums.CalculationMethod CalculationMethod { get; }

        public abstract bool Needed { get; }

        public abstract bool Valid { get; }

        /// <summary>
        /// The list starts empty, so callers can append messages without a null check.
        /// </summary>
        public List<string> Errors { get; set; } = new List<string>();
    }
}
