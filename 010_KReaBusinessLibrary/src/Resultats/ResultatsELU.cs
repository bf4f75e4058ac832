/*
 * Abstract base for ELU results built from LigneResultatsELU lines, with MEL and MISS variants
 * derived from it. It holds a min/max Data pair for each design value: moment, shear,
 * EffortDeVoute, normal force and differential pressure. The constructor creates each pair with a
 * label, a data type and a flag. UpdateMinMaxValeurCalcul recomputes these pairs, plus the
 * inherited ValeurCaracteristiquePressionTerre pair, in one pass over LignesResultats, so it has
 * to run again whenever the lines change. EstUnDoublon tells whether a line shares its level with
 * a neighbouring line.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// These attributes let XmlSerializer write and read the two concrete subclasses through a
    /// ResultatsELU-typed member, since the base class itself is abstract.
    /// </summary>
    [XmlInclude(typeof(ResultatsELUMEL))]
    [XmlInclude(typeof(ResultatsELUMISS))]
    public abstract class ResultatsELU : Resultats<LigneResultatsELU>
    {
        /// <summary>
        /// The explicit values 0 and 1 fix the integer each kind maps to, so reordering the members
        /// does not change stored or compared numbers.
        /// </summary>
        public enum EnumTypeResultatELU
        {
            MISS = 0,
            MEL = 1
        }

        public Data ValeurCalculMomentFlechissantMin { get; set; }
        public Data ValeurCalculMomentFlechissantMax { get; set; }
        public Data ValeurCalculEffortTranchantMin { get; set; }
        public Data ValeurCalculEffortTranchantMax { get; set; }
        public Data ValeurCalculEffortDeVouteMin { get; set; }
        public Data ValeurCalculEffortDeVouteMax { get; set; }
        public Data ValeurCalculEffortNormalMin { get; set; }
        public Data ValeurCalculEffortNormalMax { get; set; }
        public Data ValeurCalculPressionDifferentielleMin { get; set; }
        public Data ValeurCalculPressionDifferentielleMax { get; set; }

        /// <summary>
        /// Each call passes the property's current value together with a label, a data type and a
        /// flag. Min and Max of the same quantity always get identical arguments, so the two sides
        /// of a pair share a type.
        /// </summary>
        protected ResultatsELU()
        {
            ValeurCalculPressionDifferentielleMin = DataHelper.GetInitializedData(ValeurCalculPressionDifferentielleMin, "Pd,k", EnumDataType.Pression, false);
            ValeurCalculPressionDifferentielleMax = DataHelper.GetInitializedData(ValeurCalculPressionDifferentielleMax, "Pd,k", EnumDataType.Pression, false);
            ValeurCalculMomentFlechissantMin = DataHelper.GetInitializedData(ValeurCalculMomentFlechissantMin, "M,k", EnumDataType.Moment, true);
            ValeurCalculMomentFlechissantMax = DataHelper.GetInitializedData(ValeurCalculMomentFlechissantMax, "M,k", EnumDataType.Moment, true);
            ValeurCalculEffortTranchantMin = DataHelper.GetInitializedData(ValeurCalculEffortTranchantMin, "V,k", EnumDataType.Effort, true);
            ValeurCalculEffortTranchantMax = DataHelper.GetInitializedData(ValeurCalculEffortTranchantMax, "V,k", EnumDataType.Effort, true);
            ValeurCalculEffortDeVouteMin = DataHelper.GetInitializedData(ValeurCalculEffortDeVouteMin, "fV,k", EnumDataType.PoidsSurfacique, false);
            ValeurCalculEffortDeVouteMax = DataHelper.GetInitializedData(ValeurCalculEffortDeVouteMax, "fV,k", EnumDataType.PoidsSurfacique, false);
            ValeurCalculEffortNormalMin = DataHelper.GetInitializedData(ValeurCalculEffortNormalMin, "fN,k", EnumDataType.Effort, true);
            ValeurCalculEffortNormalMax = DataHelper.GetInitializedData(ValeurCalculEffortNormalMax, "fN,k", EnumDataType.Effort, true);
        }

        /// <summary>
        /// Starts every minimum at double.MaxValue and every maximum at double.MinValue, so the
        /// first line always replaces both. If LignesResultats is empty, the sentinels stay in
        /// place and each Min ends up greater than its Max.
        /// </summary>
        public void UpdateMinMaxValeurCalcul()
        {
            ValeurCalculPressionDifferentielleMin.Value = double.MaxValue;
            ValeurCalculPressionDifferentielleMax.Value = double.MinValue;

            ValeurCalculMomentFlechissantMin.Value = double.MaxValue;
            ValeurCalculMomentFlechissantMax.Value = double.MinValue;

            ValeurCalculEffortTranchantMin.Value = double.MaxValue;
            ValeurCalculEffortTranchantMax.Value = double.MinValue;

            ValeurCalculEffortDeVouteMin.Value = double.MaxValue;
            ValeurCalculEffortDeVouteMax.Value = double.MinValue;

            ValeurCalculEffortNormalMin.Value = double.MaxValue;
            ValeurCalculEffortNormalMax.Value = double.MinValue;

            // This pair is not declared in this class. It is reset here along with the design
            // values and filled in the same loop below.
            ValeurCaracteristiquePressionTerreMin.Value = double.MaxValue;
            ValeurCaracteristiquePressionTerreMax.Value = double.MinValue;

            foreach (var ligne in LignesResultats)
            {
                if (ligne.ValeurCalculMomentFlechissant.Value > ValeurCalculMomentFlechissantMax.Value)
                {
                    ValeurCalculMomentFlechissantMax.Value = ligne.ValeurCalculMomentFlechissant.Value;
                }

                if (ligne.ValeurCalculMomentFlechissant.Value < ValeurCalculMomentFlechissantMin.Value)
                {
                    ValeurCalculMomentFlechissantMin.Value = ligne.ValeurCalculMomentFlechissant.Value;
                }

                if (ligne.ValeurCalculEffortTranchant.Value > ValeurCalculEffortTranchantMax.Value)
                {
                    ValeurCalculEffortTranchantMax.Value = ligne.ValeurCalculEffortTranchant.Value;
                }

                if (ligne.ValeurCalculEffortTranchant.Value < ValeurCalculEffortTranchantMin.Value)
                {
                    ValeurCalculEffortTranchantMin.Value = ligne.ValeurCalculEffortTranchant.Value;
                }

                if (ligne.ValeurCalculEffortDeVoute.Value > ValeurCalculEffortDeVouteMax.Value)
                {
                    ValeurCalculEffortDeVouteMax.Value = ligne.ValeurCalculEffortDeVoute.Value;
                }

                if (ligne.ValeurCalculEffortDeVoute.Value < ValeurCalculEffortDeVouteMin.Value)
                {
                    ValeurCalculEffortDeVouteMin.Value = ligne.ValeurCalculEffortDeVoute.Value;
                }

                if (ligne.ValeurCalculEffortNormal.Value > ValeurCalculEffortNormalMax.Value)
                {
                    ValeurCalculEffortNormalMax.Value = ligne.ValeurCalculEffortNormal.Value;
                }

                if (ligne.ValeurCalculEffortNormal.Value < ValeurCalculEffortNormalMin.Value)
                {
                    ValeurCalculEffortNormalMin.Value = ligne.ValeurCalculEffortNormal.Value;
                }

                if (ligne.ValeurCalculPressionDifferentielle.Value > ValeurCalculPressionDifferentielleMax.Value)
                {
                    ValeurCalculPressionDifferentielleMax.Value = ligne.ValeurCalculPressionDifferentielle.Value;
                }

                if (ligne.ValeurCalculPressionDifferentielle.Value < ValeurCalculPressionDifferentielleMin.Value)
                {
                    ValeurCalculPressionDifferentielleMin.Value = ligne.ValeurCalculPressionDifferentielle.Value;
                }

                // The minimum side uses the negated left horizontal pressure, while the maximum
                // side uses the right pressure unchanged. For example, a left value of 12 becomes
                // the candidate −12 for the minimum, and a right value of 8 is compared as 8 for
                // the maximum.
                if (-ligne.ValeurCaracteristiquePressionHorizontaleGauche.Value < ValeurCaracteristiquePressionTerreMin.Value)
                {
                    ValeurCaracteristiquePressionTerreMin.Value = -ligne.ValeurCaracteristiquePressionHorizontaleGauche.Value;
                }

                if (ligne.ValeurCaracteristiquePressionHorizontaleDroite.Value > ValeurCaracteristiquePressionTerreMax.Value)
                {
                    ValeurCaracteristiquePressionTerreMax.Value = ligne.ValeurCaracteristiquePressionHorizontaleDroite.Value;
                }
            }
        }

        public bool EstUnDoublon(int indexLigne)
        {
            var toReturn = false;
            if (indexLigne > 0)
            {
                if (indexLigne < LignesResultats.Count && LignesResultats[indexLigne - 1].Niveau.Value == LignesResultats[indexLigne].Niveau.Value)
                {
                    toReturn = true;
                }

                if (indexLigne < LignesResultats.Count - 1 && LignesResultats[indexLigne + 1].Niveau.Value == LignesResultats[indexLigne].Niveau.Value)
                {
                    toReturn = true;
                }
            }

            return toReturn;
        }
    }
}
