/*
 * Checks a sheet-pile section for flexural buckling under axial force and bending, and applies
 * only when buckling was requested and there is axial force. Criterion1 compares NEd with NplRd.
 * Criterion2 accepts a low ratio of NEd to the critical force Ncr. Criterion3 weighs the
 * buckling-reduced axial ratio plus the moment ratio against Gamma0/Gamma1. The Show properties
 * select what is displayed. Uf, Sf and Valid follow the same order of criteria and treat a
 * non-positive Ncr separately.
 */
using Business.Shared;
using Business.Durability.Interface;
using System;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class BucklingBendingAxial : IBucklingBendingAxial 
    {
        private DesignSheetSectionEC35 _steelSectionEC35;
        private ILoads _loadCase;
        private bool _bucklingRequested;

        public BucklingBendingAxial(DesignSheetSectionEC35 steelSectionEC35, ILoads loads, bool bucklingRequested)
        {
            _steelSectionEC35 = steelSectionEC35;
            _loadCase = loads;
            _bucklingRequested = bucklingRequested;
        }

        public bool Needed
        {
            get
            {
                if (_loadCase.NEd == 0 || !_bucklingRequested)
                    return false;
                return true;
            }
        }

        public double QuotientOnN
        {
            // Without a positive Ncr the quotient is 999, so Criterion2 fails.
            get { return (_steelSectionEC35.Ncr > 0) ? (_loadCase.NEd / _steelSectionEC35.Ncr) : 999; }
        }

        public double NcrProduct
        {
            get { return 0.04 * _steelSectionEC35.Ncr; }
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

        public bool ShowCriterion2
        {
            get { return _bucklingRequested; }
        }

        public bool Criterion2
        {
            get
            {
                if (QuotientOnN <= 0.04)
                    return true;
                return false;
            }
        }

        public bool ShowCriterion3
        {
            // Criterion3 is shown only when buckling is requested, Criterion2 fails and Ncr is
            // positive. The three variants below split it by which of NEd and the signed MEd is
            // zero.
            get { return (_bucklingRequested && !Criterion2 && _steelSectionEC35.Ncr > 0); }
        }

        public bool ShowCriterion3NEd
        {
            get { return ShowCriterion3 && _loadCase.NEd != 0 && _loadCase.MEd == 0; }
        }

        public bool ShowCriterion3MEd
        {
            get { return ShowCriterion3 && _loadCase.MEd != 0 && _loadCase.NEd == 0; }
        }

        public bool ShowCriterion3Full
        {
            get { return ShowCriterion3 && _loadCase.MEd != 0 && _loadCase.NEd != 0; }
        }

        public bool ComparisonOnN
        {
            // This comparison is strict, unlike the ≤ used in Criterion1.
            get { return _loadCase.NEd < _steelSectionEC35.NplRd; }
        }

        public double Criterion3LeftSide
        {
            // Xi reduces NplRd for buckling. Example: NEd/(Xi·NplRd) of 0.5 and MEdAbs/McRd of 0.3
            // give 0.5 + 0.345 = 0.845.
            get { return (_loadCase.NEd / (_steelSectionEC35.Xi * _steelSectionEC35.NplRd) + 1.15 * (_loadCase.MEdAbs / _steelSectionEC35.McRd)); }
        }

        public double Criterion3RightSide
        {
            // Returns 0 for a non-positive Gamma1 instead of dividing.
            get { return (_steelSectionEC35.Gamma1 > 0) ? _steelSectionEC35.Gamma0 / _steelSectionEC35.Gamma1 : 0; }
        }

        public bool Criterion3
        {
            get
            {
                // Uses the same terms as Criterion3LeftSide and the unguarded form of
                // Criterion3RightSide.
                if (_loadCase.NEd / (_steelSectionEC35.Xi * _steelSectionEC35.NplRd) + 1.15 * (_loadCase.MEdAbs / _steelSectionEC35.McRd) <= (_steelSectionEC35.Gamma0 / _steelSectionEC35.Gamma1))
                    return true;
                return false;
            }
        }

        public double Uf
        {
            get
            {
                if (!_bucklingRequested || _loadCase.NEd == 0)
                    return 0;

                if (!Criterion1)
                    return _loadCase.NEd / _steelSectionEC35.NplRd;

                if (_steelSectionEC35.Ncr > 0)
                {
                    if (Criterion2)
                        return _loadCase.NEd / _steelSectionEC35.NplRd;
                    // With equal Gamma0 and Gamma1 the right side is 1, so the example left side
                    // of 0.845 becomes the Uf.
                    return Criterion3LeftSide / Criterion3RightSide;
                }
                // Reached when NEd is within NplRd but Ncr is not positive.
                return 999;
            }
        }

        public double Sf
        {
            get
            {
                // Without buckling or axial force, Sf reports 999, matching Uf of 0.
                if (!_bucklingRequested || _loadCase.NEd == 0)
                    return 999;
                if (!Criterion1)
                    return _steelSectionEC35.NplRd / _loadCase.NEd;
                if (_steelSectionEC35.Ncr > 0)
                {
                    // Takes the smaller of the axial reserve and the inverse of the interaction
                    // ratio. A non-positive Ncr falls through to 0.
                    return System.Math.Min(_steelSectionEC35.NplRd / _loadCase.NEd, Criterion3RightSide / Criterion3LeftSide);
                }
                return 0;
            }
        }

        public bool Valid
        {
            get
            {
                if (_bucklingRequested)
                {
                    // With a positive Ncr, NEd must be within NplRd, and then Criterion2 or
                    // Criterion3 must hold. Without a positive Ncr, only zero axial force passes.
                    if (_steelSectionEC35.Ncr > 0)
                    {
                        if (!Criterion1)
                            return false;
                        if (Criterion2)
                            return true;
                        if (Criterion3)
                            return true;
                        return false;
                    }
                    return _loadCase.NEd == 0;
                }
                return true;
            }
        }
    }
}
