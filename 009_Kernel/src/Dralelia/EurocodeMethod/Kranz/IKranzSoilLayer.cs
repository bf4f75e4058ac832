namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Follow Kranz numerotation rules used to represent a soil layer
    /// </summary>
    public interface IKranzSoilLayer
    {
        /// <summary>
        /// The top level of the soil layer
        /// </summary>
        double Z1 { get; set; }

        /// <summary>
        /// The bottom level of the soil layer
        /// </summary>
        double Z2 { get; set; }

        /// <summary>
        /// The solid unit weight
        /// </summary>
        double G { get; set; }

        /// <summary>
        /// The friction angle between solid grain
        /// </summary>
        double Phi { get; set; }

        /// <summary>
        /// Da coefficient (= 1 - sinPhi in most cases)
        /// </summary>
        double Da { get; set; }

        /// <summary>
        /// Db coefficient (use in layered soils) 
        /// </summary>
        double Db { get; set; }

        /// <summary>
        /// Ka coefficient
        /// </summary>
        double Ka { get; set; }

        /// <summary>
        /// The cohesion of the soil
        /// </summary>
        double C { get; set; }

        /// <summary>
        /// Kc coefficient
        /// </summary>
        double Kc { get; set; }

        /// <summary>
        /// Dc coefficient
        /// </summary>
        double Dc { get; set; }
    }
}
