using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    /// <summary>
    /// Results of the Kranz anchoring-stability check. CopyFrom copies every property by value.
    /// </summary>
    public class KranzResults : IKranzResults
    {
        /// <summary>
        /// NBlocs holds the number of blocks.
        /// </summary>
        public bool CalculationDone { get; set; }
        //Nombre de blocs
        public double NBlocs { get; set; }
        //Blocage en terme
        public double Zd { get; set; }
        //XCentre gravité
        public double Xc { get; set; }
        //ZCentre gravité
        public double Zc { get; set; }
        // Hauteur min
        public double Ztop { get; set; }
        // Angle
        public double Alpha { get; set; }
        // Poids total
        public double Wtot { get; set; }
        // Pression sur la pente
        public double P1h { get; set; }
        /// <summary>
        /// P1h and P1V are the pressures on the slope. P2h and P2V are the pressures on the heel.
        /// </summary>
        public double P1V { get; set; }
        // Pression sur le talon
        public double P2h { get; set; }
        public double P2V { get; set; }
        // Réactions horizontale et verticale a la base
        public double Rh { get; set; }
        /// <summary>
        /// Rh and Rv are the horizontal and vertical reactions at the base.
        /// </summary>
        public double Rv { get; set; }
        // Résistance au dérapage des blocs en Kn
        public double Tdsbk { get; set; }
        // Résistance au dérapage des blocs en daN
        public double Tdsbd { get; set; }
        // Résistance au dérapage du rideau en kN
        public double Trefk { get; set; }
        // résistance au dérapage du rideau en daN
        public double Trefd { get; set; }
        /// <summary>
        /// Tdsbk and Tdsbd give the blocks' sliding resistance in kN and daN. Trefk and Trefd give
        /// the wall's sliding resistance in kN and daN.
        /// </summary>
        public bool Valid { get; set; }

        public IKranzResults CopyFrom()
        {
            return new KranzResults()
            {
                CalculationDone = CalculationDone,
                NBlocs = NBlocs,
                Zd = Zd,
                Xc = Xc,
                Zc = Zc,
                Ztop = Ztop,
                Alpha = Alpha,
                Wtot = Wtot,
                P1h = P1h,
                P1V = P1V,
                P2h = P2h,
                P2V = P2V,
                Rh = Rh,
                Rv = Rv,
                Tdsbk = Tdsbk,
                Tdsbd = Tdsbd,
                Trefk = Trefk,
                Trefd = Trefd,
                Valid = Valid
            };

        }
    }
}
