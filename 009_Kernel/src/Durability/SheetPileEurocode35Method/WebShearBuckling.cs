/*
 * Checks shear buckling of the web. It applies only when there is shear and the web slenderness
 * ratio C/Tw/Epsilon exceeds 72; in that case VEdAbs must not exceed VbRd from the design section.
 * For class-4 sections, Epsilon is the reduced value.
 */
using Business.Shared;
using Business.Durability.Interface;

namespace Kernel.Durability.SheetPileEurocode35Method
{
    public class WebShearBuckling : IWebShearBuckling
    {
        private DesignSheetSectionEC35 _steelSectionEC35;
        private ILoads _loadCase;

        public WebShearBuckling(DesignSheetSectionEC35 steelSectionEC35, ILoads loads)
        {
            _steelSectionEC35 = steelSectionEC35;
            _loadCase = loads;
        }

        public double FirstQuotient { get { return _steelSectionEC35.C / _steelSectionEC35.Tw / _steelSectionEC35.Epsilon; } }

        public bool FirstComparaison
        {
            get
            {
                // A ratio of 72 or less means no web buckling check, so Valid is true and Uf is 0.
                if (FirstQuotient <= 72)
                    return false;
                return true;
            }
        }

        public bool ShowRestOfCheck
        {
            get { return FirstComparaison; }
        }

        public bool Needed
        {
            get
            {
                if (_loadCase.VEdAbs == 0)
                    return false;
                return true;
            }
        }

        public bool ComparisonOnV
        {
            get
            {
                // VbRd is read fresh from the design section, so it uses the reduced Fy for
                // class-4 sections.
                if (_loadCase.VEdAbs <= _steelSectionEC35.VbRd)
                    return true;
                return false;
            }
        }

        public bool ShowComparaisonOnV
        {
            get { return ShowRestOfCheck; }
        }

        public bool Valid
        {
            get
            {
                if (!Needed)
                    return true;

                if(!FirstComparaison)
                    return true;

                if (ComparisonOnV)
                    return true;

                return false;
            }
        }

        public double Sf
        {
            // 999 stands in for the safety factor when there is no shear or the web ratio is 72 or less.
            get { return _loadCase.VEdAbs == 0 || !FirstComparaison ? 999 : _steelSectionEC35.VbRd / _loadCase.VEdAbs; }
        }

        public double Uf
        {
            get
            {
                // ShowRestOfCheck equals FirstComparaison, so this returns VEdAbs/VbRd whenever
                // the ratio exceeds 72, and 0 for zero shear.
                if (FirstComparaison && ShowRestOfCheck)
                    return _loadCase.VEdAbs / _steelSectionEC35.VbRd;

                return 0;
            }
        }
    }
}
