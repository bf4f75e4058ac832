/*
 * Derives seismic values for one soil layer on one side of the wall. Both methods take the same
 * three inputs: one returns the four-coefficient group, the other returns Theta as a number.
 */
using Business.Dralelia.Interface;
using Common.Enums;

namespace Kernel.Dralelia.Shared
{
    public interface ISeismicCoefficientsService
    {
        ISeismicCoefficients GetSeismicCoefficients(ISeismicConditions seismicConditions, ISoilLayer soilLayer, SideType side);
        double GetTheta(ISeismicConditions seismicConditions, ISoilLayer soilLayer, SideType side);
    }
}
