/*
 * Soil loads: numbered Dralelia loads that add a single Q value.
 */
using System;


namespace Business.Dralelia.Interface {
    public interface ISoilLoads : IDraleliaLoads , Interfaces.IHasNumber {
        Double Q { get; set; }
    }
}
