/*
 * Compares the synthesis file of a reference calculation with that of a new calculation for one
 * project. The constructor runs Compare at once, so every property is set by the time construction
 * returns. Compare loads both files through the context's paths and takes the screen and ELU flags
 * from the reference and the error flag from the new file. It builds Comparaison only when both
 * files exist, and SaveToCSV and ToCSV export that outcome.
 */
using System;
using KReaBusinessLibrary.Validation.Donnees;

namespace KReaBusinessLibrary.Validation
{
    public class SyntheseComparaison
    {
        /// <summary>
        /// The context supplies file existence checks and paths for both sides, and its Inverse
        /// flag is passed on to the comparison.
        /// </summary>
        SyntheseContext context;
        String reffileName;
        String newfileName;

        public Boolean ExistReferenceSyntheseFile {get; private set;}
        public Boolean ExistNewCalculSyntheseFile { get; private set; }
        public Boolean DoubleRideaux { get; private set; }
        public Boolean VerifELU { get; private set; }
        public Boolean ProjetEnErreur { get; private set; }

        public Boolean Identiques {get; private set; }
        public Double EcartsMax { get; private set; }

        private ProjectSyntheseResult reference;
        public ProjectSyntheseResult Comparaison { get; private set; }

        private ProjectSyntheseResult newCalc;

        public SyntheseComparaison(SyntheseContext contextSynth, String reffileNameWithoutExt, String newfileNameWithoutExt)
        {
            context = contextSynth;
            reffileName = reffileNameWithoutExt;
            newfileName = newfileNameWithoutExt;

            Compare();
        }

        private void Compare()
        {
            // With a missing reference, nothing is loaded, every flag stays false and EcartsMax
            // stays 0.
            ExistNewCalculSyntheseFile = context.ExistNewCalculSyntheseFile(newfileName);
            ExistReferenceSyntheseFile = context.ExistReferenceSyntheseFile(reffileName);

            if (ExistReferenceSyntheseFile)
            {
                //On charge la reference
                reference = ProjectSyntheseResult.LoadFromXML(context.GetReferenceSyntheseFilePath(reffileName));
                DoubleRideaux = reference.doublerideaux;
                VerifELU = reference.verificationsELU;
            
                if (ExistNewCalculSyntheseFile)
                {
                    newCalc = ProjectSyntheseResult.LoadFromXML(context.GetNewCalculSyntheseFilePath(newfileName));
                    ProjetEnErreur = newCalc.enErreur;

                    // The comparison is driven from the reference side, so its sections follow the
                    // reference's flags.
                    Comparaison = reference.GetComparaisonResult(context, newCalc);
                    EcartsMax = Comparaison.GetMaxValue();
                    // Identical only when no compared value differs, so the largest ratio is 0.
                    Identiques = EcartsMax == 0;
                }
            }
        }

        /// <summary>
        /// Writes the detailed per-section comparison report.
        /// </summary>
        public void SaveToCSV(String csvFile)
        {
            // Comparaison is only built when both files exist, so nothing is written otherwise.
            if (ExistReferenceSyntheseFile && ExistNewCalculSyntheseFile)
            {
                Comparaison.SaveToCSV(csvFile);
            }
        }

        public String ToCSV()
        {
            // Builds one summary row: new file name, error, reference exists, new exists, ELU,
            // double screen, and largest gap, with the booleans written as "oui" or "non".
            string toreturn = newfileName + ";" +
                              (ProjetEnErreur ? "oui" : "non") + ";" +
                              (ExistReferenceSyntheseFile ? "oui" : "non") + ";" +
                              (ExistNewCalculSyntheseFile ? "oui" : "non") + ";" +
                              (VerifELU ? "oui" : "non") + ";" +
                              (DoubleRideaux ? "oui" : "non") + ";" +
                              EcartsMax;
            return toreturn;
        }
    }
}
