/*
 * Stores the outputs of a Kranz check: geometry values, the total weight Wtot, horizontal and
 * vertical force pairs, and the Tdsbk/Tdsbd and Trefk/Trefd pairs.
 */
namespace Business.Dralelia.Interface
{
    public interface IKranzResults
    {
        /// <summary>
        /// CalculationDone and Valid are separate flags that can be set independently of each
        /// other.
        /// </summary>
        bool CalculationDone { get; set; }

        double NBlocs { get; set; }

        double Zd { get; set; }

        double Xc { get; set; }

        double Zc { get; set; }

        double Ztop { get; set; }

        double Alpha { get; set; }

        double Wtot { get; set; }

        double P1h { get; set; }

        double P1V { get; set; }

        double P2h { get; set; }

        double P2V { get; set; }

        double Rh { get; set; }

        double Rv { get; set; }

        double Tdsbk { get; set; }

        double Tdsbd { get; set; }

        double Trefk { get; set; }

        double Trefd { get; set; }

        bool Valid { get; set; }

        IKranzResults CopyFrom();
    }
}
