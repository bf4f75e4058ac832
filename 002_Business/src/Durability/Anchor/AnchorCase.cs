/*
 * Declares the anchoring case contracts used by the two anchor calculation methods. IAnchorCase
 * carries anchor and bolt counts, N, and flags for waling, bolt and swivel. The eccentric variant
 * is keyed by AnchorEccentricCaseType and also maps to a plate case. The Eurocode variant is keyed
 * by EnumEurocodeAnchoringCase and reports which resistance checks apply and whether U piles are
 * accepted. AnchorCase leaves every count and flag to its subclasses except N.
 */
using Common.Enums;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// In EurocodeAnchorCase, Double_Case_C_A_E and Double_Case_D_A_E give two anchors, and
    /// Double_Case_E_A_E and Double_Case_F_A_E give two bolts.
    /// </summary>
    public enum EnumEurocodeAnchoringCase
    {
        Case74,

        Case74_Swivel,

        Case75a,

        Case75a_Swivel,

        Case75b,

        Case75b_Swivel,
        
        Case76,

        Case76_Swivel,

        Double_Case_C_A_E,

        Double_Case_D_A_E,

        Double_Case_E_A_E,

        Double_Case_F_A_E
    }

    public interface IAnchorCase
    {
        AnchorCalculationMethod AnchorCalculationMethod { get; }
        int NumberOfBolt { get; set; }
        int N { get; set; }
        int NumberOfAnchor { get; set; }
        bool IsWalingPresent { get; }
        bool IsBoltPresent { get; }
        bool IsSwivelPresent { get; }
    }

    public interface IEccentricAnchorCase : IAnchorCase
    {
        IEccentricAnchorCase CopyFrom();

        AnchorEccentricCaseType Case { get; set; }

        EnumCasePlate InternalCase { get; }
    }

    public interface IEurocodeAnchorCase : IAnchorCase
    {
        IEurocodeAnchorCase CopyFrom();

        EnumEurocodeAnchoringCase Case { get; set; }

        bool NeedToCheckShearResistanceToLocalTransverseForce { get; }

        bool NeedToCheckTensileResistanceWebs { get; }

        bool NeedToCheckShearResistanceOfFlange { get; }

        bool AcceptUPile { get; }
    }

    public abstract class AnchorCase : IAnchorCase
    {
        public abstract AnchorCalculationMethod AnchorCalculationMethod { get; }

        public abstract bool IsWalingPresent { get; }

        public abstract bool IsBoltPresent { get; }

        public abstract int NumberOfBolt { get; set; }

        public abstract bool IsSwivelPresent { get; }

        public abstract int NumberOfAnchor { get; set; }

        /// <summary>
        /// N is plain storage here; EurocodeAnchorCase derives its bolt count from it.
        /// </summary>
        public int N { get; set; }
    }
}
