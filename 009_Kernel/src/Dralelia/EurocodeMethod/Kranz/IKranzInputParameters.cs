using System.Collections.Generic;

namespace Kernel.Dralelia.EurocodeMethod.Kranz
{
    /// <summary>
    /// Follow Kranz numerotation rules used to represent input data collection
    /// </summary>
    public interface IKranzInputParameters
    {
        /// <summary>
        /// Always start with 1
        /// </summary>
        int Icadre { get; set; }

        /// <summary>
        /// Horizontal accelaration coefficient
        /// </summary>
        double Kh { get; set; }

        /// <summary>
        /// Vertical acceleration coefficient
        /// </summary>
        double Kv { get; set; }

        /// <summary>
        /// Calculation step (m)
        /// </summary>
        double Pas { get; set; }

        /// <summary>
        /// Excavation depth (m)
        /// </summary>
        double Zd { get; set; }

        /// <summary>
        /// Retaining wall depth (m)
        /// </summary>
        double Zc { get; set; }

        /// <summary>
        /// Distance between retaining wall and excavation (m)
        /// </summary>
        double Xb { get; set; }

        /// <summary>
        /// No summary is given for this angle.
        /// </summary>
        double Alpha { get; set; }

        /// <summary>
        /// Status of embankment
        /// </summary>
        double ITal { get; set; }

        /// <summary>
        /// Point A abscissa
        /// </summary>
        double XTal1 { get; set; }

        /// <summary>
        /// Point C abscissa
        /// </summary>
        double Xtal2 { get; set; }

        /// <summary>
        /// Embankment Height
        /// </summary>
        double HTal { get; set; }

        /// <summary>
        /// Embankement linear load (kN/m3)
        /// </summary>
        double GTal { get; set; }

        /// <summary>
        /// Number of soil layers properties
        /// </summary>
        int Nc { get; set; }

        /// <summary>
        /// Collection of soil layer properties
        /// </summary>
        /// <remarks>Size of collection must be equal to Nc</remarks>
        List<IKranzSoilLayer> SoilLayersItems { get; set; }

        /// <summary>
        /// Number of Caquot type load applied on the excavation bottom side
        /// </summary>
        int Nch0 { get; set; }

        /// <summary>
        /// Collection of Caquot loads
        /// </summary>
        /// <remarks>Capacity of collection must be equal to Nch0</remarks>
        List<IKranzCaquotLoads> CaquotLoadsItems { get; set; }

        /// <summary>
        /// Number of Boussinesq type loads applied on the excavation bottom side
        /// </summary>
        int Nch1 { get; set; }

        /// <summary>
        /// Collection of Boussinesq loads
        /// </summary>
        /// <remarks>Capacity of collection must be equal to Nch1</remarks>
        List<IKranzBoussinesqLoad> BoussinesqLoadsItems { get; set; }

        /// <summary>
        /// Number of Graux type loads applied on the excavation bottom side
        /// </summary>
        int Nch2 { get; set; }

        /// <summary>
        /// Collection of Graux loads
        /// </summary>
        /// <remarks>Capacity of collection must be equal to Nch2</remarks>
        List<IKranzGrauxLoad> GrauxLoadsItems { get; set; }

        /// <summary>
        /// Number of lines in which results will be printed
        /// </summary>
        int Ni { get; set; }

        /// <summary>
        /// Collection of calculation points
        /// </summary>
        /// <remarks>Capacity of collection must be equal to Ni</remarks>
        List<IKranzCalculationPoint> CalculationPointsItems { get; set; }
    }
}
