/*
 * A pair of load gammas, Q and G. IDraleliaFactors holds one pair for each favorable or
 * unfavorable case.
 */
namespace Business.Dralelia.Interface
{
    public interface ILoadsFactors
    {
        ILoadsFactors CopyFrom();

        double GammaLoadsSoilQ { get; set; }

        double GammaLoadsSoilG { get; set; }
    }
}
