using Common.Enums;

namespace Business.Dralelia.Interface
{
    /// <summary>
    /// Seismic input for the wall calculation.
    /// </summary>
    public interface ISeismicConditions
    {
        /// <summary>
        /// Returns a copy of the seismic input.
        /// </summary>
        ISeismicConditions CopyFrom();

        /// <summary>
        /// Method used for seismic earth pressure.
        /// </summary>
        SeismicCalculationMethod CalculationMethod { get; set; }

        /// <summary>
        /// Horizontal and vertical seismic coefficients.
        /// </summary>
        double Kh { get; set; }

        double Kv { get; set; }

        /// <summary>
        /// boolean to determine if inertial force has to be taken in the water pressure calculation (if euqilibrium of the wall)
        /// depends of the application sector (ports or tunnel)
        /// </summary>
        bool InertialForceWallEquilibrium { get; set; }

        /// <summary>
        /// Left => where the wall stand
        /// </summary>
        double ThetaLeftUp { get; set; }

        /// <summary>
        /// Left => where the wall stand
        /// </summary>
        double ThetaLeftDown { get; set; }

        /// <summary>
        /// Right => where there is nothing
        /// </summary>
        double ThetaRightUp { get; set; }

        /// <summary>
        /// Right => where there is nothing
        /// </summary>
        double ThetaRightDown { get; set; }
    }
}
