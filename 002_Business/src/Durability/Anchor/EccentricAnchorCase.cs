/*
 * Derives the eccentric anchoring properties from one AnchorEccentricCaseType value. From that
 * value it reports whether waling, bolts and a swivel are present, how many anchors and bolts
 * there are, and which plate case applies. The stored anchor and bolt counts are returned only for
 * cases without a fixed count, so setting a count never changes what a fixed case reports.
 */
using Common.Enums;

namespace Business.Durability.Anchor
{
    public class EccentricAnchorCase : AnchorCase, IEccentricAnchorCase
    {
        private AnchorEccentricCaseType _case;

        /// <summary>
        /// The anchor count is read through the getter, so for CASE_E, CASE_E_A_E, CASE_F and
        /// CASE_F_A_E the copy stores 1, not the stored value. N is reset to 1 and the stored bolt
        /// count is not copied, so the copy's bolt count starts again at 1.
        /// </summary>
        public IEccentricAnchorCase CopyFrom() {
            var eac = new EccentricAnchorCase(Case);
            eac.NumberOfAnchor = NumberOfAnchor;
            eac.N = 1;
            
            return eac;
        }

        /// <summary>
        /// Both stored counts start at 1.
        /// </summary>
        private int _numberOfAnchor = 1;
        private int _numberOfBolt = 1;

        public EccentricAnchorCase(AnchorEccentricCaseType eccentricCase)
        {

            Case = eccentricCase;
        }
        /// <summary>
        /// True for every case except CASE_A and CASE_B.
        /// </summary>
        public override bool IsWalingPresent
        {
            get
            {
                return Case != AnchorEccentricCaseType.CASE_A && Case != AnchorEccentricCaseType.CASE_B;
            }
        }

        public override bool IsBoltPresent
        {
            get {
                // Bolts appear only in cases CASE_C, CASE_D, CASE_E_A_E and CASE_F_A_E.
                return Case == AnchorEccentricCaseType.CASE_C ||
                    Case == AnchorEccentricCaseType.CASE_D ||
                    Case == AnchorEccentricCaseType.CASE_E_A_E ||
                    Case == AnchorEccentricCaseType.CASE_F_A_E;
            }
        }

        public AnchorEccentricCaseType Case
        {
            get
            {
                return _case;
            }
            set
            {
                _case = value;
            }
        }

        public EnumCasePlate InternalCase
        {
            get {
                // CASE_C_A_E and CASE_D_A_E map to C and D, and CASE_E and CASE_E_A_E map to E.
                // Every case not listed maps to F.
                if (Case == AnchorEccentricCaseType.CASE_A)
                    return EnumCasePlate.A;
                else if (Case == AnchorEccentricCaseType.CASE_B)
                    return EnumCasePlate.B;
                else if (Case == AnchorEccentricCaseType.CASE_C || Case == AnchorEccentricCaseType.CASE_C_A_E)
                    return EnumCasePlate.C;
                else if (Case == AnchorEccentricCaseType.CASE_D || Case == AnchorEccentricCaseType.CASE_D_A_E)
                    return EnumCasePlate.D;
                else if (Case == AnchorEccentricCaseType.CASE_E || Case == AnchorEccentricCaseType.CASE_E_A_E)
                    return EnumCasePlate.E;
                else
                    return EnumCasePlate.F;
            }
        }

        public override bool IsSwivelPresent
        {
            get
            {
                // A swivel is present only in cases CASE_B, CASE_D_A_E, CASE_D, CASE_F and CASE_F_A_E.
                return Case == AnchorEccentricCaseType.CASE_B || 
                    Case == AnchorEccentricCaseType.CASE_D_A_E ||
                    Case == AnchorEccentricCaseType.CASE_D ||
                    Case == AnchorEccentricCaseType.CASE_F ||
                    Case == AnchorEccentricCaseType.CASE_F_A_E;
            }
        }

        /// <summary>
        /// Fixed at 1 for CASE_E, CASE_E_A_E, CASE_F and CASE_F_A_E. The setter always stores, so a
        /// value set while in CASE_E shows up again after Case changes to, for example, CASE_C.
        /// </summary>
        public override int NumberOfAnchor
        {
            get
            {
                if (Case == AnchorEccentricCaseType.CASE_E ||
                  Case == AnchorEccentricCaseType.CASE_E_A_E ||
                  Case == AnchorEccentricCaseType.CASE_F ||
                  Case == AnchorEccentricCaseType.CASE_F_A_E)
                    return 1;
                return _numberOfAnchor;
            }
            set
            {
                _numberOfAnchor = value;
            }
        }



        /// <summary>
        /// Fixed at 0 for CASE_A, CASE_B, CASE_C_A_E, CASE_D_A_E, CASE_E and CASE_F. Other cases,
        /// such as CASE_C, return the stored count, which is consistent with IsBoltPresent for the
        /// cases it lists.
        /// </summary>
        public override int NumberOfBolt
        {
            get
            {
                if (Case == AnchorEccentricCaseType.CASE_A ||
                    Case == AnchorEccentricCaseType.CASE_B ||
                    Case == AnchorEccentricCaseType.CASE_C_A_E ||
                    Case == AnchorEccentricCaseType.CASE_D_A_E||
                    Case == AnchorEccentricCaseType.CASE_E ||
                    Case == AnchorEccentricCaseType.CASE_F)
                    return 0;
                return _numberOfBolt;
            }
            set
            {
                _numberOfBolt = value;
            }
        }

        /// <summary>
        /// Always Eccentric, whatever the case.
        /// </summary>
        public override AnchorCalculationMethod AnchorCalculationMethod
        {
            get { return AnchorCalculationMethod.Eccentric; }
        }
    }
}
