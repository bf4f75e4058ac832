/*
 * One Boussinesq load of the Kranz input file. KranzService writes its Zp, Xp, Lp, Q and IVal on
 * one line, in that order.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzBoussinesqLoad : IKranzBoussinesqLoad
    {
        public double Zp { get; set; }

        public double Xp { get; set; }

        public double Lp { get; set; }

        public double Q { get; set; }

        public int IVal { get; set; }
    }
}
