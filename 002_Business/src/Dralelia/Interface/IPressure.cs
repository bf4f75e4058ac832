/*
 * A numbered pair of values, Z and U, held in a hydraulic condition's Pressures list.
 */
using Business.Interfaces;

namespace Business.Dralelia.Interface
{
    public interface IPressure : IHasNumber
    {
        IPressure CopyFrom();

        double Z { get; set; }

        double U { get; set; }
    }
}
