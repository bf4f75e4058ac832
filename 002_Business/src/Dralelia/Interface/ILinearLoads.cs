/*
 * Linear wall load with a settable force F and read-only components Fx and Fy.
 */
using Business.Interfaces;

namespace Business.Dralelia.Interface
{
    public interface ILinearLoads : IWallLoads, IDraleliaLoads, IHasNumber
    {
        ILinearLoads CopyFrom();

        double F { get; set; }

        double Fx { get; }

        double Fy { get; }
    }
}
