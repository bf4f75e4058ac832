/*
 * One Graux load. KranzService writes its Zp, Xp, Lp, Q and IVal, in that order, as one line of
 * the Kranz input file.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzGrauxLoad : IKranzGrauxLoad
    {
        public double Zp { get; set; }

        public double Xp { get; set; }

        public double Lp { get; set; }

        public double Q { get; set; }

        public double Alpha1 { get; set; }

        public double Alpha2 { get; set; }

        public int IVal { get; set; }
    }
}
