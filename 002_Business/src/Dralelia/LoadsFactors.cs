/*
 * Holds the two soil load gamma factors of one group; CopyFrom returns a new instance carrying
 * both values.
 */
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class LoadsFactors : ILoadsFactors
    {
        public ILoadsFactors CopyFrom()
        {
            return new LoadsFactors
            {
                GammaLoadsSoilG = GammaLoadsSoilG,
                GammaLoadsSoilQ = GammaLoadsSoilQ
            };
        }

        public double GammaLoadsSoilQ { get; set; }

        public double GammaLoadsSoilG { get; set; }

    }
}
