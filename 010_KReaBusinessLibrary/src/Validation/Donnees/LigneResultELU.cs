/*
 * Holds one ELU result row per phase and combination, with nested Kranz rows, and derives a
 * comparison row, a maximum and CSV lines from it. GetComparaisonResult pairs each value with the
 * matching value of another row and passes both to MathTools.CalcRatio, handing the nested rows to
 * LigneResultKranz in the same way. ResultatELUSynthese calls GetMaxValue and SaveToCSV for each
 * of its rows, and the CSV lines follow the header it writes.
 */
using System.Collections.Generic;
using System.IO;

namespace KReaBusinessLibrary.Validation.Donnees
{
    public class LigneResultELU
    {
        /// <summary>
        /// Numéro de phase, celui ci est toujours > 0
        /// </summary>
        public int NumeroPhase;
        /// <summary>
        /// Numéro de la combinaison.
        /// Une combinaison est un groupe de phase
        /// </summary>
        public int NumeroCombinaison;
        public double PointMomentNulZc;
        public double PointPressionNulleZ0;
        public double PointTransitionZn;
        public double ContreButeeNecessaireCtd;
        public double ContreButeeDisponibleCmd;
        public double MISSButeeMobiliseeBtd;
        public double MISSButeeMobilisableBmd;
        public double ResultanteVerticaleTerresPvd;
        public double ResultanteVerticaleTirantsTvd;
        public double ResultanteVerticaleForcesFvd;
        public double ResultanteVerticalePoidsEcranPd;
        public List<LigneResultKranz> lignesResultatsKranz;

        /// <summary>
        /// The parameterless constructor leaves lignesResultatsKranz null; GetComparaisonResult
        /// assigns a new list on the rows it creates.
        /// </summary>
        public LigneResultELU()
        { 
        }

        /// <summary>
        /// Fills every measure with the same initValue, with combination 0 and an empty Kranz list;
        /// ResultatELUSynthese passes 1.0 here to pad rows the compared result lacks.
        /// </summary>
        public LigneResultELU(int numeroPhase, double initValue)
        {
            NumeroPhase = numeroPhase;
            NumeroCombinaison = 0;
            PointMomentNulZc = initValue;
            PointPressionNulleZ0 = initValue;
            PointTransitionZn = initValue;
            ContreButeeNecessaireCtd = initValue;
            ContreButeeDisponibleCmd = initValue;
            MISSButeeMobiliseeBtd = initValue;
            MISSButeeMobilisableBmd = initValue;
            ResultanteVerticaleTerresPvd = initValue;
            ResultanteVerticaleTirantsTvd = initValue;
            ResultanteVerticaleForcesFvd = initValue;
            ResultanteVerticalePoidsEcranPd = initValue;
            lignesResultatsKranz = new List<LigneResultKranz>();
        }

        /// <summary>
        /// Builds a new row that keeps this row's phase and combination; neither input is changed.
        /// </summary>
        public LigneResultELU GetComparaisonResult(SyntheseContext contextSynth, LigneResultELU lineToCompare)
        {
            // The three depth values zc, z0 and zn get an offset before the ratio. When Transpose
            // is 0, the reference factor is -1, so the second argument is 0 - (-1) * value, which
            // is the value itself. When Transpose is 5, the factor is 1 and the argument becomes 5
            // - value.
            double factorRefTransposition = contextSynth.Transpose == 0.0 ? -1.0 : 1.0;
            double factorNewCalcTransposition = contextSynth.Transpose;

            LigneResultELU result = new LigneResultELU();
            result.NumeroPhase = NumeroPhase;
            result.NumeroCombinaison = NumeroCombinaison;
            result.PointMomentNulZc = MathTools.CalcRatio(lineToCompare.PointMomentNulZc, factorNewCalcTransposition - factorRefTransposition * PointMomentNulZc);
            result.PointPressionNulleZ0 = MathTools.CalcRatio(lineToCompare.PointPressionNulleZ0, factorNewCalcTransposition - factorRefTransposition * PointPressionNulleZ0);
            result.PointTransitionZn = MathTools.CalcRatio(lineToCompare.PointTransitionZn, factorNewCalcTransposition - factorRefTransposition * PointTransitionZn);
            // From Ctd on, values are passed unchanged, with lineToCompare's value first and this
            // row's value second.
            result.ContreButeeNecessaireCtd = MathTools.CalcRatio(lineToCompare.ContreButeeNecessaireCtd, ContreButeeNecessaireCtd);
            result.ContreButeeDisponibleCmd = MathTools.CalcRatio(lineToCompare.ContreButeeDisponibleCmd, ContreButeeDisponibleCmd);
            result.MISSButeeMobiliseeBtd = MathTools.CalcRatio(lineToCompare.MISSButeeMobiliseeBtd, MISSButeeMobiliseeBtd);
            result.MISSButeeMobilisableBmd = MathTools.CalcRatio(lineToCompare.MISSButeeMobilisableBmd, MISSButeeMobilisableBmd);
            result.ResultanteVerticaleTerresPvd = MathTools.CalcRatio(lineToCompare.ResultanteVerticaleTerresPvd, ResultanteVerticaleTerresPvd);
            result.ResultanteVerticaleTirantsTvd = MathTools.CalcRatio(lineToCompare.ResultanteVerticaleTirantsTvd, ResultanteVerticaleTirantsTvd);
            result.ResultanteVerticaleForcesFvd = MathTools.CalcRatio(lineToCompare.ResultanteVerticaleForcesFvd, ResultanteVerticaleForcesFvd);
            result.ResultanteVerticalePoidsEcranPd = MathTools.CalcRatio(lineToCompare.ResultanteVerticalePoidsEcranPd, ResultanteVerticalePoidsEcranPd);

            // création des résultats de Kranz
            result.lignesResultatsKranz = new List<LigneResultKranz>();

            // Walks only this row's Kranz list, so extra Kranz rows in lineToCompare are ignored.
            // Missing ones are replaced by a new LigneResultKranz whose fields keep their default
            // of 0.
            for (int i = 0; i < lignesResultatsKranz.Count; i++)
            {
                LigneResultKranz ligneResultKranz = (i < lineToCompare.lignesResultatsKranz.Count) ? lineToCompare.lignesResultatsKranz[i] : new LigneResultKranz();
                result.lignesResultatsKranz.Add(lignesResultatsKranz[i].GetComparaisonResult(ligneResultKranz));
            }

            return result;
        }

