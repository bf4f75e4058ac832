using System;
using Business.Durability.Interface;

namespace Business.Shared
{
    /// <summary>
    /// One load line at level Z: normal force, moment and shear with the buckling length and the
    /// corrosion there.
    /// </summary>
    public class Loads : ILoads
    {
        public int Number { get; set; }

        public double BucklingLength { get; set; }

        public double NEd { get; set; }

        public double MEd { get; set; }

        public double MEdManual { get; set; }

        public double MEdAbs { get { return Math.Abs(MEd); } }

        public double VEd { get; set; }

        public double VEdAbs { get { return Math.Abs(VEd); } }

        public double E { get; set; }

        public double Z { get; set; }

        public double Corrosion { get; set; }

        public ILoads CopyFrom()
        {
            var copy = new Loads();
            FillProperties(copy);
            return copy;
        }

        /// <summary>
        /// Forces and moments are divided by 1000 (kN to MN); levels, lengths and corrosion stay.
        /// </summary>
        public ILoads CopyKNToMN()
        {
            var copy = new Loads();
            FillProperties(copy);
            copy.NEd = NEd / 1000;
            copy.MEd = MEd / 1000;
            copy.MEdManual = MEdManual / 1000;
            copy.VEd = VEd / 1000;
            return copy;
        }

        public bool IsNull()
        {
            return NEd == 0 && MEd == 0 && VEd == 0;
        }

        /// <summary>
        /// Copies the members declared here into the given load.
        /// </summary>
        protected void FillProperties(Loads target)
        {
            target.Number = Number;
            target.BucklingLength = BucklingLength;
            target.NEd = NEd;
            target.MEd = MEd;
            target.MEdManual = MEdManual;
            target.VEd = VEd;
            target.E = E;
            target.Z = Z;
            target.Corrosion = Corrosion;
        }
    }
}
