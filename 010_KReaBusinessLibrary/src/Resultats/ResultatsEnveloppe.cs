/*
 * Builds an envelope of results over a span of phases, from PhaseDebut to PhaseFin inclusive. For
 * each level found in the start phase, InitFromResultats collects that level's result lines from
 * every phase in the span. It then keeps the smallest and largest displacement, characteristic
 * moment and shear, plus design moment and shear when the lines are ELU, and stores them as one
 * LigneResultatsEnveloppe. The Global fields track the extremes across all stored levels.
 * GetDataDictionaryForchart and GetColumnDataType only read the stored lines, so they reflect the
 * last InitFromResultats run.
 */
using KReaBusinessLibrary.ConvertibleData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsEnveloppe
    {
        /// <summary>
        /// InitFromResultats appends to this list without clearing it. The end-of-method cleanup
        /// then removes every all-zero line, including lines added by earlier calls.
        /// </summary>
        public List<LigneResultatsEnveloppe> LignesResultatsEnveloppe { get; set; }
        /// <summary>
        /// NumeroPhase of PhaseDebut and PhaseFin is used directly as an index into the phasage's
        /// Phases list, inclusive at both ends. Both phases must therefore be set before
        /// InitFromResultats runs.
        /// </summary>
        public Phase PhaseDebut { get; set; }
        public Phase PhaseFin { get; set; }

        /// <summary>
        /// The Global pairs are reset to 0 at the start of InitFromResultats whenever the start
        /// phase has at least one level. After that, they only widen as envelope lines are added.
        /// </summary>
        public Data GlobalValeurCaracteristiqueDeplacementMin { get; set; }
        public Data GlobalValeurCaracteristiqueDeplacementMax { get; set; }

        public Data GlobalValeurCaracteristiqueMomentFlechissantMin { get; set; }
        public Data GlobalValeurCaracteristiqueMomentFlechissantMax { get; set; }

        public Data GlobalValeurCaracteristiqueEffortTranchantMin { get; set; }
        public Data GlobalValeurCaracteristiqueEffortTranchantMax { get; set; }

        public Data GlobalValeurCalculMomentFlechissantMin { get; set; }
        public Data GlobalValeurCalculMomentFlechissantMax { get; set; }

        public Data GlobalValeurCalculEffortTranchantMin { get; set; }
        public Data GlobalValeurCalculEffortTranchantMax { get; set; }

        /// <summary>
        /// Creates the Global pairs with the same labels and types as the per-line values. The
        /// phases are left null, so they must be assigned before the phase-based methods run.
        /// </summary>
        public ResultatsEnveloppe()
        {
            LignesResultatsEnveloppe = new List<LigneResultatsEnveloppe>();

            GlobalValeurCaracteristiqueDeplacementMin = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueDeplacementMin, "d", EnumDataType.PetiteDistance, false);
            GlobalValeurCaracteristiqueDeplacementMax = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueDeplacementMax, "d", EnumDataType.PetiteDistance, false);

            GlobalValeurCaracteristiqueMomentFlechissantMin = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueMomentFlechissantMin, "M,k", EnumDataType.Moment, true);
            GlobalValeurCaracteristiqueMomentFlechissantMax = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueMomentFlechissantMax, "M,k", EnumDataType.Moment, true);

            GlobalValeurCaracteristiqueEffortTranchantMin = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueEffortTranchantMin, "V,k", EnumDataType.Effort, true);
            GlobalValeurCaracteristiqueEffortTranchantMax = DataHelper.GetInitializedData(GlobalValeurCaracteristiqueEffortTranchantMax, "V,k", EnumDataType.Effort, true);

            GlobalValeurCalculMomentFlechissantMin = DataHelper.GetInitializedData(GlobalValeurCalculMomentFlechissantMin, "M,d", EnumDataType.Moment, true);
            GlobalValeurCalculMomentFlechissantMax = DataHelper.GetInitializedData(GlobalValeurCalculMomentFlechissantMax, "M,d", EnumDataType.Moment, true);

            GlobalValeurCalculEffortTranchantMin = DataHelper.GetInitializedData(GlobalValeurCalculEffortTranchantMin, "V,d", EnumDataType.Effort, true);
            GlobalValeurCalculEffortTranchantMax = DataHelper.GetInitializedData(GlobalValeurCalculEffortTranchantMax, "V,d", EnumDataType.Effort, true);

            PhaseDebut = null;
            PhaseFin = null;
        }

        /// <summary>
        /// Runs the parameterless constructor first so the list and Global pairs exist, then
        /// records the two ends of the span.
        /// </summary>
        public ResultatsEnveloppe(Phase debut, Phase fin) : this()
        {
            PhaseDebut = debut;
            PhaseFin = fin;
        }

        /// <summary>
        /// Replaces both phase references with the phasage's own phase objects matched by
        /// Identifiant. Both phases must be non-null here, since their Identifiant is read.
        /// </summary>
        public void UpdateReferencesAfterProjectLoad(Phasage phasage)
        {
            PhaseDebut = phasage.GetPhaseInPhasageByGUID(PhaseDebut.Identifiant);
            PhaseFin = phasage.GetPhaseInPhasageByGUID(PhaseFin.Identifiant);
        }

        /// <summary>
        /// The bool passed to HasResults is true for ELU and false for ELS. The result holds the
        /// Niveau of every line in order, repeats included, and is empty when the phase has no
        /// results of that kind.
        /// </summary>
        public List<Data> GetListNiveauFromResults(EnumTypeVerification typeResultat, Phase Phase)
        {
            var toReturn = new List<Data>();

            if (Phase.HasResults(typeResultat == EnumTypeVerification.ELU))
            {
                if (typeResultat == EnumTypeVerification.ELS)
                {
                    foreach (var ligne in Phase.ResultatsELS.LignesResultats)
                    {
                        toReturn.Add(ligne.Niveau);
                    }
                }
                else
                {
                    foreach (var ligne in Phase.ResultatsELU.LignesResultats)
                    {
                        toReturn.Add(ligne.Niveau);
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Results are rebuilt per level from PhaseDebut's levels, and only a level present in
        /// every phase of the span gets an envelope line. If the start phase has no levels, the
        /// Global pairs keep their previous values, and only the final removal of all-zero lines
        /// runs.
        /// </summary>
        public void InitFromResultats(Phasage phasage, EnumTypeVerification typeResultat)
        {
            var lstNiveau = GetListNiveauFromResults(typeResultat, PhaseDebut);
            double valueActuelle;
            // NaN never equals anything, so the first level always passes the "new level" test
            // below.
            var valueEnvolpe = double.NaN;
            if (lstNiveau.Count > 0)
            {
                // Starting the Global pairs at 0 makes 0 part of every global range. For example,
                // displacements of 2 and 5 give a global min of 0 and a max of 5, not 2 and 5.
                GlobalValeurCaracteristiqueDeplacementMin.Value = 0;
                GlobalValeurCaracteristiqueDeplacementMax.Value = 0;

                GlobalValeurCaracteristiqueMomentFlechissantMin.Value = 0;
                GlobalValeurCaracteristiqueMomentFlechissantMax.Value = 0;

                GlobalValeurCaracteristiqueEffortTranchantMin.Value = 0;
                GlobalValeurCaracteristiqueEffortTranchantMax.Value = 0;

                GlobalValeurCalculMomentFlechissantMin.Value = 0;
                GlobalValeurCalculMomentFlechissantMax.Value = 0;

                GlobalValeurCalculEffortTranchantMin.Value = 0;
                GlobalValeurCalculEffortTranchantMax.Value = 0;

                foreach (var niveau in lstNiveau)
                {
                    valueActuelle = niveau.Value;
                    // Consecutive lines at the same level are enveloped once. A level that comes
                    // back later after a different one is enveloped again and produces another
                    // envelope line.
                    if (valueEnvolpe != valueActuelle)
                    {
                        // Copying the Global Data carries its label and type into the per-level
                        // accumulators. Their values are then forced to 0, so each level's range
                        // also includes 0.
                        var minDep = new Data(GlobalValeurCaracteristiqueDeplacementMin);
                        var maxDep = new Data(GlobalValeurCaracteristiqueDeplacementMax);

                        var minMomentFlechissant = new Data(GlobalValeurCaracteristiqueMomentFlechissantMin);
                        var maxMomentFlechissant = new Data(GlobalValeurCaracteristiqueMomentFlechissantMax);

                        var minEffortTranchant = new Data(GlobalValeurCaracteristiqueEffortTranchantMin);
                        var maxEffortTranchant = new Data(GlobalValeurCaracteristiqueEffortTranchantMax);

                        var minValeurCalculMomentFlechissant = new Data(GlobalValeurCalculMomentFlechissantMin);
                        var maxValeurCalculMomentFlechissant = new Data(GlobalValeurCalculMomentFlechissantMax);

                        var minValeurCalculEffortTranchant = new Data(GlobalValeurCalculEffortTranchantMin);
                        var maxValeurCalculEffortTranchant = new Data(GlobalValeurCalculEffortTranchantMax);

                        minDep.Value = 0;
                        maxDep.Value = 0;
                        minMomentFlechissant.Value = 0;
                        maxMomentFlechissant.Value = 0;
                        minEffortTranchant.Value = 0;
                        maxEffortTranchant.Value = 0;
                        minValeurCalculMomentFlechissant.Value = 0;
                        maxValeurCalculMomentFlechissant.Value = 0;
                        minValeurCalculEffortTranchant.Value = 0;
                        maxValeurCalculEffortTranchant.Value = 0;

                        // This list is typed on ELS lines but also receives ELU lines in the ELU
                        // branch. The is-check further down is what tells the two kinds apart.
                        var lignesResultats = new List<LigneResultatsELS>();

                        var bonnesDonnes = true;

                        // Result lines are gathered at this level from each phase in the span, in
                        // phase order.
                        for (var i = PhaseDebut.NumeroPhase; i <= PhaseFin.NumeroPhase; i++)
                        {
                            var avant = lignesResultats.Count;
                            if (typeResultat == EnumTypeVerification.ELS)
                            {
                                lignesResultats.AddRange(phasage.Phases[i].ResultatsELS.GetAllLigneResultatAtZ(niveau));
                            }
                            else
                            {
                                lignesResultats.AddRange(phasage.Phases[i].ResultatsELU.GetAllLigneResultatAtZ(niveau));
                            }

                            // A phase that adds no line at this level marks the whole level as
                            // unusable, so no envelope line is written for it. The loop still
                            // visits the remaining phases.
                            if (lignesResultats.Count == avant)
                            {
                                bonnesDonnes = false;
                            }
                        }

                        if (bonnesDonnes)
                        {
                            // A null entry returned for any phase also rules the level out.
                            foreach (var ligneResultat in lignesResultats)
                            {
                                if (ligneResultat == null)
                                {
                                    bonnesDonnes = false;
                                    break;
                                }
                            }
                        }

                        if (bonnesDonnes)
                        {
                            foreach (var ligneResultat in lignesResultats)
                            {
                                // GetDataMinOrMax returns one of its two arguments rather than a
                                // new object. An accumulator can therefore end up as the very Data
                                // object of a result line.
                                minDep = GetDataMinOrMax(minDep, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.Deplacement), true);
                                maxDep = GetDataMinOrMax(maxDep, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.Deplacement));

                                minMomentFlechissant = GetDataMinOrMax(minMomentFlechissant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissant), true);
                                maxMomentFlechissant = GetDataMinOrMax(maxMomentFlechissant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissant));

                                minEffortTranchant = GetDataMinOrMax(minEffortTranchant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueEffortTranchant), true);
                                maxEffortTranchant = GetDataMinOrMax(maxEffortTranchant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueEffortTranchant));

                                if (ligneResultat is LigneResultatsELU)
                                {
                                    // If a previous line brought in a NaN design value,
                                    // GetDataMinOrMax picks that NaN Data. These checks set the
                                    // accumulator's value back to 0 before comparing with the next
                                    // line.
                                    if (double.IsNaN(minValeurCalculMomentFlechissant.Value))
                                    {
                                        minValeurCalculMomentFlechissant.Value = 0;
                                    }

                                    if (double.IsNaN(maxValeurCalculMomentFlechissant.Value))
                                    {
                                        maxValeurCalculMomentFlechissant.Value = 0;
                                    }

                                    if (double.IsNaN(minValeurCalculEffortTranchant.Value))
                                    {
                                        minValeurCalculEffortTranchant.Value = 0;
                                    }

                                    if (double.IsNaN(maxValeurCalculEffortTranchant.Value))
                                    {
                                        maxValeurCalculEffortTranchant.Value = 0;
                                    }

                                    minValeurCalculMomentFlechissant = GetDataMinOrMax(minValeurCalculMomentFlechissant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCalculMomentFlechissant), true);
                                    maxValeurCalculMomentFlechissant = GetDataMinOrMax(maxValeurCalculMomentFlechissant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCalculMomentFlechissant));

                                    minValeurCalculEffortTranchant = GetDataMinOrMax(minValeurCalculEffortTranchant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCalculEffortTranchant), true);
                                    maxValeurCalculEffortTranchant = GetDataMinOrMax(maxValeurCalculEffortTranchant, ligneResultat.GetDataColonne(LigneResultatsELS.EnumColonnesResultats.ValeurCalculEffortTranchant));
                                }
                            }

                            // The envelope line takes its values through CopyFrom instead of
                            // holding the accumulator objects.
                            var ligneResultatsEnveloppe = new LigneResultatsEnveloppe();
                            ligneResultatsEnveloppe.Niveau.Value = niveau.Value;

                            ligneResultatsEnveloppe.ValeurCaracteristiqueDeplacementMin.CopyFrom(minDep);
                            ligneResultatsEnveloppe.ValeurCaracteristiqueDeplacementMax.CopyFrom(maxDep);

                            ligneResultatsEnveloppe.ValeurCaracteristiqueMomentFlechissantMin.CopyFrom(minMomentFlechissant);
                            ligneResultatsEnveloppe.ValeurCaracteristiqueMomentFlechissantMax.CopyFrom(maxMomentFlechissant);

                            ligneResultatsEnveloppe.ValeurCaracteristiqueEffortTranchantMin.CopyFrom(minEffortTranchant);
                            ligneResultatsEnveloppe.ValeurCaracteristiqueEffortTranchantMax.CopyFrom(maxEffortTranchant);

                            ligneResultatsEnveloppe.ValeurCalculMomentFlechissantMin.CopyFrom(minValeurCalculMomentFlechissant);
                            ligneResultatsEnveloppe.ValeurCalculMomentFlechissantMax.CopyFrom(maxValeurCalculMomentFlechissant);

                            ligneResultatsEnveloppe.ValeurCalculEffortTranchantMin.CopyFrom(minValeurCalculEffortTranchant);
                            ligneResultatsEnveloppe.ValeurCalculEffortTranchantMax.CopyFrom(maxValeurCalculEffortTranchant);

                            LignesResultatsEnveloppe.Add(ligneResultatsEnveloppe);

                            // Each level's extremes widen the global ranges, and the globals may
                            // take over a per-level accumulator object by reference.
                            GlobalValeurCaracteristiqueDeplacementMin = GetDataMinOrMax(GlobalValeurCaracteristiqueDeplacementMin, minDep, true);
                            GlobalValeurCaracteristiqueDeplacementMax = GetDataMinOrMax(GlobalValeurCaracteristiqueDeplacementMax, maxDep);

                            GlobalValeurCaracteristiqueMomentFlechissantMin = GetDataMinOrMax(GlobalValeurCaracteristiqueMomentFlechissantMin, minMomentFlechissant, true);
                            GlobalValeurCaracteristiqueMomentFlechissantMax = GetDataMinOrMax(GlobalValeurCaracteristiqueMomentFlechissantMax, maxMomentFlechissant);

                            GlobalValeurCaracteristiqueEffortTranchantMin = GetDataMinOrMax(GlobalValeurCaracteristiqueEffortTranchantMin, minEffortTranchant, true);
                            GlobalValeurCaracteristiqueEffortTranchantMax = GetDataMinOrMax(GlobalValeurCaracteristiqueEffortTranchantMax, maxEffortTranchant);

                            GlobalValeurCalculMomentFlechissantMin = GetDataMinOrMax(GlobalValeurCalculMomentFlechissantMin, minValeurCalculMomentFlechissant, true);
                            GlobalValeurCalculMomentFlechissantMax = GetDataMinOrMax(GlobalValeurCalculMomentFlechissantMax, maxValeurCalculMomentFlechissant);

                            GlobalValeurCalculEffortTranchantMin = GetDataMinOrMax(GlobalValeurCalculEffortTranchantMin, minValeurCalculEffortTranchant, true);
                            GlobalValeurCalculEffortTranchantMax = GetDataMinOrMax(GlobalValeurCalculEffortTranchantMax, maxValeurCalculEffortTranchant);
                        }
                    }

                    // Remembers this level so the next iteration can skip an identical consecutive
                    // level.
                    valueEnvolpe = valueActuelle;
                }
            }

            // Nettoyage des résultstas à 0
            LignesResultatsEnveloppe.RemoveAll(n => n.ValeurCaracteristiqueEffortTranchantMax.Value == 0 &&
                                                    n.ValeurCaracteristiqueEffortTranchantMin.Value == 0 &&
                                                    n.ValeurCaracteristiqueMomentFlechissantMax.Value == 0 &&
                                                    n.ValeurCaracteristiqueMomentFlechissantMin.Value == 0 &&
                                                    n.ValeurCaracteristiqueDeplacementMax.Value == 0 &&
                                                    n.ValeurCaracteristiqueDeplacementMin.Value == 0 &&
                                                    n.ValeurCalculEffortTranchantMax.Value == 0 &&
                                                    n.ValeurCalculEffortTranchantMin.Value == 0 &&
                                                    n.ValeurCalculMomentFlechissantMax.Value == 0 &&
                                                    n.ValeurCalculMomentFlechissantMin.Value == 0);
        }

        /// <summary>
        /// Returns one pair per envelope line: index 0 holds the level and index 1 holds the chosen
        /// column, both as ValueForChartControl. The pairs follow the list order, and the array is
        /// empty when there are no lines.
        /// </summary>
        public double[][] GetDataDictionaryForchart(LigneResultatsEnveloppe.EnumColonnesResultats dataToReturn)
        {
            var toReturn = new double[LignesResultatsEnveloppe.Count][];

            var i = 0;
            foreach (var ligne in LignesResultatsEnveloppe)
            {
                toReturn[i] = new double[2];
                toReturn[i][0] = ligne.Niveau.ValueForChartControl;
                toReturn[i][1] = ligne.GetDataColonne(dataToReturn).ValueForChartControl;
                i++;
            }

            return toReturn;
        }

        /// <summary>
        /// Returns value1 on a tie. If either value is NaN, Math.Min and Math.Max return NaN, which
        /// equals nothing, so value2 is returned. For example, min of 0 and −4 gives −4 (value2),
        /// min of 3 and 3 gives value1, and max of 0 and NaN gives the NaN Data.
        /// </summary>
        private Data GetDataMinOrMax(Data value1, Data value2, bool isMinValue = false)
        {
            if (isMinValue)
            {
                if (Math.Min(value1.Value, value2.Value) == value1.Value)
                {
                    return value1;
                }

                return value2;
            }

            if (Math.Max(value1.Value, value2.Value) == value1.Value)
            {
                return value1;
            }

            return value2;
        }

        /// <summary>
        /// Reads the type from the first envelope line, on the assumption that every line shares
        /// its column types. A null or empty list gives SansUnite, because the null-conditional
        /// comparison is false.
        /// </summary>
        public EnumDataType GetColumnDataType(LigneResultatsEnveloppe.EnumColonnesResultats dataToReturn)
        {
            if (LignesResultatsEnveloppe?.Count > 0)
            {
                return LignesResultatsEnveloppe[0].GetDataColonne(dataToReturn).DataTypeName;
            }

            return EnumDataType.SansUnite;
        }
    }
}
