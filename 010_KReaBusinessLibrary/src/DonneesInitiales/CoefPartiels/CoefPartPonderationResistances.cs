/*
 * Holds four resistance-side coefficients (PonderationCohesion, PonderationAngleFrottement,
 * PonderationButee, PonderationResistanceAncrages) together with the weighting method chosen for
 * them. InitProperties sets the method to Selnoza and builds fresh unitless two-decimal Data
 * objects, and both the constructor and CopyFrom start from it. EstEgalA counts two instances as
 * equal only when the method and all four values match.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    public class CoefPartPonderationResistances
    {
        /// <summary>
        /// A public field rather than a property. Unlike the Data labels, it is part of both the
        /// copy and the equality check.
        /// </summary>
        public ProgramCoefficientsPartiels.EnumMethodePonderationResistances MethodePonderationResistance;

        private void InitProperties()
        {
            // Selnoza is the default method whenever properties are reinitialised, including at
            // the start of every copy.
            this.MethodePonderationResistance = ProgramCoefficientsPartiels.EnumMethodePonderationResistances.Selnoza;
            this.PonderationCohesion = new Data("γc", EnumDataType.SansUnite2Decimales, false);
            this.PonderationAngleFrottement = new Data("γφ", EnumDataType.SansUnite2Decimales, false);
            this.PonderationButee = new Data("γpp", EnumDataType.SansUnite2Decimales, false);
            this.PonderationResistanceAncrages = new Data("γanc", EnumDataType.SansUnite2Decimales, false);
        }

        public CoefPartPonderationResistances()
        {
            this.InitProperties();
        }

        public Data PonderationCohesion { get; set; }
        public Data PonderationAngleFrottement { get; set; }
        public Data PonderationButee { get; set; }
        public Data PonderationResistanceAncrages { get; set; }

        /// <summary>
        /// Copier les coefficients vers cette instance en écrasant toutes les données ici
        /// </summary>
        /// <param name="coefPartResistance"></param>
        public void CopyFrom(CoefPartPonderationResistances coefPartResistance)
        {
            // The reset replaces all four Data objects, so references to the old ones no longer
            // belong to this instance. The Selnoza value it sets is overwritten at once by the
            // source's method on the next line.
            this.InitProperties();
            this.MethodePonderationResistance = coefPartResistance.MethodePonderationResistance;
            this.PonderationCohesion.Value = coefPartResistance.PonderationCohesion.Value;
            this.PonderationAngleFrottement.Value = coefPartResistance.PonderationAngleFrottement.Value;
            this.PonderationButee.Value = coefPartResistance.PonderationButee.Value;
            this.PonderationResistanceAncrages.Value = coefPartResistance.PonderationResistanceAncrages.Value;
        }

        /// <summary>
        /// Définit si les coefs sont équivalents ou non
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefPartPonderationResistances coeffs)
        {
            // Checks the method first, then the four values with ==, and ignores labels. For
            // example, two instances with equal values but Coulomb against Selnoza are not equal.
            return (true
                && this.MethodePonderationResistance == coeffs.MethodePonderationResistance
                && this.PonderationCohesion.Value == coeffs.PonderationCohesion.Value
                && this.PonderationAngleFrottement.Value == coeffs.PonderationAngleFrottement.Value
                && this.PonderationButee.Value == coeffs.PonderationButee.Value
                && this.PonderationResistanceAncrages.Value == coeffs.PonderationResistanceAncrages.Value
                );
        }
    }
}
