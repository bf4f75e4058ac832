/*
 * Boussinesq soil-load contract. It joins the soil-load, Dralelia-load and numbering contracts and
 * adds Side, A, L and a read-only AlphaE.
 */
using Business.Interfaces;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface IBoussinesqLoads : ISoilLoads, IDraleliaLoads, IHasNumber
    {
        IBoussinesqLoads CopyFrom();

        SideType Side { get; set; }

        double A { get; set; }

        double L { get; set; }

        double AlphaE { get; }
    }
}
