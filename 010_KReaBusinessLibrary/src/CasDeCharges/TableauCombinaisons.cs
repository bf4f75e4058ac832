/*
 * Holds a load-combination table and a phasing table. The combination table has one row per family
 * with one coefficient cell per combination. The phasing table has one row per phase with one
 * on/off cell per combination. Families, combinations and phases are numbered from 1, and these
 * numbers are used directly as list positions (number − 1). Rows, cell columns and the private
 * Familles and Combinaisons lists must therefore stay aligned. The create and add methods extend
 * every affected row to keep that shape. CheckAndRestoreReferences rebuilds the private lists from
 * the rows and relinks cells to them. The calculation helpers then read coefficients, the
 * combinations requested per phase, and a running phase-combination number.
 */
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System;

namespace KReaBusinessLibrary.CasDeCharges
{
    public class Famille
    {
        public int    Numero { get; set; }
        public string Nom { get; set; }

        public Famille() { }
        public Famille(int numero, string nom)
        {
            Numero = numero;
            Nom    = nom;
        }
        public Famille(Famille famille)
        {
            Numero = famille.Numero;
            Nom    = famille.Nom;
        }

        /// <summary>
        /// Equals compares only Numero, so two families with the same number and different names
        /// are equal. RemoveFamily relies on this when BindingList.Remove searches Familles.
        /// </summary>
        public override int GetHashCode()
        {
            // on suppose que l'on n'a pas 2 familles de meme numero...
            return Numero;
        }
        public override bool Equals(object obj)
        {
            Famille objAsFamille = obj as Famille;
            if (objAsFamille == null)
                return false;
            else
                return GetHashCode() == objAsFamille.GetHashCode();
        }
    }

    /// <summary>
    /// TableauCombinaisonCell in column Combinaison
    /// </summary>
    public class TableauCombinaisonCell
    {
        public Combinaison Combinaison { get; set; }
        public double Coefficient { get; set; }

        public TableauCombinaisonCell() { }
        public TableauCombinaisonCell(Combinaison combinaison, double coefficient)
        {
            this.Combinaison = combinaison;
            Coefficient = coefficient;
        }
        /// <summary>
        /// The copy keeps a reference to the same Combinaison object rather than copying it.
        /// </summary>
        public TableauCombinaisonCell(TableauCombinaisonCell cell)
        {
            this.Combinaison = cell.Combinaison;
            Coefficient = cell.Coefficient;
        }
    }

    public class TableauCombinaisons
    {
        #region Private Members

        /// <summary>
        /// These private lists mirror the public rows: the family column and the combination
        /// columns. CheckAndRestoreReferences rebuilds them from those rows.
        /// </summary>
        private System.ComponentModel.BindingList<Famille> Familles { get; set; }
        private System.ComponentModel.BindingList<Combinaison> Combinaisons { get; set; }

        #endregion

        #region Public Members

        public System.ComponentModel.BindingList<TableauCombinaisonsRow> CoefficientsCombinaisons { get; set; }
        public System.ComponentModel.BindingList<TableauPhasageRow> PhasageCombinaisons { get; set; }

        #endregion

        #region Construction\destruction

        public List<Famille> GetListeFamilles()
        {
            // conversion car pas possible de passer une liste générique en type métier depuis excel
            return Familles.ToList<Famille>();

        }

        /// <summary>
        /// Assigns four new empty lists instead of clearing the old ones, so lists handed out
        /// earlier keep their contents.
        /// </summary>
        public void Clear()
        {
            Familles = new BindingList<Famille>();
            Combinaisons = new BindingList<Combinaison>();
            CoefficientsCombinaisons = new BindingList<TableauCombinaisonsRow>();
            PhasageCombinaisons = new BindingList<TableauPhasageRow>();
        }

        public bool IsEnabled { get; set; }

        public TableauCombinaisons()
        {
            Clear();
            IsEnabled = false;
        }

        /// <summary>
        /// Copies families, combinations and rows into new objects. The copied cells still point at
        /// the source's Combinaison objects rather than at the new ones in Combinaisons, until
        /// CheckAndRestoreReferences relinks them.
        /// </summary>
        public void CopyFrom(TableauCombinaisons source)
        {
            IsEnabled = source.IsEnabled;

            Familles.Clear();
            foreach (Famille family in source.Familles)
                Familles.Add(new Famille(family));

            Combinaisons.Clear();
            foreach (Combinaison comb in source.Combinaisons)
                Combinaisons.Add(new Combinaison(comb));

            CoefficientsCombinaisons.Clear();
            foreach (TableauCombinaisonsRow row in source.CoefficientsCombinaisons)
                CoefficientsCombinaisons.Add(new TableauCombinaisonsRow(row));

            PhasageCombinaisons.Clear();
            foreach (TableauPhasageRow row in source.PhasageCombinaisons)
                PhasageCombinaisons.Add(new TableauPhasageRow(row));
        }

