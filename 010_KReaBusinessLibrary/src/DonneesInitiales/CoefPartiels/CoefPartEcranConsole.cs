/*
 * Holds four partial coefficients (PonderationEau, PonderationPoussee, and a durable and a
 * provisional PonderationButee), each a unitless two-decimal Data built once in the constructor.
 * getPonderationButee picks the butee coefficient by phase, and EstEgalA compares through it.
 * CopyFrom overwrites values in place and keeps the existing Data objects.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    public class CoefPartEcranConsole
    {
        public CoefPartEcranConsole()
        {
            this.PonderationEau = new Data("γe", EnumDataType.SansUnite2Decimales, false);
            this.PonderationPoussee = new Data("γa", EnumDataType.SansUnite2Decimales, false);
            this.PonderationButeeDurable = new Data("γb", EnumDataType.SansUnite2Decimales, false);
            // Both butee coefficients share the label γb and the "1/ " prefix, so only the
            // property they sit in distinguishes them.
            this.PonderationButeeProvisoire = new Data("γb", EnumDataType.SansUnite2Decimales, false);

            this.PonderationButeeProvisoire.EditionPrefix = "1/ ";
            this.PonderationButeeDurable.EditionPrefix = "1/ ";
        }

        public Data PonderationEau { get; set; }
        public Data PonderationPoussee { get; set; }
        public Data PonderationButeeDurable { get; set; }
        public Data PonderationButeeProvisoire { get; set; }
        /// <summary>
        /// Only Provisoire returns the provisional coefficient; Durable and any other phase value
        /// get the durable one. The stored Data object itself is returned, so changes to its Value
        /// change this instance.
        /// </summary>
        public Data getPonderationButee(Phase.EnumNaturePhase naturePhase)
        {
            if (naturePhase == Phase.EnumNaturePhase.Provisoire)
            {
                return this.PonderationButeeProvisoire;
            }

            return this.PonderationButeeDurable;
        }

        /// <summary>
        /// Copier les coefficients vers cette instance en écrasant toutes les données ici
        /// </summary>
        /// <param name="coefPartEcranConsole"></param>
        public void CopyFrom(CoefPartEcranConsole coefPartEcranConsole)
        {
            // Unlike the general-case class, this writes into the existing Data objects, so
            // references already handed out, for example by getPonderationButee, see the new
            // values.
            this.PonderationEau.Value = coefPartEcranConsole.PonderationEau.Value;
            this.PonderationPoussee.Value = coefPartEcranConsole.PonderationPoussee.Value;
            this.PonderationButeeDurable.Value = coefPartEcranConsole.PonderationButeeDurable.Value;
            this.PonderationButeeProvisoire.Value = coefPartEcranConsole.PonderationButeeProvisoire.Value;
        }

        /// <summary>
        /// Définit si les coefs sont équivalents ou non
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefPartEcranConsole coeffs)
        {
            // Going through getPonderationButee with each phase amounts to comparing the durable
            // fields with each other and the provisional fields with each other.
            return (true
                && this.PonderationEau.Value == coeffs.PonderationEau.Value
                && this.PonderationPoussee.Value == coeffs.PonderationPoussee.Value
                && this.getPonderationButee(Phase.EnumNaturePhase.Durable).Value == coeffs.getPonderationButee(Phase.EnumNaturePhase.Durable).Value
                && this.getPonderationButee(Phase.EnumNaturePhase.Provisoire).Value == coeffs.getPonderationButee(Phase.EnumNaturePhase.Provisoire).Value
                );
        }
    }
}
