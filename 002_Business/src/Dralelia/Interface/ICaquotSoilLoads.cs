/*
 * Caquot soil-load contract. It joins the soil, Dralelia-load and numbering contracts and adds no
 * data of its own.
 */
using Business.Interfaces;

namespace Business.Dralelia.Interface
{
    public interface ICaquotSoilLoads : ISoilLoads, IDraleliaLoads, IHasNumber
    {
        ICaquotSoilLoads CopyFrom();
    }
}
