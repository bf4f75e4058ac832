/*
 * Holds eleven general-case partial coefficients, each a unitless two-decimal Data object, and
 * picks the surcharge coefficient that fits a load's permanent/variable and
 * favourable/unfavourable nature. InitProperties builds every Data object. Both the constructor
 * and CopyFrom go through it, and CopyFrom then takes only the values from another instance.
 * EstEgalA compares those same eleven values. The two selector methods read the stored
 * coefficients but return a fresh Data object, so callers never receive the stored ones.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.DonneesInitiales.CoefPartiels
{
    public class CoefPartCasGeneral
    {
        /// <summary>
        /// Creates a new Data object for every coefficient, so a Data reference taken from this
        /// instance before the call is no longer the one the instance holds. Five coefficients use
        /// their property name as label and six use a short symbol. The three screen surcharge
        /// coefficients all share the label γq, so the label alone cannot tell them apart.
        /// </summary>
        private void InitProperties()
        {
            this.PonderationSurchargePermanente = new Data("PonderationSurchargePermanente", EnumDataType.SansUnite2Decimales, false);
            this.PonderationSurchargeVariable = new Data("PonderationSurchargeVariable", EnumDataType.SansUnite2Decimales, false);
            this.PonderationMomentsEffortTranchant = new Data("γmt", EnumDataType.SansUnite2Decimales, false);
            this.AppliqueeButeeMobilisablePhaseDurable = new Data("AppliqueeButeeMobilisablePhaseDurable", EnumDataType.SansUnite2Decimales, false);
            this.AppliqueeButeeMobilisablePhaseProvisoire = new Data("AppliqueeButeeMobilisablePhaseProvisoire", EnumDataType.SansUnite2Decimales, false);
            this.AppliqueeButeeMobilisee = new Data("AppliqueeButeeMobilisee", EnumDataType.SansUnite2Decimales, false);
            this.PonderationSurchargeAppliqueeEcranPermanentFavorable = new Data("γq", EnumDataType.SansUnite2Decimales, false);
            this.PonderationSurchargeAppliqueeEcranPermanentDefavorable = new Data("γq", EnumDataType.SansUnite2Decimales, false);
            this.PonderationSurchargeAppliqueeEcranVariable = new Data("γq", EnumDataType.SansUnite2Decimales, false);
            this.PonderationPressionActiveTerres = new Data("γpa", EnumDataType.SansUnite2Decimales, false);
            this.PonderationPressionDiffEau = new Data("γdp", EnumDataType.SansUnite2Decimales, false);

            // Only the two mobilisable coefficients get the "1/ " edition prefix here;
            // AppliqueeButeeMobilisee is left without one.
            this.AppliqueeButeeMobilisablePhaseDurable.EditionPrefix = "1/ ";
            this.AppliqueeButeeMobilisablePhaseProvisoire.EditionPrefix = "1/ ";
        }

        /// <summary>
        /// Once construction ends every property is non-null, because InitProperties assigns all
        /// eleven.
        /// </summary>
        public CoefPartCasGeneral()
        {
            this.InitProperties();
        }

        public Data PonderationSurchargePermanente { get; set; }
        public Data PonderationSurchargeVariable { get; set; }
        public Data PonderationMomentsEffortTranchant { get; set; }
        public Data PonderationPressionActiveTerres { get; set; }
        public Data PonderationPressionDiffEau { get; set; }
        public Data AppliqueeButeeMobilisablePhaseDurable { get; set; }
        public Data AppliqueeButeeMobilisablePhaseProvisoire { get; set; }
        public Data AppliqueeButeeMobilisee { get; set; }
        public Data PonderationSurchargeAppliqueeEcranPermanentFavorable { get; set; }
        public Data PonderationSurchargeAppliqueeEcranPermanentDefavorable { get; set; }
        public Data PonderationSurchargeAppliqueeEcranVariable { get; set; }

        /// <summary>
        /// Copier les coefficients vers cette instance en écrasant toutes les données ici
        /// </summary>
        /// <param name="coefPartCasGeneral"></param>
        public void CopyFrom(CoefPartCasGeneral coefPartCasGeneral)
        {
            // Rebuilding first replaces every Data object and restores the edition prefixes, so
            // only values pass from the source, while labels, types and prefixes always come from
            // InitProperties. A null source throws NullReferenceException, but only after this
            // instance has already been reset.
            this.InitProperties();
            this.PonderationSurchargePermanente.Value = coefPartCasGeneral.PonderationSurchargePermanente.Value;
            this.PonderationSurchargeVariable.Value = coefPartCasGeneral.PonderationSurchargeVariable.Value;
            this.PonderationMomentsEffortTranchant.Value = coefPartCasGeneral.PonderationMomentsEffortTranchant.Value;
            this.AppliqueeButeeMobilisablePhaseDurable.Value = coefPartCasGeneral.AppliqueeButeeMobilisablePhaseDurable.Value;
            this.AppliqueeButeeMobilisablePhaseProvisoire.Value = coefPartCasGeneral.AppliqueeButeeMobilisablePhaseProvisoire.Value;
            this.AppliqueeButeeMobilisee.Value = coefPartCasGeneral.AppliqueeButeeMobilisee.Value;
            this.PonderationPressionActiveTerres.Value = coefPartCasGeneral.PonderationPressionActiveTerres.Value;
            this.PonderationPressionDiffEau.Value = coefPartCasGeneral.PonderationPressionDiffEau.Value;
            this.PonderationSurchargeAppliqueeEcranPermanentFavorable.Value = coefPartCasGeneral.PonderationSurchargeAppliqueeEcranPermanentFavorable.Value;
            this.PonderationSurchargeAppliqueeEcranPermanentDefavorable.Value = coefPartCasGeneral.PonderationSurchargeAppliqueeEcranPermanentDefavorable.Value;
            this.PonderationSurchargeAppliqueeEcranVariable.Value = coefPartCasGeneral.PonderationSurchargeAppliqueeEcranVariable.Value;
        }

        /// <summary>
        /// Définit si les coefs sont équivalents ou non
        /// </summary>
        /// <param name="coeffs"></param>
        /// <returns></returns>
        public bool EstEgalA(CoefPartCasGeneral coeffs)
        {
            // Compares only the eleven Value fields with ==, and short-circuit && stops at the
            // first difference. Labels and edition prefixes play no part, so two instances with
            // renamed labels still count as equal. A null argument throws NullReferenceException.
            return (true
                && this.PonderationSurchargePermanente.Value == coeffs.PonderationSurchargePermanente.Value
                && this.PonderationSurchargeVariable.Value == coeffs.PonderationSurchargeVariable.Value
                && this.PonderationMomentsEffortTranchant.Value == coeffs.PonderationMomentsEffortTranchant.Value
                && this.AppliqueeButeeMobilisablePhaseDurable.Value == coeffs.AppliqueeButeeMobilisablePhaseDurable.Value
                && this.AppliqueeButeeMobilisablePhaseProvisoire.Value == coeffs.AppliqueeButeeMobilisablePhaseProvisoire.Value
                && this.AppliqueeButeeMobilisee.Value == coeffs.AppliqueeButeeMobilisee.Value
                && this.PonderationSurchargeAppliqueeEcranPermanentFavorable.Value == coeffs.PonderationSurchargeAppliqueeEcranPermanentFavorable.Value
                && this.PonderationSurchargeAppliqueeEcranPermanentDefavorable.Value == coeffs.PonderationSurchargeAppliqueeEcranPermanentDefavorable.Value
                && this.PonderationSurchargeAppliqueeEcranVariable.Value == coeffs.PonderationSurchargeAppliqueeEcranVariable.Value
                && this.PonderationPressionDiffEau.Value == coeffs.PonderationPressionDiffEau.Value
                && this.PonderationPressionActiveTerres.Value == coeffs.PonderationPressionActiveTerres.Value
                );
        }


        /// <summary>
        /// Récupérer le coefficient pour la surcharge dans le cadre de la note de calcul (équilibre ou kranz)
        /// </summary>
        /// <param name="naturePerVar"></param>
        /// <returns></returns>
        public Data PonderationSurchargeCasGeneral(Actions.KReaAction.EnumNatureChargePermanenteVariable naturePerVar)
        {
            // The result is a new, unnamed Data of type SansUnite rather than the stored
            // two-decimal coefficient, so assigning to its properties leaves this instance's Data
            // objects as they are.
            Data dataReturn = new Data("", EnumDataType.SansUnite, false);

            // Only Variable selects the variable coefficient; every other value of the enum falls
            // through to the permanent one.
            if (naturePerVar == Actions.KReaAction.EnumNatureChargePermanenteVariable.Variable)
            {
                dataReturn.Value = this.PonderationSurchargeVariable.Value;
            }
            else
            {
                dataReturn.Value = this.PonderationSurchargePermanente.Value;
            }

            return dataReturn;
        }

        /// <summary>
        /// Récupérer le coefficient pour la surcharge appliqué à l'écran dans le cadre de la note de calcul (équilibre ou kranz)
        /// </summary>
        /// <param name="natureDefFav"></param>
        /// <param name="naturePerVar"></param>
        /// <returns></returns>
        public Data PonderationSurchargeAppliqueeEcran(Actions.KReaAction.EnumNatureChargeFavorableDefavorable natureDefFav, Actions.KReaAction.EnumNatureChargePermanenteVariable naturePerVar)
        {
            // Returns a fresh unnamed SansUnite Data, as PonderationSurchargeCasGeneral does,
            // never one of the stored objects.
            Data dataReturn = new Data("", EnumDataType.SansUnite, false);

            // The permanent/variable nature is tested first, so a variable load takes
            // PonderationSurchargeAppliqueeEcranVariable whatever natureDefFav says. For example
            // (Favorable, Variable) yields the variable coefficient, while Favorable with any
            // non-variable nature yields the permanent favourable one.
            if (naturePerVar == Actions.KReaAction.EnumNatureChargePermanenteVariable.Variable)
            {
                dataReturn.Value = this.PonderationSurchargeAppliqueeEcranVariable.Value;
            }
            else if (natureDefFav == Actions.KReaAction.EnumNatureChargeFavorableDefavorable.Favorable)
            {
                dataReturn.Value = this.PonderationSurchargeAppliqueeEcranPermanentFavorable.Value;
            }
            else
            {
                // Reached by any non-Favorable value combined with a non-variable nature, which
                // takes the permanent unfavourable coefficient.
                dataReturn.Value = this.PonderationSurchargeAppliqueeEcranPermanentDefavorable.Value;
            }

            return dataReturn;
        }
    }
}
