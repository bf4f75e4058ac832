/*
 * Holds the ELU result rows of one synthesis and compares, maximises and exports them by handing
 * each row to LigneResultELU. Rows are paired by position, the same way as in the ELS synthesis.
 */
using System.Collections.Generic;
using System.IO;

namespace KReaBusinessLibrary.Validation.Donnees
{
    public class ResultatELUSynthese
    {
        public List<LigneResultELU> lignesResultats;

        /// <summary>
        /// Unlike the ELS synthesis, the list starts empty rather than null, so a new instance can
        /// be maximised or saved at once.
        /// </summary>
        public ResultatELUSynthese()
        {
            lignesResultats = new List<LigneResultELU>();
        }

        public ResultatELUSynthese GetComparaisonResult(SyntheseContext contextSynth, ResultatELUSynthese resultToCompare)
        {
            ResultatELUSynthese result = new ResultatELUSynthese();
            result.lignesResultats = new List<LigneResultELU>();

            for (int i = 0; i < this.lignesResultats.Count; ++i)
            {
                if (i < resultToCompare.lignesResultats.Count)
                {
                    result.lignesResultats.Add(this.lignesResultats[i].GetComparaisonResult(contextSynth, resultToCompare.lignesResultats[i]));
                }
                else
                {
                    // Rows past the end of resultToCompare become fillers with this row's phase,
                    // combination 0, every measure set to 1.0 and an empty Kranz list.
                    result.lignesResultats.Add(new LigneResultELU(this.lignesResultats[i].NumeroPhase, 1.0));
                }
            }

            return result;
        }

        // récupère la valeur maximale sur l'ensemble des valeurs du résultat
        internal double GetMaxValue()
        {
            // An empty row list gives 0.0; otherwise the result is the largest row maximum, which
            // is itself never below 0.0.
            double max = 0.0;
                    
            for (int i = 0; i < lignesResultats.Count; i++)
            {
                double value = lignesResultats[i].GetMaxValue();

                if (max < value)
                {
                    max = value;
                }
            }
            
            return max;
        }

        internal void SaveToCSV(StreamWriter file)
        {
            // entête du fichier CSV
            file.WriteLine("Numero de phase; Numéro de combinaison; zc; z0; zn; Ctd (MEL); Cmd (MEL); Btd (MISS); Bmd (MISS); Pvd; Tvd; Fvd; Pd; Kranz nSit; T,ref; T,dst");

            // sauvegarde
            foreach(LigneResultELU line in lignesResultats)
            {
                line.SaveToCSV(file);
            }
        }
    }
}
