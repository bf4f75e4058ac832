namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Boussinesq strip load passed to the Kranz calculation.
    /// </summary>
    public interface IKranzBoussinesqLoad
    {
        /// <summary>
        /// The level of application of the boussinesq load
        /// </summary>
        double Zp { get; set; }

        /// <summary>
        /// The deep of application of the boussinesq load
        /// </summary>
        double Xp { get; set; }

        /// <summary>
        /// The width of the boussinesq load
        /// </summary>
        double Lp { get; set; }

        /// <summary>
        /// The value of the vertical load (kN/m)
        /// </summary>
        double Q { get; set; }
        
        /// <summary>
        /// Beginning(0) or End(1) of the load defined in the Kranz inputs collection
        /// </summary>
        int IVal { get; set; }
    }
}