        /// <summary>
        /// Numbers a (combination, phase) pair across all combinations. It adds up the last
        /// requested phase of every earlier combination, adds the phase if this combination is
        /// enabled in it, and shifts a non-zero total by the phase count. Example: 3 phases,
        /// combination 1 last requested in phase 2, combination 2 in phase 3, and combination 3
        /// enabled in phase 2: 2 + 3 + 2 + 3 = 10.
        /// </summary>
        public int GetNumeroPhaseCombinaison(int numeroPhase, Combinaison iComb)
        {
            int numPhaseCombinaison = 0;
            // Combinaisons[i] is read by position, which assumes each combination's Numero equals
            // its position + 1.
            for (int i = 0; i < iComb.Numero - 1; i++)
                numPhaseCombinaison += GetLastPhaseDemandee(Combinaisons[i]);

            // If this combination is not enabled in the phase and no earlier combination requests
            // any phase, the total stays 0 and no shift is applied.
            if (IsEnableCombinaisonForPhase(iComb, numeroPhase))
                numPhaseCombinaison += numeroPhase;

            // on décale tous les résultats en fonction du nombre de phase du dossier
            if (numPhaseCombinaison > 0)
                numPhaseCombinaison += PhasageCombinaisons.Count();

            return numPhaseCombinaison;
        }

