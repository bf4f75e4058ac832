/*
 * Groups the horizontal effective stress at one level: a settable total, its geostatic part and a
 * list of Boussinesq contributions, plus a method that returns a computed total.
 */
using Kernel.Dralelia.Shared;
using System.Collections.Generic;

namespace Kernel.Dralelia.WallCase.ElementCalculation.Soil
{
    public interface IHorizontalStresses
    {
        IPonderable EffectiveStress { get; set; }
        IPonderable EffectiveGeostaticStress { get; }
        List<IPonderable> EffectiveBoussinesqStress { get; }
        IPonderable CalculateEffectiveStress();
    }
}
