/*
 * Base for Dralelia loads that keeps their number, type, nature and depth Z; CopyInto lets derived
 * types copy these four into another instance.
 */
using Business.Interfaces;
using Business.Dralelia.Interface;
using Common.Enums;

namespace Business.Dralelia
{
    public abstract class DraleliaLoads : IDraleliaLoads
    {
        protected void CopyInto(IDraleliaLoads res)
        {
            res.Number = Number;
            res.Type = Type;
            res.Nature = Nature;
            res.Z = Z;
        }

        public int Number { get; set; }
        public LoadsNature Nature { get; set; }
        public SoilLoadsType Type { get; set; }
        public double Z { get; set; }
    }
}
