/*
 * Groups horizontal stress components at one level. EffectiveStress is derived in the constructor
 * by wrapping the geostatic design value with factor 1 and Increase, so its DesignValue equals
 * that value. Later changes to the geostatic factor reach EffectiveStress only if
 * CalculateEffectiveStress is called again.
 */
using Kernel.Dralelia.Shared;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil.Class
{
    public class HorizontalStresses : IHorizontalStresses
    {
        public HorizontalStresses(IPonderable effectiveGeostaticStress, System.Collections.Generic.List<IPonderable> effectiveBoussinesqStressItems)
        {
            EffectiveGeostaticStress = effectiveGeostaticStress;
            EffectiveBoussinesqStress = effectiveBoussinesqStressItems;
            EffectiveStress = CalculateEffectiveStress();
        }

        public HorizontalStresses(IHorizontalStresses horizontalStresses)
        {
            // A new Ponderable, so changing its factor on the copy leaves the source untouched.
            EffectiveGeostaticStress = new Ponderable(horizontalStresses.EffectiveGeostaticStress);
            // The new list holds the same IPonderable objects as the source list, so the
            // Boussinesq items stay shared between copy and source.
            EffectiveBoussinesqStress = new System.Collections.Generic.List<IPonderable>(horizontalStresses.EffectiveBoussinesqStress);
            EffectiveStress = CalculateEffectiveStress();
        }

        /// <summary>
        /// Zt and Zb
        /// </summary>
        public IPonderable EffectiveGeostaticStress { get; }

        /// <summary>
        /// Zb2
        /// </summary>
        public System.Collections.Generic.List<IPonderable> EffectiveBoussinesqStress { get; }

        /// <summary>
        /// Zhr
        /// </summary>
        public IPonderable EffectiveStress { get; set; }

        /// <summary>
        /// Zb0 + Zb1
        /// </summary>
        public double DistributedLoadCumulated { get; set; }

        public IPonderable CalculateEffectiveStress()
        {
            return new Ponderable(EffectiveGeostaticStress.DesignValue, 1, EnumVariation.Increase);
        }
    }
}
