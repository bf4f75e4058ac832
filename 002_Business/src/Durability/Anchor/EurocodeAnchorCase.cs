/*
 * Derives the Eurocode anchoring properties from one EnumEurocodeAnchoringCase value and N. From
 * them it reports swivel, waling and bolt presence, anchor and bolt counts, which local resistance
 * checks apply, and whether U piles are accepted. The count setters discard their values, so Case
 * and N are the only inputs that change these results. The constructor sets N from the starting
 * case.
 */
using Common.Enums;

namespace Business.Durability.Anchor
{
    public class EurocodeAnchorCase : AnchorCase,  IEurocodeAnchorCase
    {

        /// <summary>
        /// The constructor first sets N from the case; the initializer then overwrites it with this
        /// instance's N.
        /// </summary>
        public IEurocodeAnchorCase CopyFrom()
        {
            return new EurocodeAnchorCase(Case) { N = N};
        }

        /// <summary>
        /// N defaults to 2 for Case74 and to 1 for every other case. Changing Case later does not
        /// update N.
        /// </summary>
        public EurocodeAnchorCase(EnumEurocodeAnchoringCase eurocodeCase){
            Case = eurocodeCase;
            if (eurocodeCase == EnumEurocodeAnchoringCase.Case74)
                N = 2;
            else
                N = 1;
        }

        public override AnchorCalculationMethod AnchorCalculationMethod
        {
            get { return AnchorCalculationMethod.EC35; }
        }

        public EnumEurocodeAnchoringCase Case{
            get;
            set;
        }

        /// <summary>
        /// True for the four _Swivel cases and for Double_Case_D_A_E and Double_Case_F_A_E.
        /// </summary>
        public override bool IsSwivelPresent{
            get {
                return Case == EnumEurocodeAnchoringCase.Case74_Swivel ||
                          Case == EnumEurocodeAnchoringCase.Case75a_Swivel ||
                          Case == EnumEurocodeAnchoringCase.Case75b_Swivel ||
                          Case == EnumEurocodeAnchoringCase.Case76_Swivel ||
                          Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E ||
                          Case == EnumEurocodeAnchoringCase.Double_Case_F_A_E;
            }
        }

        /// <summary>
        /// False only for Case75a, Case75b and their swivel variants.
        /// </summary>
        public override bool IsWalingPresent{
            get {
                return Case == EnumEurocodeAnchoringCase.Case74 ||
                  Case == EnumEurocodeAnchoringCase.Case74_Swivel ||
                  Case == EnumEurocodeAnchoringCase.Case76 ||
                  Case == EnumEurocodeAnchoringCase.Case76_Swivel ||
                  Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E ||
                  Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E ||
                  Case == EnumEurocodeAnchoringCase.Double_Case_E_A_E ||
                  Case == EnumEurocodeAnchoringCase.Double_Case_F_A_E;
            }
        }

        /// <summary>
        /// Follows the bolt count: Case74 with N set to 1 has 0 bolts, so no bolt is reported.
        /// </summary>
        public override bool IsBoltPresent
        {
            get { return NumberOfBolt != 0; }
        }

        /// <summary>
        /// The same six cases as the web tension check.
        /// </summary>
        public bool NeedToCheckShearResistanceOfFlange
        {
            get
            {
                return Case == EnumEurocodeAnchoringCase.Case74 ||
                       Case == EnumEurocodeAnchoringCase.Case74_Swivel ||
                       Case == EnumEurocodeAnchoringCase.Case75a ||
                       Case == EnumEurocodeAnchoringCase.Case75a_Swivel ||
                       Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E ||
                       Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E;
            }
        }

        public bool NeedToCheckTensileResistanceWebs
        {
            get
            {
                return Case == EnumEurocodeAnchoringCase.Case74 ||
                        Case == EnumEurocodeAnchoringCase.Case74_Swivel ||
                        Case == EnumEurocodeAnchoringCase.Case75a ||
                        Case == EnumEurocodeAnchoringCase.Case75a_Swivel ||
                        Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E ||
                        Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E;
            }
        }

        /// <summary>
        /// Case75b, Case76 and their swivel variants. None of these is in the flange or web set,
        /// and none of the double cases is checked here.
        /// </summary>
        public bool NeedToCheckShearResistanceToLocalTransverseForce
        {
            get
            {
                return Case == EnumEurocodeAnchoringCase.Case75b ||
                        Case == EnumEurocodeAnchoringCase.Case75b_Swivel ||
                        Case == EnumEurocodeAnchoringCase.Case76 ||
                        Case == EnumEurocodeAnchoringCase.Case76_Swivel;
            }
        }

        /// <summary>
        /// Double_Case_E_A_E and Double_Case_F_A_E give 2 whatever N is. Otherwise N of 1 or less
        /// gives 0. With N of 2 or more, the Case74 variants give 1, the Case75b variants give 2,
        /// and the rest give 0. For example, Case75b with N = 3 gives 2.
        /// </summary>
        public override int NumberOfBolt
        {
            get
            {
                if (Case == EnumEurocodeAnchoringCase.Double_Case_E_A_E || 
                    Case == EnumEurocodeAnchoringCase.Double_Case_F_A_E)
                {
                    return 2;
                }
                if (this.N <=1)
                {
                    return 0;
                }
                switch (Case)
                {
                    case EnumEurocodeAnchoringCase.Case74:
                    case EnumEurocodeAnchoringCase.Case74_Swivel:
                        return 1;
                    case EnumEurocodeAnchoringCase.Case75b:
                    case EnumEurocodeAnchoringCase.Case75b_Swivel:
                        return 2;
                    default:
                        return 0;
                }
            }
            // Ignores the value, so setting the bolt count through IAnchorCase has no effect.
            set
            {

            }
        }

        /// <summary>
        /// Two anchors for Double_Case_C_A_E and Double_Case_D_A_E, one for every other case; the
        /// setter ignores its value.
        /// </summary>
        public override int NumberOfAnchor
        {
            get
            {
                if (Case == EnumEurocodeAnchoringCase.Double_Case_C_A_E || Case == EnumEurocodeAnchoringCase.Double_Case_D_A_E)
                {
                    return 2;
                }
                return 1;
            }
            set
            {
            }
        }


        /// <summary>
        /// False for the same four cases that need the local transverse force check, true for all
        /// others.
        /// </summary>
        public bool AcceptUPile
        {
            get {
                switch (Case)
                {
                    case EnumEurocodeAnchoringCase.Case75b:
                    case EnumEurocodeAnchoringCase.Case75b_Swivel:
                    case EnumEurocodeAnchoringCase.Case76:
                    case EnumEurocodeAnchoringCase.Case76_Swivel:
                        return false;
                    default:
                        return true;
                }
            }
        }
    }

}
