/*
 * Holds four settable coefficients, Kagd, Kacd, Kpgd and Kpcd, as a single group.
 */
namespace Kernel.Dralelia.Shared
{
    public interface ISeismicCoefficients
    {
        double Kagd { get; set; }
        double Kacd { get; set; }
        double Kpgd { get; set; }
        double Kpcd { get; set; }
    }
}
