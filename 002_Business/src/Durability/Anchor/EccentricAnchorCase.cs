using Common.Enums;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// Anchoring case for the eccentric method. The case letter alone decides the waling, bolts,
    /// swivel and plate case.
    /// </summary>
    public class EccentricAnchorCase : AnchorCase, IEccentricAnchorCase
    {
        private AnchorEccentricCaseType _case;

        public IEccentricAnchorCase CopyFrom() {
            // Carries over the case and the stored anchor count.
            var eac = new EccentricAnchorCase(Case);
            eac.NumberOfAnchor = NumberOfAnchor;
            eac.N = 1;
            
            return eac;
        }

        /// <summary>
        /// Stored counts. They apply only where the case does not fix the value.
        /// </summary>
        private int _numberOfAnchor = 1;
        private int _numberOfBolt = 1;

        public EccentricAnchorCase(AnchorEccentricCaseType eccentricCase)
        {

            Case = eccentricCase;
        }
        public override bool IsWalingPresent
        {
            get
            {
                // Only cases A and B have no waling.
                return Case != AnchorEccentricCaseType.CASE_A && Case != AnchorEccentricCaseType.CASE_B;
            }
        }

        public override bool IsBoltPresent
        {
            get {
                // Bolts appear only in cases C, D, G and I.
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
                // C1 and D1 map to C and D, and F and G map to E. Every case not listed maps to F.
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
                // A swivel is present only in cases B, D, D1, H and I.
                return Case == AnchorEccentricCaseType.CASE_B || 
                    Case == AnchorEccentricCaseType.CASE_D_A_E ||
                    Case == AnchorEccentricCaseType.CASE_D ||
                    Case == AnchorEccentricCaseType.CASE_F ||
                    Case == AnchorEccentricCaseType.CASE_F_A_E;
            }
        }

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



        public override int NumberOfBolt
        {
            get
            {
                // These cases always report zero bolts, whatever value was set.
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

        public override AnchorCalculationMethod AnchorCalculationMethod
        {
            get { return AnchorCalculationMethod.Eccentric; }
        }
    }
}
