/*
 * Common load contract inherited by the Boussinesq, Caquot, distributed and linear load
 * interfaces: a type, a nature and a level Z.
 */
using Business.Interfaces;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface IDraleliaLoads : IHasNumber
    {
        #region Properties

        SoilLoadsType Type { get; set; }

        LoadsNature Nature { get; set; }

        double Z { get; set; }

        #endregion
    }
}
