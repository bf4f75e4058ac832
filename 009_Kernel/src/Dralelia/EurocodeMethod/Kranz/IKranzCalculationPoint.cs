namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Level at which Kranz reports the forces on the wall.
    /// </summary>
    public interface IKranzCalculationPoint
    {
        /// <summary>
        /// Level of calculation
        /// </summary>
        double Z { get; set; }

        /// <summary>
        /// Resulting horizontal force on retaining wall (kN/m)
        /// </summary>
        double Pah1 { get; set; }

        /// <summary>
        /// Resulting vertical force on retaining wall (kN/m)
        /// </summary>
        double Pav1 { get; set; }
    }
}
