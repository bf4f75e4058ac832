/*
 * Design coefficients from SeismicCoefficientsService. Front-side results leave Kagd and Kacd at
 * 0.
 */
namespace Kernel.Dralelia.Shared
{
    public class SeismicCoefficients : ISeismicCoefficients
    {
        public double Kagd { get; set; }
        public double Kacd { get; set; }
        public double Kpgd { get; set; }
        public double Kpcd { get; set; }
    }
}
