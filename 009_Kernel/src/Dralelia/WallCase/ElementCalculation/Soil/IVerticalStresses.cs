/*
 * Vertical stresses at one level: total, Caquot-load and effective values, plus a settable
 * external linear load.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil
{
    public interface IVerticalStresses
    {
        double TotalStress { get; }
        double CaquotLoadTotalStress { get; }
        double EffectiveStress { get; }
        IPonderable ExternalLinearLoad { get; set; }
    }
}
