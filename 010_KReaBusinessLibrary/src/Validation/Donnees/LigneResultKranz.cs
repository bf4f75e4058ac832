/*
 * Holds one Kranz situation's reference and destabilising efforts, which are compared and
 * maximised on behalf of LigneResultELU.
 */
namespace KReaBusinessLibrary.Validation.Donnees
{
    public class LigneResultKranz
    {
        public int NumeroSituation;
        public double EffortDestabilisant;
        public double EffortDeReference;

        public LigneResultKranz()
        { 
        }

        /// <summary>
        /// Keeps this situation number and passes each effort to MathTools.CalcRatio with the other
        /// row's value first, the same order LigneResultELU uses.
        /// </summary>
        internal LigneResultKranz GetComparaisonResult(LigneResultKranz ligneResultKranz)
        {
            LigneResultKranz result = new LigneResultKranz();
            
            result.NumeroSituation = NumeroSituation;
            result.EffortDestabilisant = MathTools.CalcRatio(ligneResultKranz.EffortDestabilisant, EffortDestabilisant);
            result.EffortDeReference = MathTools.CalcRatio(ligneResultKranz.EffortDeReference, EffortDeReference);
            
            return result;
        }

        internal double GetMaxValue()
        {
            // Starting at 0.0 means two negative efforts give 0.0, not the larger of the two
            // negatives.
            double max = 0.0;

            if (EffortDestabilisant > max)
            {
                max = EffortDestabilisant;
            }
            
            if (EffortDeReference > max)
            {
                max = EffortDeReference;
            }

            return max;
        }
    }
}
