/*
 * One soil layer of the Kranz input file. KranzService writes its ten values on one line, Z1
 * through Dc in declaration order, separated by spaces.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzSoilLayer : IKranzSoilLayer
    {
        public double Z1 { get; set; }

        public double Z2 { get; set; }

        public double G { get; set; }

        public double Phi { get; set; }

        public double Da { get; set; }

        public double Db { get; set; }

        public double Ka { get; set; }

        public double C { get; set; }

        public double Kc { get; set; }

        public double Dc { get; set; }
    }
}