        /// <summary>
        /// Remet en cohérence les références entre les colonnes (combinaisons) et les lignes (coefficients)
        /// </summary>
        public bool CheckAndRestoreReferences()
        {
            try
            {
                // The two private lists are emptied and refilled: families from the row order, and
                // combinations from the cells of the first row. With no family rows, Combinaisons
                // stays empty and no cell is relinked.
                Familles.Clear();
                Combinaisons.Clear();

                foreach (TableauCombinaisonsRow itRow in CoefficientsCombinaisons)
                    Familles.Add(itRow.Famille);

                if (Familles.Count > 0)
                {
                    foreach (TableauCombinaisonCell cell in CoefficientsCombinaisons[0].Coefficients)
                        Combinaisons.Add(cell.Combinaison);

                    foreach (TableauCombinaisonsRow itRow in CoefficientsCombinaisons)
                    {
                        foreach (TableauCombinaisonCell cell in itRow.Coefficients)
                        {
                            // Relinks by number. A cell whose Combinaison.Numero is 3 gets
                            // Combinaisons[2], so every cell of a column shares the instance held
                            // in Combinaisons. A number beyond the column count throws and ends in
                            // the catch.
                            int indexCombinaison = cell.Combinaison.Numero;
                            cell.Combinaison = Combinaisons[indexCombinaison-1];

                        }
                    }
                    foreach (TableauPhasageRow itRow in PhasageCombinaisons)
                    {
                        foreach (TableauPhasageCell cell in itRow.Cellules)
                        {
                            int indexCombinaison = cell.Combinaison.Numero;
                            cell.Combinaison = Combinaisons[indexCombinaison - 1];
                        }
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                // Any exception is logged at Error level and reported as false. The lists may be
                // only partly rebuilt at that point.
                ExceptionManager.ManageException(exception, LogLevel.Error);
                return false;
            }
        }

        #endregion

        #region Methods

        public void CreateNewFamilly(string name)
        {
            // Example: with two existing families and name "Famille", the new family gets Numero 3
            // and the name "Famille 3".
            int nbRows = Familles.Count + 1;
            var familActual = new Famille(nbRows, string.Format("{0} {1}", name, nbRows));
            Familles.Add(familActual);

            // new row
            TableauCombinaisonsRow iRow = new TableauCombinaisonsRow(familActual);

            // new cell by combinaisons for row, initialiser en 1 en mode coefts pré-mult
            foreach (Combinaison itComb in Combinaisons)
                iRow.Coefficients.Add(new TableauCombinaisonCell(itComb, 1));

            CoefficientsCombinaisons.Add(iRow);
        }

        public void CreateNewCombinaison(string name)
        {
            // The new combination takes the next number, a coefficient of 1 in every family row,
            // and a disabled cell in every phase row, so no phase requests it yet.
            int nbColumns = Combinaisons.Count + 1;
            var combinaisonActuel = new Combinaison(nbColumns, string.Format("{0} {1}", name, nbColumns));

            Combinaisons.Add(combinaisonActuel);
            
            // column to each row for new combinaison, initialiser en 1 en mode coefts pré-mult
            foreach (TableauCombinaisonsRow itRow in CoefficientsCombinaisons)
                itRow.Coefficients.Add(new TableauCombinaisonCell(combinaisonActuel, 1));

            // column to each row for new combinaison
            foreach (TableauPhasageRow itRow in PhasageCombinaisons)
                itRow.Cellules.Add(new TableauPhasageCell(combinaisonActuel, false));
        }

        public void AddPhase()
        {
            // NumPhase is set to count + 1 so that it equals the row's 1-based position. Every
            // cell starts disabled.
            TableauPhasageRow iRow = new TableauPhasageRow(PhasageCombinaisons.Count + 1);
            PhasageCombinaisons.Add(iRow);

            foreach (Combinaison itComb in Combinaisons)
                iRow.Cellules.Add(new TableauPhasageCell(itComb, false));
        }
        /// <summary>
        /// numPhase is a 0-based index here. The following rows are renumbered so NumPhase stays
        /// their 1-based position, as IsEnableCombinaisonForPhase looks phases up by position.
        /// </summary>
        public void RemovePhaseAt(int numPhase)
        {
            PhasageCombinaisons.RemoveAt(numPhase);
            // on décale les numéros suivants, car le numéro de phase est positionnel
            for (int i = numPhase; i < PhasageCombinaisons.Count; i++)
                PhasageCombinaisons[i].NumPhase = i + 1;
        }
        /// <summary>
        /// Takes a 1-based number. Values outside 1..count are ignored silently before the private
        /// overload runs.
        /// </summary>
        public void RemoveFamily(int numeroFamille)
        {
            if (numeroFamille <= Familles.Count && numeroFamille > 0)
                RemoveFamily(Familles[numeroFamille-1]);
        }
        public void RemoveCombinaison(int numCombinaison)
        {
            if (numCombinaison <= Combinaisons.Count && numCombinaison > 0)
                RemoveCombinaison(Combinaisons[numCombinaison-1]);
        }

        /// <summary>
        /// A null combination gives the neutral factor 1. Example: family 2 with combination 3
        /// reads CoefficientsCombinaisons[1].Coefficients[2].
        /// </summary>
        public double GetCoeffCient(ICombinable combinableObject, Combinaison forCombinaison)
        {
            double coeff = 1;

            if (forCombinaison != null)
            {
                //Numero est incrémenté à partir de 1 0.. on décrémente pour obtenir un index de 0 à n
                coeff = CoefficientsCombinaisons[combinableObject.Familly.Numero - 1].Coefficients[forCombinaison.Numero - 1].Coefficient;
            }
            return coeff;
        }
        #endregion

        #region Private Member

        /// <summary>
        /// Removes the cell at position Numero − 1 in every phase row and coefficient row. This
        /// requires the combination's number to still match its column position.
        /// </summary>
        private void RemoveCombinaison(Combinaison combinaison)
        {
            // suppr colonnes dans les phases
            Combinaisons.Remove(combinaison);

            foreach (TableauPhasageRow row in PhasageCombinaisons)
                row.Cellules.RemoveAt(combinaison.Numero-1);

            foreach (TableauCombinaisonsRow row in CoefficientsCombinaisons)
                row.Coefficients.RemoveAt(combinaison.Numero - 1);

        }
        /// <summary>
        /// Familles.Remove finds the entry by Numero through Equals. The coefficient row is removed
        /// at position Numero − 1.
        /// </summary>
        private void RemoveFamily(Famille family)
        {
            Familles.Remove(family);

            CoefficientsCombinaisons.RemoveAt(family.Numero-1);
        }


        #endregion

        #region Public Member pour calcul

        /// <summary>
        /// Returns new copies of the combinations enabled in at least one phase, in column order.
        /// </summary>
        public List<Combinaison> GetCombinaisonsUtilisees()
        {
            List<Combinaison> listComb = new List<Combinaison>();

            foreach (Combinaison itComb in Combinaisons)
            {
                if(EstUtiliseeCombinaison(itComb))
                    listComb.Add(new Combinaison(itComb));
            }
            return listComb;
        }
        /// <summary>
        /// Finds the phase by its NumPhase value, not by position. An unknown phase gives an empty
        /// list. The combinations returned are the instances referenced by the cells.
        /// </summary>
        public List<Combinaison> GetCombinaisonsDemandeesForPhase(int numeroPhase)
        {
            List<Combinaison> listComb = new List<Combinaison>();

            TableauPhasageRow phaseActuelle = PhasageCombinaisons.FindFirst(n => n.NumPhase == numeroPhase);

            if (phaseActuelle != null)
            {
                foreach (TableauPhasageCell cell in phaseActuelle.Cellules)
                {
                    if (cell.IsEnabled)
                        listComb.Add(cell.Combinaison);
                }
            }

            return listComb;
        }
        /// <summary>
        /// Reads the cell at column Numero − 1 in each phase row and stops at the first enabled
        /// one. With no phases the result is false.
        /// </summary>
        private bool EstUtiliseeCombinaison(Combinaison comb)
        {
            bool res = false;
            foreach (TableauPhasageRow itRow in PhasageCombinaisons)
            {
                if (itRow.Cellules[comb.Numero - 1].IsEnabled)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the NumPhase of the last enabled row in list order, or 0 if none is enabled. For
        /// example, enabled in phases 1 and 3 gives 3.
        /// </summary>
        public int GetLastPhaseDemandee(Combinaison comb)
        {
            int lastPhase = 0;

            foreach (TableauPhasageRow itRow in PhasageCombinaisons)
            {
                if (itRow.Cellules[comb.Numero - 1].IsEnabled)
                    lastPhase = itRow.NumPhase;
            }
            return lastPhase;
        }

        /// <summary>
        /// Both indexes are positional, so numPhase must lie within 1..count. An out-of-range value
        /// makes the list indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public bool IsEnableCombinaisonForPhase(Combinaison comb, int numPhase)
        {
            return PhasageCombinaisons[numPhase - 1].Cellules[comb.Numero - 1].IsEnabled;
        }

        #endregion
    }

    #region Rows and Columns

    public class TableauCombinaisonsRow
    {
        // Column 0 
        public Famille Famille { get; set; }

        // Cells are the combinaisons
        public BindingList<TableauCombinaisonCell> Coefficients { get; set; }

        public TableauCombinaisonsRow() { }

        public TableauCombinaisonsRow(Famille famille)
        {
            this.Famille = famille;
            Coefficients = new BindingList<TableauCombinaisonCell>();
        }
        /// <summary>
        /// The copy gets a new Famille and new cells. Each cell still references the original row's
        /// Combinaison objects.
        /// </summary>
        public TableauCombinaisonsRow(TableauCombinaisonsRow row)
        {
            this.Famille = new Famille(row.Famille);
            Coefficients = new BindingList<TableauCombinaisonCell>();
            foreach (TableauCombinaisonCell cell in row.Coefficients)
                Coefficients.Add(new TableauCombinaisonCell(cell));
        }
    }

    public class TableauPhasageCell
    {
        public Combinaison Combinaison { get; set; }
        public bool IsEnabled { get; set; }

        public TableauPhasageCell() { }

        public TableauPhasageCell(Combinaison combinaison, bool isEnabled)
        {
            this.Combinaison = combinaison;
            IsEnabled = isEnabled;
        }

        public TableauPhasageCell(TableauPhasageCell cell)
        {
            this.Combinaison = cell.Combinaison;
            IsEnabled = cell.IsEnabled;
        }
    }

    public class TableauPhasageRow
    {
        // Col 0
        public int NumPhase { get; set; }
        // Cols
        public BindingList<TableauPhasageCell> Cellules { get; set; }

        public TableauPhasageRow() { }

        public TableauPhasageRow(int numPhase)
        {
            NumPhase = numPhase;
            Cellules = new BindingList<TableauPhasageCell>();
        }
        /// <summary>
        /// The copy gets new cells that keep the original row's Combinaison references and enabled
        /// flags.
        /// </summary>
        public TableauPhasageRow(TableauPhasageRow row)
        {
            NumPhase = row.NumPhase;
            Cellules = new BindingList<TableauPhasageCell>();
            foreach (TableauPhasageCell cell in row.Cellules)
                Cellules.Add(new TableauPhasageCell(cell));
        }
    }

    #endregion
}
