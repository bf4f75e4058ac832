/*
 * Checks a sheet pile section for shear and for bending under shear. The design shear VEdAbs is
 * compared with VplRd. When the shear exceeds half of VplRd, the moment resistance is cut to MvRd
 * through the factor Rho and MEdAbs must stay within it. Valid joins both checks, and Uf reports
 * the larger of the two ratios when the reduction applies.
 */
using System;
using System.Linq;
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class BendingShear : IBendingShear
    {
        private DesignSheetSectionEC35 _steelSectionEC35;
        private Business.Durability.Interface.ILoads _loadCase;

        public BendingShear(DesignSheetSectionEC35 steelSectionEC35, Business.Durability.Interface.ILoads loads)
        {
            _steelSectionEC35 = steelSectionEC35;
            _loadCase = loads;
        }

        public bool ComparisonOnV
        {
            get
            {
                if (_loadCase.VEdAbs <= _steelSectionEC35.VplRd)
                    return true;
                else
                    return false;
            }
        }

        public bool ComparisonOnM
        {
            get
            {
                if (_loadCase.MEdAbs <= MvRd)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// The moment comparison is only meaningful when the reduction applies.
        /// </summary>
        public bool ShowComparisonOnM
        {
            get
            {
                return (MReductionNeeded);
            }
        }
        public bool MReductionNeeded
        {
            get
            {
                // Shear up to half of VplRd leaves the moment resistance unreduced. For example,
                // VplRd 100 needs VEdAbs above 50.
                if (_loadCase.VEdAbs <= 0.5 * _steelSectionEC35.VplRd)
                    return false;
                else
                    return true;
            }
        }

        public double Rho
        {
            get
            {
                //. . (rho =  ( 2 * VEd / VRd - 1 )2 )
                return Math.Pow(2 * _loadCase.VEdAbs /  _steelSectionEC35.VplRd - 1, 2);
            }
        }

        private double WplUsed
        {
            get
            {
                // Falls back to the elastic modulus when no plastic modulus is given.
                if (_steelSectionEC35.Wpl == 0)
                    return _steelSectionEC35.Wel;
                else
                    return _steelSectionEC35.Wpl;
            }
        }
        public double MvRd
        {
            get
            {
                // [KN.m/m]
                return Math.Max(0, Math.Min(_steelSectionEC35.McRd,(_steelSectionEC35.BetaB * WplUsed * _steelSectionEC35.Bd - Rho* Math.Pow(_steelSectionEC35.ShearArea*_steelSectionEC35.Bd,2)
                                / (8 * _steelSectionEC35.Tw * Math.Sin(_steelSectionEC35.Alpha*Math.PI/180))) * _steelSectionEC35.Fy/_steelSectionEC35.Gamma0/_steelSectionEC35.Bd));
            }
        }

        public bool Needed
        {
            get
            {
                if (_loadCase.VEdAbs != 0)
                    return true;
                else
                    return false;
            }
        }

        public bool Valid
        {
            get
            {
                // A shear above VplRd fails at once. Below the half-shear limit no moment check is
                // needed. Otherwise the moment must be within MvRd.
                if(!ComparisonOnV)
                    return false;

                if(!MReductionNeeded)
                    return true;

                if(ComparisonOnM)
                    return true;

                return false;

            }
        }

        public double Sf
        {
            get
            {
                // 999 when there is no shear, otherwise the ratio of VplRd to the shear.
                if (_loadCase.VEdAbs == 0)
                    return 999;
                else
                    return _steelSectionEC35.VplRd / _loadCase.VEdAbs;
            }
        }

        public double Uf
        {
            get
            {
                // With the reduction applied, the larger of the shear and moment ratios is
                // reported, or 10 when MvRd is not positive. Otherwise only the shear ratio
                // counts, and it is 0 with no shear.
                if (MReductionNeeded)
                {
                    if (MvRd > 0)
                        return Math.Max(_loadCase.VEdAbs / _steelSectionEC35.VplRd, _loadCase.MEdAbs / MvRd);
                    else
                        return 10;
                }
                else if (Needed)
                    return _loadCase.VEdAbs / _steelSectionEC35.VplRd;
                else
                    return 0;
            }
        }


    }
}
