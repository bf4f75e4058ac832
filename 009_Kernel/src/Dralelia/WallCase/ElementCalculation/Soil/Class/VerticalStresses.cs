/*
 * Three stress values fixed at construction, plus a settable ExternalLinearLoad. The first
 * constructor leaves ExternalLinearLoad null. The copy constructor takes the source's
 * ExternalLinearLoad object itself, so both instances point to one load.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class
{
    public class VerticalStresses : IVerticalStresses
    {
        public VerticalStresses(double totalStress, double caquotLoadTotalStress, double effectiveStress)
        {
            TotalStress = totalStress;
            CaquotLoadTotalStress = caquotLoadTotalStress;
            EffectiveStress = effectiveStress;
        }

        public VerticalStresses(IVerticalStresses verticalStresses)
        {
            TotalStress = verticalStresses.TotalStress;
            CaquotLoadTotalStress = verticalStresses.CaquotLoadTotalStress;
            EffectiveStress = verticalStresses.EffectiveStress;
            ExternalLinearLoad = verticalStresses.ExternalLinearLoad;
        }

        public double TotalStress { get; }

        public double CaquotLoadTotalStress { get; }

        public double EffectiveStress { get; }

        public IPonderable ExternalLinearLoad { get; set; }
    }
}
