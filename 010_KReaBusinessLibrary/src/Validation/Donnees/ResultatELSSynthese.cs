/*
 * Holds the ELS result rows of one synthesis and compares, maximises and exports them row by row
 * through LigneResultatELSSynthese. The constructor leaves the list null, so it must be assigned
 * before GetComparaisonResult runs, while GetMaxValue and SaveToCSV accept a null list.
 */
using System.Collections.Generic;
using System.IO;

namespace KReaBusinessLibrary.Validation.Donnees
{
    public class ResultatELSSynthese
    {
        public List<LigneResultatELSSynthese> lignesSyntheseELS;

        // Constructeur
        public ResultatELSSynthese()
        { 
        }

        /// <summary>
        /// Pairs rows by position. With 3 rows here and 2 in resultToCompare, rows 0 and 1 are
        /// compared and row 2 gets a filler.
        /// </summary>
        public ResultatELSSynthese GetComparaisonResult(SyntheseContext contextSynth, ResultatELSSynthese resultToCompare)
        {
            ResultatELSSynthese result = new ResultatELSSynthese();
            result.lignesSyntheseELS = new List<LigneResultatELSSynthese>();

            for (int i = 0; i < this.lignesSyntheseELS.Count; ++i)
            {
                // A null list in resultToCompare counts as empty, so every row becomes a filler.
                if (resultToCompare.lignesSyntheseELS != null && i < resultToCompare.lignesSyntheseELS.Count)
                {
                    result.lignesSyntheseELS.Add(this.lignesSyntheseELS[i].GetComparaisonResult(contextSynth, resultToCompare.lignesSyntheseELS[i]));
                }
                else
                {
                    // The filler keeps this row's phase and combination and passes 1.0 to the
                    // LigneResultatELSSynthese constructor.
                    result.lignesSyntheseELS.Add(new LigneResultatELSSynthese(this.lignesSyntheseELS[i].NumeroPhase, this.lignesSyntheseELS[i].NumeroCombinaison, 1.0));
                }
            }

            return result;
        }

        // récupère la valeur maximale sur l'ensemble des valeurs du résultat
        internal double GetMaxValue()
        {   
            // An empty or never filled line list gives 0.0.
            double max = 0.0;
                    
            for (int i = 0; lignesSyntheseELS != null && i < lignesSyntheseELS.Count; i++)
            {
                double value = lignesSyntheseELS[i].GetMaxValue();
                if (max < value)
                {
                    max = value;
                }
            }    

            return max;
        }

        /// <summary>
        /// Writes an eight-column header, then one line per row through
        /// LigneResultatELSSynthese.SaveToCSV.
        /// </summary>
        internal void SaveToCSV(StreamWriter file)
        {
            // entête du fichier CSV
            file.WriteLine("Numero de phase; Numero de combinaison; Deplacement en tete; Deplacement max; Moment max; Effort tranchant max; Rapport des buteees; Ancrages;");

            // sauvegarde des résultats ; une liste jamais remplie ne donne que l'entête
            if (lignesSyntheseELS == null)
                return;
            foreach(LigneResultatELSSynthese line in lignesSyntheseELS)
            {
                line.SaveToCSV(file);               
            }           
        }
    }
}