        // récupère la valeur maximale sur l'ensemble des valeurs du résultat
        internal double GetMaxValue()
        {
            // Starting at 0.0 means a row whose values are all negative or zero returns 0.0.
            double max = 0.0;

            if (PointMomentNulZc > max)
            {
                max = PointMomentNulZc;
            }
            
            if (PointPressionNulleZ0 > max)
            {
                max = PointPressionNulleZ0;
            }
            
            if (PointTransitionZn > max)
            {
                max = PointTransitionZn;
            }
            
            if (ContreButeeNecessaireCtd > max)
            {
                max = ContreButeeNecessaireCtd;
            }
            
            if (ContreButeeDisponibleCmd > max)
            {
                max = ContreButeeDisponibleCmd;
            }
            
            if (MISSButeeMobiliseeBtd > max)
            {
                max = MISSButeeMobiliseeBtd;
            }
            
            if (MISSButeeMobilisableBmd > max)
            {
                max = MISSButeeMobilisableBmd;
            }
            
            if (ResultanteVerticaleTerresPvd > max)
            {
                max = ResultanteVerticaleTerresPvd;
            }
            
            if (ResultanteVerticaleTirantsTvd > max)
            {
                max = ResultanteVerticaleTirantsTvd;
            }
            
            if (ResultanteVerticaleForcesFvd > max)
            {
                max = ResultanteVerticaleForcesFvd;
            }
            
            if (ResultanteVerticalePoidsEcranPd > max)
            {
                max = ResultanteVerticalePoidsEcranPd;
            }
            
            // Kranz Synthese
            for (int i = 0; i < lignesResultatsKranz.Count; i++)
            {
                // Each nested Kranz row contributes its own maximum, so the result covers the
                // whole row.
                double value = lignesResultatsKranz[i].GetMaxValue();
                if (value > max)
                {
                    max = value;
                }
            }
            // fin de boucle sur kranz synthese

            return max;
        }

        /// <summary>
        /// Writes the main line, then one line per Kranz entry. Numbers are turned into text by
        /// string concatenation, so they follow the current culture's format.
        /// </summary>
        internal void SaveToCSV(StreamWriter file)
        {
            // Thirteen fields, phase through Pd, each followed by a semicolon.
            file.WriteLine(NumeroPhase + ";" + NumeroCombinaison + ";" + PointMomentNulZc + ";"
                + PointPressionNulleZ0 + ";" + PointTransitionZn + ";" + ContreButeeNecessaireCtd + ";"
                + ContreButeeDisponibleCmd + ";" + MISSButeeMobiliseeBtd + ";" + MISSButeeMobilisableBmd + ";"
                + ResultanteVerticaleTerresPvd + ";" + ResultanteVerticaleTirantsTvd + ";" + ResultanteVerticaleForcesFvd + ";"
                + ResultanteVerticalePoidsEcranPd + ";");

            // Kranz Synthese
            if (lignesResultatsKranz != null)
            {
                for (int i = 0; i < lignesResultatsKranz.Count; i++)
                {
                    // Twelve blank fields precede the situation number, the reference effort and
                    // the destabilising effort, in that order.
                    file.WriteLine(" ; ; ; ; ; ; ; ; ; ; ; ; " + lignesResultatsKranz[i].NumeroSituation + ";" + lignesResultatsKranz[i].EffortDeReference + ";" + lignesResultatsKranz[i].EffortDestabilisant + ";");
                }
            }
            // fin de boucle sur kranz synthese
        }
    }
}
