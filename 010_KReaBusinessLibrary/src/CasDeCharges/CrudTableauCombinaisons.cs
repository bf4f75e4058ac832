/*
 * Keeps a TableauCombinaisons in step with a Phasage, with one row for each phase numbered above
 * zero; the initial setup also creates default families and combinations.
 */
using System;

namespace KReaBusinessLibrary.CasDeCharges
{
    public static class CrudTableauCombinaisons
    {
        public static void UpdateTableauCombinaisonFromPhasage(TableauCombinaisons source, Phasage phasage)
        {
            if (source.IsEnabled)
            {
                // The target row count is Phases.Count - 1, which equals the count built by the
                // Init method when exactly one phase is numbered 0 or less; e.g. 4 phases and 2
                // rows adds one row, 4 phases and 5 rows removes the last two.
                if (source.PhasageCombinaisons.Count < phasage.Phases.Count - 1)
                {
                    while (source.PhasageCombinaisons.Count < phasage.Phases.Count - 1)
                    {
                        source.AddPhase();
                    }
                }
                else if (source.PhasageCombinaisons.Count > phasage.Phases.Count - 1)
                {
                    while (source.PhasageCombinaisons.Count > phasage.Phases.Count - 1)
                    {
                        // Rows are removed from the end, so the rows that remain keep their
                        // positions.
                        source.RemovePhaseAt(source.PhasageCombinaisons.Count - 1);
                    }
                }
            }
        }

        public static void InitTableauCombinaisonsFromPhasage(TableauCombinaisons source, Phasage phasage, String famillyPrefix, String combinaisonPrefix)
        {
            // Starts from an emptied table, and the rows added below follow the order of
            // phasage.Phases.
            source.Clear();
            foreach (Phase p in phasage.Phases)
            {
                if (p.NumeroPhase > 0)
                {
                    var unePhase = new TableauPhasageRow(p.NumeroPhase);
                    source.PhasageCombinaisons.Add(unePhase);
                }
            }
            // Five families and then two combinations are created, each from the given prefix.
            source.CreateNewFamilly(famillyPrefix);
            source.CreateNewFamilly(famillyPrefix);
            source.CreateNewFamilly(famillyPrefix);
            source.CreateNewFamilly(famillyPrefix);
            source.CreateNewFamilly(famillyPrefix);
            source.CreateNewCombinaison(combinaisonPrefix);
            source.CreateNewCombinaison(combinaisonPrefix);            
        }
    }
}
