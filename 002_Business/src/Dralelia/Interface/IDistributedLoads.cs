/*
 * Distributed wall-load contract with settable Q1, Z2 and Q2. Its horizontal and vertical parts of
 * Q1 and Q2 have getters only, so callers cannot set them through this interface.
 */
using Business.Interfaces;

namespace Business.Dralelia.Interface
{
    public interface IDistributedLoads : IWallLoads, IDraleliaLoads, IHasNumber
    {
        IDistributedLoads CopyFrom();

        double Q1 { get; set; }

        double Z2 { get; set; }

        double Q2 { get; set; }

        double Q1Horizontal { get; }

        double Q2Horizontal { get; }

        double Q1Vertical { get; }

        double Q2Vertical { get; }
    }
}
