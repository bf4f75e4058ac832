using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    /// <summary>
    /// Partial factors for the Kranz anchor check: γ1 on the reference anchor force and γ2 on the
    /// destabilising force.
    /// </summary>
    public class CoefPartKranz
    {
        public CoefPartKranz()
        {
            this.PonderationEffortAncrageReference = new Data("γ1", EnumDataType.SansUnite2Decimales, false);
            this.PonderationEffortDestabilisant = new Data("γ2", EnumDataType.SansUnite2Decimales, false);
        }

        public Data PonderationEffortAncrageReference { get; set; }
        public Data PonderationEffortDestabilisant { get; set; }

        /// <summary>
        /// Copier les coefficients vers cette instance en écrasant toutes les données ici
        /// </summary>
        /// <param name="coefPartKranz"></param>
        public void CopyFrom(CoefPartKranz coefPartKranz)
        {
            // Only values are copied; the Data objects themselves stay those created by the
            // constructor.
            this.PonderationEffortAncrageReference.Value = coefPartKranz.PonderationEffortAncrageReference.Value;
            this.PonderationEffortDestabilisant.Value = coefPartKranz.PonderationEffortDestabilisant.Value;
        }

        /// <summary>
        /// Définit si les coefs sont équivalents ou non
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefPartKranz coeffs)
        {
            // Equal only when both factors hold the same values.
            return (true
                && this.PonderationEffortAncrageReference.Value == coeffs.PonderationEffortAncrageReference.Value
                && this.PonderationEffortDestabilisant.Value == coeffs.PonderationEffortDestabilisant.Value
                );
        }
    }
}
