/*
 * Ties a soil layer to the stress states at the top and bottom of an element. CopyFrom takes no
 * argument and returns another ISoilElement.
 */
using Business.Dralelia.Interface;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil
{
    public interface ISoilElement
    {
        ISoilElement CopyFrom();
        ISoilLayer SoilLayer { get; set; }
        IStressesLevel TopStressesLevel { get; set; }
        IStressesLevel BottomStressesLevel { get; set; }
    }
}
