using Business.Interfaces;
using Common.Utils;
using System.Diagnostics.CodeAnalysis;

namespace Business.Durability.Interface
{
    /// <summary>
    /// One load line at level Z.
    /// </summary>
    public interface ILoads: IHasNumber
    {
        ILoads CopyFrom();

        /// <summary>
        /// Return a copy of the current object which convert kN in MN
        /// </summary>
        /// <returns></returns>
        ILoads CopyKNToMN();

        double BucklingLength { get; set; }

        double NEd { get; set; }

        double MEd { get; set; }

        double MEdManual { get; set; }

        /// <summary>
        /// Absolute values for checks that ignore the sign.
        /// </summary>
        double MEdAbs { get; }

        double VEd { get; set; }

        double VEdAbs { get; }

        double E { get; set; }

        double Z { get; set; }

        double Corrosion { get; set; }

        /// <summary>
        /// True when the line holds no load.
        /// </summary>
        bool IsNull();
    }
}
