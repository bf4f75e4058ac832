/*
 * Checks a sheet pile section for bending alone: the design moment MEdAbs is compared with the
 * section's bending resistance scaled by RhoP. It exposes whether the check applies, whether it
 * passes, and the safety and usage factors.
 */
using Business.Shared;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class Bending : IBending
    {
        private Business.Durability.Interface.ILoads _loadCase;

        public DesignSheetSectionEC35 SteelSectionEC35 { get; set; }

        public Bending( DesignSheetSectionEC35 steelSectionEC35, Business.Durability.Interface.ILoads loadsCase)
        {
            SteelSectionEC35 = steelSectionEC35;
            _loadCase = loadsCase;
        }

        public bool Needed
        {
            get
            {
                // The check applies only when there is a design moment.
                if (_loadCase.MEdAbs != 0)
                    return true;
                else
                    return false;
            }
        }

        public double McRd
        {
            get
            {
                // The section resistance scaled by RhoP; Valid, Sf and Uf all compare with this
                // value.
                return SteelSectionEC35.RhoP * SteelSectionEC35.McRd;
            }
        }

        public bool Valid
        {
            get
            {
                if (_loadCase.MEdAbs <= McRd)
                    return true;
                else
                    return false;
            }
        }

        public double Sf
        {
            get
            {
                // With no moment, 999 stands as the safety factor. Otherwise, for example, McRd
                // 200 and MEdAbs 50 give 4.
                if (_loadCase.MEdAbs == 0)
                    return 999;
                else
                    return McRd / _loadCase.MEdAbs;
            }
        }

        public double Uf
        {
            get
            {
                // The inverse of Sf: 0 with no moment, 999 when there is a moment but no
                // resistance, otherwise, for example, 50/200 = 0.25.
                if (_loadCase.MEdAbs == 0)
                    return 0;
                if (_loadCase.MEdAbs != 0 && McRd == 0)
                    return 999;
                else
                    return _loadCase.MEdAbs / McRd;
            }
        }
    }
}
