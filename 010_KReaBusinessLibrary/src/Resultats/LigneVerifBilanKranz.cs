/*
 * Holds one result row of an anchorage check: a situation number, tie-rod and block counts, and
 * Data values for angles, levels and forces, each labelled with a short symbol. The constructor
 * creates every Data through DataHelper.GetInitializedData with a symbol and a quantity kind. IsOk
 * derives a verdict from the two design anchor forces and is kept out of XML serialization, so
 * only the stored values are written and read back.
 */
using System.Xml.Serialization;

using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class LigneVerifBilanKranz
    {
        public int Situation { get; set; }

        public int NbTirants { get; set; }

        public int NbBlocs { get; set; }

        public Data AngleSpirale { get; set; }

        public Data NiveauPointEffortTranchantNul { get; set; }

        public Data DistanceProjectionVerticaleTeteEcran { get; set; }

        public Data NiveauSol { get; set; }

        public Data NiveauPointAncrageTirant { get; set; }

        public Data InclinaisonAncrage { get; set; }

        public Data PoidsTotalMassif { get; set; }

        public Data ComposanteHorizontaleReactionEcran { get; set; }

        public Data ComposanteVerticaleReactionEcran { get; set; }

        public Data ComposanteHorizontaleEffortPoussee { get; set; }

        public Data ComposanteVerticaleEffortPoussee { get; set; }

        public Data ComposanteHorizontaleReactionSol { get; set; }

        public Data ComposanteVerticaleReactionSol { get; set; }

        public Data ValeurEffortAncrageDestabilisant { get; set; }

        public Data ValeurEffortAncrageReference { get; set; }

        public Data ValeurCalculEffortAncrageDestabilisant { get; set; }

        public Data ValeurCalculEffortAncrageReference { get; set; }

        /// <summary>
        /// IsOk is computed on every read from the current design values rather than stored, so it
        /// always follows later changes to those two properties.
        /// </summary>
        [XmlIgnore()]
        public bool IsOk
        {
            get
            {
                // The result starts false, so a missing value or a failed comparison both give
                // false.
                bool toReturn = false;

                // True only when both design forces exist and Tref,d is strictly lower than
                // Tdsb,d. For example, Tref,d 120 and Tdsb,d 150 give true, while equal values, or
                // a null on either side, give false.
                if (ValeurCalculEffortAncrageDestabilisant != null
                  && ValeurCalculEffortAncrageReference != null
                  && ValeurCalculEffortAncrageReference.Value < ValeurCalculEffortAncrageDestabilisant.Value)
                {
                    toReturn = true;
                }

                return toReturn;
            }
        }

        /// <summary>
        /// The constructor sets defaults so a new row is complete before any result is filled in:
        /// situation 1, no tie-rods or blocks, and every Data created with its symbol and quantity
        /// kind.
        /// </summary>
        public LigneVerifBilanKranz()
        {
            Situation = 1;
            NbTirants = 0;
            NbBlocs = 0;

            // Each call receives the property's current value, which is still null here because
            // nothing has been assigned yet. The returned Data then replaces it.
            AngleSpirale = ConvertibleData.DataHelper.GetInitializedData(AngleSpirale, "teta", EnumDataType.Angle, false);
            NiveauPointEffortTranchantNul = ConvertibleData.DataHelper.GetInitializedData(NiveauPointEffortTranchantNul, "z(D)", EnumDataType.DistanceCote, false);
            DistanceProjectionVerticaleTeteEcran = ConvertibleData.DataHelper.GetInitializedData(DistanceProjectionVerticaleTeteEcran, "x(B)", EnumDataType.DistanceCote, false);
            NiveauSol = ConvertibleData.DataHelper.GetInitializedData(NiveauSol, "z(B)", EnumDataType.DistanceCote, false);
            NiveauPointAncrageTirant = ConvertibleData.DataHelper.GetInitializedData(NiveauPointAncrageTirant, "z(C)", EnumDataType.DistanceCote, false);
            InclinaisonAncrage = ConvertibleData.DataHelper.GetInitializedData(InclinaisonAncrage, "Aref", EnumDataType.Angle, false);

            // The forces from here down all use EnumDataType.Effort and pass true as the last
            // argument, whereas the angles and levels above pass false.
            PoidsTotalMassif = ConvertibleData.DataHelper.GetInitializedData(PoidsTotalMassif, "Wtot", EnumDataType.Effort, true);
            ComposanteHorizontaleReactionEcran = ConvertibleData.DataHelper.GetInitializedData(ComposanteHorizontaleReactionEcran, "P1H", EnumDataType.Effort, true);
            ComposanteVerticaleReactionEcran = ConvertibleData.DataHelper.GetInitializedData(ComposanteVerticaleReactionEcran, "P1V", EnumDataType.Effort, true);
            ComposanteHorizontaleEffortPoussee = ConvertibleData.DataHelper.GetInitializedData(ComposanteHorizontaleEffortPoussee, "P2H", EnumDataType.Effort, true);
            ComposanteVerticaleEffortPoussee = ConvertibleData.DataHelper.GetInitializedData(ComposanteVerticaleEffortPoussee, "P2V", EnumDataType.Effort, true);
            ComposanteHorizontaleReactionSol = ConvertibleData.DataHelper.GetInitializedData(ComposanteHorizontaleReactionSol, "RH", EnumDataType.Effort, true);
            ComposanteVerticaleReactionSol = ConvertibleData.DataHelper.GetInitializedData(ComposanteVerticaleReactionSol, "RV", EnumDataType.Effort, true);
            ValeurEffortAncrageDestabilisant = ConvertibleData.DataHelper.GetInitializedData(ValeurEffortAncrageDestabilisant, "Tdsb,k", EnumDataType.Effort, true);
            ValeurEffortAncrageReference = ConvertibleData.DataHelper.GetInitializedData(ValeurEffortAncrageReference, "Tref,k", EnumDataType.Effort, true);
            ValeurCalculEffortAncrageDestabilisant = ConvertibleData.DataHelper.GetInitializedData(ValeurCalculEffortAncrageDestabilisant, "Tdsb,d", EnumDataType.Effort, true);
            ValeurCalculEffortAncrageReference = ConvertibleData.DataHelper.GetInitializedData(ValeurCalculEffortAncrageReference, "Tref,d", EnumDataType.Effort, true);
        }
    }
}
