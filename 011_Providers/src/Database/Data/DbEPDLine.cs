/*
 * EPD line with two parallel sets of six doubles, one with the _Eco suffix and one with the _GU
 * suffix. Each set holds A1_A3, C1 to C4 and ValueOfScrap, and every value is 0 until set.
 */
using Business.Durability.EPD;

namespace Providers.Database.Data
{
    public class DbEPDLine : EPDLine
    {
        /// <summary>
        /// First of the six _Eco values; the _GU set below mirrors these names one for one.
        /// </summary>
        public double A1_A3_Eco
        {
            get;
            set;
        }

        public double C1_Eco
        {
            get;
            set;
        }

        public double C2_Eco
        {
            get;
            set;
        }

        public double C3_Eco
        {
            get;
            set;
        }

        public double C4_Eco
        {
            get;
            set;
        }

        public double ValueOfScrap_Eco
        {
            get;
            set;
        }

        /// <summary>
        /// First of the _GU values, matching A1_A3_Eco above.
        /// </summary>
        public double A1_A3_GU
        {
            get;
            set;
        }

        public double C1_GU
        {
            get;
            set;
        }

        public double C2_GU
        {
            get;
            set;
        }

        public double C3_GU
        {
            get;
            set;
        }

        public double C4_GU
        {
            get;
            set;
        }

        public double ValueOfScrap_GU
        {
            get;
            set;
        }
    }
}
