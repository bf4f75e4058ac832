/*
 * Checks a steel sheet-pile section under combined axial force and bending. NEd must not exceed
 * NplRd, and then either the ratio NEd/NplRd stays at or below K1 or the absolute moment fits
 * within the axial-reduced moment resistance MNRd. Every property is computed on read from the
 * shared DesignSheetSectionEC35 and the load object, so nothing is cached. K1 and K2 depend on the
 * section class and pile type, and Uf, Sf and Valid are built from the three criteria.
 */
using Business.Durability.Interface;
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    /// <summary>
    /// Material = Steel
    /// Norm = Eurocode 3 5
    /// </summary>
    public class BendingAxial : IDurabilityCheck, IBendingAxial 
    {
        private DesignSheetSectionEC35 _steelSectionEC35;
        private ILoads _loadCase;

        public BendingAxial(DesignSheetSectionEC35 steelSectionEC35, ILoads loads)
        {
            _steelSectionEC35 = steelSectionEC35;
            _loadCase = loads;
        }

        public bool Needed
        {
            get
            {
                // With no axial force the check does not apply, whatever the moment.
                if (_loadCase.NEd == 0)
                    return false;

                return true;
            }
        }

        public bool Criterion1
        {
            get
            {
                if (_loadCase.NEd <= _steelSectionEC35.NplRd)
                    return true;

                return false;
            }
        }

        public bool Criterion2
        {
            get
            {
                if(_loadCase.NEd / _steelSectionEC35.NplRd <= K1)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The moment comparison is shown only when the axial ratio exceeds K1, which is the case
        /// where Criterion3 decides.
        /// </summary>
        public bool ShowComparisonOnM
        {
            get { return !Criterion2; }
        }

        public double MNRd
        {
            // Moment resistance is reduced linearly by the axial ratio, scaled by K2, and capped
            // at McRd and at zero. Example: McRd 100, NEd/NplRd 0.5 and K2 1.33 give 66.5. A ratio
            // above 1 makes the product negative, and it is clamped to 0.
            get { return System.Math.Max(0, System.Math.Min(_steelSectionEC35.McRd, (K2 * _steelSectionEC35.McRd * (1 - (_loadCase.NEd / _steelSectionEC35.NplRd))))); }
        }

        public bool Criterion3
        {
            get
            {
                if (_loadCase.MEdAbs <= MNRd)
                    return true;

                return false;
            }
        }

        public bool Valid
        {
            get
            {
                // Valid means Criterion1 plus either Criterion2 or Criterion3; Criterion3 is
                // consulted only when Criterion2 fails.
                if (Criterion1 && Criterion2)
                    return true;

                if (Criterion1 && Criterion3)
                    return true;

                return false;
            }
        }

        public double Sf
        {
            get { return System.Math.Min(_steelSectionEC35.NplRd / _loadCase.NEd, MNRd / _loadCase.MEdAbs);}
        }

        public double Uf
        {
            get
            {
                if (_loadCase.NEd == 0 && _loadCase.MEdAbs == 0)
                    return 0;

                // When the moment criterion governs, the larger of the axial and moment ratios is
                // reported. If NEd exceeds NplRd, no branch matches and 999 is returned.
                if (Criterion1 && !Criterion2)
                    return System.Math.Max((_loadCase.NEd / _steelSectionEC35.NplRd), (_loadCase.MEdAbs / MNRd));
                
                if (Criterion1)
                    return _loadCase.NEd / _steelSectionEC35.NplRd;
                
                return 999;
            }
        }

        public double K1
        {
            // Class 1 or 2 gives 0.1 for Z-piles and 0.25 otherwise; any other class gives 0.1,
            // including a class-4 section after it has been reduced to class 3.
            get { return ((_steelSectionEC35.Class == 1 || _steelSectionEC35.Class == 2) ? ((_steelSectionEC35.Type == Common.Enums.SheetPileType.ZPile) ? 0.1 : 0.25) : 0.1); }
        }

        public double K2
        {
            // Class 1 or 2 gives 1.11 for Z-piles and 1.33 otherwise; any other class gives 1, so
            // MNRd then cannot exceed McRd even before the cap.
            get { return ((_steelSectionEC35.Class == 1 || _steelSectionEC35.Class == 2) ? ((_steelSectionEC35.Type == Common.Enums.SheetPileType.ZPile) ? 1.11 : 1.33) : 1); }
        }

        public double K1NplRd
        {
            get { return K1 * _steelSectionEC35.NplRd; }
        }
    }
}
