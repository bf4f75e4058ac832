/*
 * One calculation point of the Kranz input file, written as Z, Pah1 and Pav1 on one line.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzCalculationPoint : IKranzCalculationPoint
    {
        public double Z { get; set; }

        public double Pah1 { get; set; }

        public double Pav1 { get; set; }
    }
}
