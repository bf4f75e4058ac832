/*
 * Holds the values of a vertical force balance (Pv,d, Tv,d, Fv,d, P,d and the resultant Rv,d),
 * each created with its label and data type at construction.
 */
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    public class VerifBilanVertMISS
    {
        public Data ResultanteVerticalPressionTerres { get; set; }
        public Data ResultanteVerticalEffortsTirants { get; set; }
        public Data ResultanteVerticalEffortsLineaires { get; set; }
        public Data PoidsEcran { get; set; }
        public Data ResultanteEffortsVerticaux { get; set; }
        /// <summary>
        /// This reads only the stored Rv,d, and a value of zero gives true. It does not sum the
        /// other values here, so Rv,d must be set before this property is read.
        /// </summary>
        public bool EstVersLeBasResultante { get { return ResultanteEffortsVerticaux.Value >= 0; } }

        /// <summary>
        /// Each property is still null when passed to GetInitializedData, because construction
        /// starts reference-type properties at their default.
        /// </summary>
        public VerifBilanVertMISS()
        {
            ResultanteVerticalPressionTerres = DataHelper.GetInitializedData(ResultanteVerticalPressionTerres, "Pv,d", EnumDataType.Effort, true);
            ResultanteVerticalEffortsTirants = DataHelper.GetInitializedData(ResultanteVerticalEffortsTirants, "Tv,d", EnumDataType.Effort, true);
            ResultanteVerticalEffortsLineaires = DataHelper.GetInitializedData(ResultanteVerticalEffortsLineaires, "Fv,d", EnumDataType.Effort, true);
            ResultanteEffortsVerticaux = DataHelper.GetInitializedData(ResultanteEffortsVerticaux, "Rv,d", EnumDataType.Effort, true);
            PoidsEcran = DataHelper.GetInitializedData(PoidsEcran, "P,d", EnumDataType.Effort, true);
        }
    }
}
