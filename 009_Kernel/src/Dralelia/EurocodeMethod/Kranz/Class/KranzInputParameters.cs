/*
 * Carries the values KranzService writes into the Kranz input file: three header lines (Icadre to
 * Pas, Zd to Alpha, ITal to GTal), then counted blocks of soil layers, Caquot loads, Boussinesq
 * loads, Graux loads and calculation points.
 */
namespace Kernel.Dralelia.EurocodeMethod.Kranz.Class
{
    public class KranzInputParameters : IKranzInputParameters
    {
        public int Icadre { get; set; }

        public double Kh { get; set; }

        public double Kv { get; set; }

        public double Pas { get; set; }

        public double Zd { get; set; }

        public double Zc { get; set; }

        public double Xb { get; set; }

        public double Alpha { get; set; }

        public double ITal { get; set; }

        public double XTal1 { get; set; }

        public double Xtal2 { get; set; }

        public double HTal { get; set; }

        public double GTal { get; set; }

        /// <summary>
        /// Loop bound for the soil layer block, so SoilLayersItems must hold at least Nc items or
        /// WriteInputFile throws ArgumentOutOfRangeException.
        /// </summary>
        public int Nc { get; set; }

        public System.Collections.Generic.List<IKranzSoilLayer> SoilLayersItems { get; set; }

        public int Nch0 { get; set; }

        public System.Collections.Generic.List<IKranzCaquotLoads> CaquotLoadsItems { get; set; }

        public int Nch1 { get; set; }

        public System.Collections.Generic.List<IKranzBoussinesqLoad> BoussinesqLoadsItems { get; set; }

        /// <summary>
        /// Bounds the Graux block the same way against GrauxLoadsItems.
        /// </summary>
        public int Nch2 { get; set; }

        public System.Collections.Generic.List<IKranzGrauxLoad> GrauxLoadsItems { get; set; }

        /// <summary>
        /// Bounds the calculation point block against CalculationPointsItems.
        /// </summary>
        public int Ni { get; set; }

        public System.Collections.Generic.List<IKranzCalculationPoint> CalculationPointsItems { get; set; }
    }
}
