namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Graux load passed to Kranz, whose linearized zone is bounded by Alpha1 and Alpha2.
    /// </summary>
    public interface IKranzGrauxLoad
    {
        /// <summary>
        /// The level of the Graux load
        /// </summary>
        double Zp { get; set; }

        /// <summary>
        /// The deep of the retaining wall at the beginning(?) of this Graux load
        /// </summary>
        double Xp { get; set; }

        /// <summary>
        /// The width of the load
        /// </summary>
        double Lp { get; set; }

        /// <summary>
        /// The value of the vertical load
        /// </summary>
        double Q { get; set; }
       
        /// <summary>
        /// The first angle defining the beginning of the linearized region of the applied load
        /// </summary>
        double Alpha1 { get; set; }

        /// <summary>
        /// The second angle defining the ending of the linearized region of the applied load
        /// </summary>
        double Alpha2 { get; set; }

        /// <summary>
        /// Beginning(0) or End(1) of the load defined in the Kranz inputs collection
        /// </summary>
        int IVal { get; set; }
    }
}
