/*
 * A waling section described by a name and five settable numeric properties, with CopyFrom
 * returning another IWaling.
 */
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Anchor
{
    public interface IWaling
    {
        IWaling CopyFrom();

        string Name { get; set; }

        double Wy { get; set; }

        double Height { get; set; }

        double A { get; set; }

        double WidthFlange { get; set; }

        double SPrime { get; set; }
    }
}
