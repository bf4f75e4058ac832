/*
 * Gives a BucklingLength for the span between ZTop and ZBottom, numbered through IHasNumber.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Durability.Interface
{
    public interface IBucklingLengthLine: IHasNumber
    {
        IBucklingLengthLine CopyFrom();

        double ZTop { get; set; }

        double ZBottom { get; set; }

        double BucklingLength { get; set; }
    }
}
