/*
 * Extends the MISS vertical balance check with four vertical earth-pressure resultants, labelled
 * Pv1+,d, Pv2+,d, Pv1-,d and Pv2-,d, and the factor Xcb.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class VerifBilanVertMEL : VerifBilanVertMISS
    {
        public Data ResultanteVerticalePressionsTerresAuDessusZnPoussee { get; set; }
        public Data ResultanteVerticalePressionsTerresAuDessusZnButee { get; set; }
        public Data ResultanteVerticalePressionsTerresSousZnPoussee { get; set; }
        public Data ResultanteVerticalePressionsTerresSousZnButee { get; set; }
        public Data FacteurCorrecteurInclinaison { get; set; }

        /// <summary>
        /// The base constructor runs first, so the five MISS values already exist when these are
        /// created. Unlike the four efforts, Xcb uses a two-decimal unitless type and passes false
        /// as the last flag.
        /// </summary>
        public VerifBilanVertMEL()
        {
            ResultanteVerticalePressionsTerresAuDessusZnPoussee = DataHelper.GetInitializedData(ResultanteVerticalePressionsTerresAuDessusZnPoussee, "Pv1+,d", EnumDataType.Effort, true);
            ResultanteVerticalePressionsTerresAuDessusZnButee = DataHelper.GetInitializedData(ResultanteVerticalePressionsTerresAuDessusZnButee, "Pv2+,d", EnumDataType.Effort, true);
            ResultanteVerticalePressionsTerresSousZnPoussee = DataHelper.GetInitializedData(ResultanteVerticalePressionsTerresSousZnPoussee, "Pv1-,d", EnumDataType.Effort, true);
            ResultanteVerticalePressionsTerresSousZnButee = DataHelper.GetInitializedData(ResultanteVerticalePressionsTerresSousZnButee, "Pv2-,d", EnumDataType.Effort, true);
            FacteurCorrecteurInclinaison = DataHelper.GetInitializedData(FacteurCorrecteurInclinaison, "Xcb", EnumDataType.SansUnite2Decimales, false);
        }
    }
}
