/*
 * One Caquot load, written to the Kranz input file as Q0 then IVal on one line.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzCaquotLoads : IKranzCaquotLoads
    {
        public double Q0 { get; set; }

        public int IVal { get; set; }
    }
}
