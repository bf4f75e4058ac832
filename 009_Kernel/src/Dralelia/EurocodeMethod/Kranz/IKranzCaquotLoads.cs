namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Uniform Caquot load passed to the Kranz calculation.
    /// </summary>
    public interface IKranzCaquotLoads
    {
        /// <summary>
        /// Constant vertical load (kN/m)
        /// </summary>
        double Q0 { get; set; }
        
        /// <summary>
        /// Beginning(0) or End(1) of the load defined in the Kranz inputs collection
        /// </summary>
        int IVal { get; set; }
    }
}
