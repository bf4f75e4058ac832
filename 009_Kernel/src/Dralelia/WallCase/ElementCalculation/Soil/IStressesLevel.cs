/*
 * Stress state at one level. It holds vertical and horizontal stresses, a settable vertical
 * pressure and a water pressure, and both pressures are weighted IPonderable values.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil
{
    public interface IStressesLevel
    {
        double Level { get; }
        IVerticalStresses VerticalStresses { get; }
        IHorizontalStresses HorizontalStresses { get; }
        IPonderable VerticalPressure { get; set; }
        IPonderable WaterPressure { get; }
        IStressesLevel CopyFrom();
    }
}
