/*
 * Base for Eurocode checks of the anchorage items on the wall. It derives the design force Fed
 * from the head wall's horizontal ULS reaction per anchor. Depending on flags of the wall's
 * Eurocode case, it then builds a flange shear sub-check and a web tension sub-check from Fed. A
 * plate check assigned by derived classes completes the set, and Valid combines all three in a
 * fixed order. The sub-checks are created anew on every property read, so they follow the current
 * inputs.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.Interfaces;
using Kernel.Durability.Anchoring.Shared;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks;
using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.SheetPileChecks.Interfaces;


namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems
{
    public abstract class AbstractEurocodeAnchorageItemsCheck : AbstractAnchorageItemsCheck, IAbstractEurocodeAnchorageItemsCheck
    {
        protected IDurabilityScenario _durabilityScenario;


        public AbstractEurocodeAnchorageItemsCheck(IDurabilityScenario durabilityScenario, ISheetSection sheetSection, IAnchorage anchorage, IWallAnchorParameters wallAnchorParameters, IAnchorFixationContext anchorFixationContext, IGammaFactors gammaFactors, IBetaFactors betaFactors, IWalingSfFactor walingSfFactor) : base(durabilityScenario, sheetSection, anchorage, wallAnchorParameters, anchorFixationContext, gammaFactors, walingSfFactor)
        {
            _durabilityScenario = durabilityScenario;
            BetaFactors = betaFactors;
        }


        /// <summary>
        /// This is virtual, so a derived class can return another case, and that changes whether
        /// Fed is divided by N.
        /// </summary>
        public virtual EnumEurocodeAnchoringCase EurocodeAnchoringCase => WallAnchorParameters.EurocodeCase.Case;


        public override AnchorCalculationMethod AnchorCalculationMethod => AnchorCalculationMethod.EC35;


        public IBetaFactors BetaFactors { get; }


        public double Fed
        {
            get
            {
                // In the four double cases the per-anchor reaction is shared over N of the wall's
                // Eurocode case. For example, a reaction of 120 with N = 2 gives Fed = 60. The
                // reaction itself is computed with the head wall's Eurocode case and main section,
                // not with the SheetSection passed to this check.
                if (EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_C_A_E || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_D_A_E || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_E_A_E || EurocodeAnchoringCase == EnumEurocodeAnchoringCase.Double_Case_F_A_E)
                    return AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase) / WallAnchorParameters.EurocodeCase.N;

                return AnchorUtilities.ReactionUlsHorizontalPerAnchor(_durabilityScenario, Anchorage, _durabilityScenario.HeadWall.MainPicker.SheetSection, Anchorage.HeadWallParameters.EurocodeCase);
            }
        }

        public bool NeedToCheckShearResistanceOfFlange => WallAnchorParameters.EurocodeCase.NeedToCheckShearResistanceOfFlange;

        public IShearResistanceFlangeCheck ShearResistanceFlangeCheck
        {
            get
            {
                if (!NeedToCheckShearResistanceOfFlange)
                    return null;

                // Returns null when the flag is off, so callers must test
                // NeedToCheckShearResistanceOfFlange first, as Valid does.
                return new ShearResistanceFlangeCheck(Fed, AnchorFixationContext.FrontPlate, SheetSection, GammaFactors, BetaFactors);
            }
        }

        public bool NeedToCheckTensileResistanceWebs => WallAnchorParameters.EurocodeCase.NeedToCheckTensileResistanceWebs;

        public ITensileResistanceWebsCheck TensileResistanceWebsCheck
        {
            get
            {
                if (!NeedToCheckTensileResistanceWebs)
                    return null;

                // The web check receives the force of all anchors, Fed times NumberOfAnchor, while
                // the flange check receives Fed alone.
                return new TensileResistanceWebsCheck(Fed * Anchorage.NumberOfAnchor, AnchorFixationContext.FrontPlate, SheetSection, GammaFactors, BetaFactors);
            }
        }

        /// <summary>
        /// Derived classes must assign this before Valid is read, because Valid dereferences it
        /// once the web and flange checks pass.
        /// </summary>
        public PlatesChecks.IEurocodePlateCheck PlateCheck { get; protected set; }


        public override bool Needed => Anchorage.PlateVerification;


        public override bool Valid
        {
            get
            {
                // Order matters: each sub-check is read only when its flag is set, and a failure
                // returns false before the plate is consulted.
                if (NeedToCheckTensileResistanceWebs && !TensileResistanceWebsCheck.Valid)
                    return false;

                if (NeedToCheckShearResistanceOfFlange && !ShearResistanceFlangeCheck.Valid)
                    return false;

                if (!PlateCheck.Needed)
                    return true;

                return PlateCheck.Valid;
            }
        }
    }
}
