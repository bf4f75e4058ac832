/*
 * Gathers one project's synthesis: version text, error flag, whether the project has two screens
 * (doublerideaux), whether ELU checks were done, and ELS and ELU syntheses for screen 1 and screen
 * 2. The constructor creates all four syntheses, and the two flags then decide which ones are
 * written, scanned or compared. The object is saved and reloaded whole with XmlSerializer, or
 * exported as a CSV report. GetComparaisonResult pairs the screens of two results, crossing them
 * when the context is inverted, and GetMaxValue gives the largest value over the sections in use.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Localization;
using System.Runtime.CompilerServices;
using System.Xml;
using KReaBusinessLibrary.Validation.Donnees;

namespace KReaBusinessLibrary.Validation
{
    public class ProjectSyntheseResult
    {
        public string version;

        public bool enErreur;

        /// <summary>
        /// Screen 2 sections are only read, written and compared when this is true; otherwise they
        /// stay as the empty objects from the constructor.
        /// </summary>
        public bool doublerideaux;
        public bool verificationsELU;

        public ResultatELSSynthese syntheseELSEcran1;
        public ResultatELSSynthese syntheseELSEcran2;
        public ResultatELUSynthese syntheseELUEcran1;
        public ResultatELUSynthese syntheseELUEcran2;

        /// <summary>
        /// The phase count is taken from screen 1's ELS lines only; a null list gives 0.
        /// </summary>
        private Int32 getNombrePhases()
        {
            if(syntheseELSEcran1.lignesSyntheseELS == null)
            {
                return 0;
            }

            return syntheseELSEcran1.lignesSyntheseELS.Count;
        }
        public void SaveToCSV(String csvFilePath)
        {
            // The report layout is: file name without extension, a blank line, a header row, a
            // values row, then one titled block per section in use.
            StreamWriter file = new System.IO.StreamWriter(csvFilePath);
            
            file.WriteLine(Path.GetFileNameWithoutExtension(csvFilePath));
            file.WriteLine("");
            file.WriteLine("Version;En erreur;Double Rideaux;Verifications ELU;Nombre de phases;");
            // Booleans are written with ToString, which gives "True" or "False", and the phase
            // count is the last field.
            file.WriteLine(version + ";" + enErreur.ToString() + ";" + doublerideaux.ToString() + ";" + verificationsELU.ToString() + ";" + getNombrePhases() + ";");

            file.WriteLine("");
            file.WriteLine("Ecran 1 - ELS");
            syntheseELSEcran1.SaveToCSV(file);
            
            if(doublerideaux)
            {
                file.WriteLine("");
                file.WriteLine("Ecran 2 - ELS");
                syntheseELSEcran2.SaveToCSV(file);
            }

            // ELU blocks follow all ELS blocks, and screen 2's ELU block needs both flags.
            if(verificationsELU)
            {
                file.WriteLine("");
                file.WriteLine("Ecran 1 - ELU");
                syntheseELUEcran1.SaveToCSV(file);

                if (doublerideaux)
                {
                    file.WriteLine("");
                    file.WriteLine("Ecran 2 - ELU");
                    syntheseELUEcran2.SaveToCSV(file);
                }
            }

            file.Close();
        }

        public void SaveToXML(String fileName)
        {
            System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(
                typeof(ProjectSyntheseResult));
            
            System.IO.StreamWriter file = new System.IO.StreamWriter(fileName);
            // Serializes the whole object graph, including the screen 2 and ELU syntheses, even
            // when the flags say they are unused.
            x.Serialize(file, this);
            file.Close();
        }

        public static ProjectSyntheseResult LoadFromXML(String fileName)
        {
            System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(
                typeof(ProjectSyntheseResult));

            System.IO.StreamReader file = new System.IO.StreamReader(fileName);
            // XmlSerializer runs the parameterless constructor first, so any synthesis element
            // missing from the file keeps the empty object that the constructor created.
            ProjectSyntheseResult projectRes = (ProjectSyntheseResult)x.Deserialize(file);
            file.Close();

            return projectRes;
        }

        internal Double GetMaxValue()
        {
            // max starts at 0, so the result is never negative.
            Double max = 0;

            Double maxTemp = this.syntheseELSEcran1.GetMaxValue();
            
            if (max < maxTemp)
            {
                max = maxTemp;
            }

            // When doublerideaux is false, maxTemp still holds screen 1's value, so the next test
            // cannot change max.
            if (doublerideaux)
            {
                maxTemp = this.syntheseELSEcran2.GetMaxValue();
            }

            if (max < maxTemp)
            {
                max = maxTemp;
            }

            if (verificationsELU)
            {
                maxTemp = this.syntheseELUEcran1.GetMaxValue();
                
                if (max < maxTemp)
                {
                    max = maxTemp;
                }

                // Without a second screen, maxTemp still holds ELU screen 1's value here, so the
                // following test leaves max unchanged.
                if (doublerideaux)
                {
                    maxTemp = this.syntheseELUEcran2.GetMaxValue();
                }

                if (max < maxTemp)
                {
                    max = maxTemp;
                }
            }

            return max;
        }

        /// <summary>
        /// All four syntheses are created up front, so a fresh or partly filled result never holds
        /// null sections.
        /// </summary>
        public ProjectSyntheseResult()
        {
            syntheseELSEcran1 = new ResultatELSSynthese();
            syntheseELSEcran2 = new ResultatELSSynthese();
            syntheseELUEcran1 = new ResultatELUSynthese();
            syntheseELUEcran2 = new ResultatELUSynthese();
        }

        public ProjectSyntheseResult GetComparaisonResult(SyntheseContext contextSynth, ProjectSyntheseResult resultToCompare)
        {
            // Sections that the branches below skip keep the constructor's empty objects.
            ProjectSyntheseResult comparaisonResult = new ProjectSyntheseResult();

            //Infos générales
            comparaisonResult.verificationsELU = resultToCompare.verificationsELU;
            // The general information is copied from the compared result, while the branching
            // below reads this object's own doublerideaux and verificationsELU, so the two sets of
            // flags can differ.
            comparaisonResult.version = resultToCompare.version;
            comparaisonResult.doublerideaux = resultToCompare.doublerideaux;

            comparaisonResult.enErreur = resultToCompare.enErreur;

            if (doublerideaux)
            {
                // Inverted context crosses the screens: this screen 2 is compared with the other
                // result's screen 1, and this screen 1 with its screen 2. The result keeps this
                // object's screen numbering.
                if (contextSynth.Inverse)
                {
                    comparaisonResult.syntheseELSEcran2 = syntheseELSEcran2.GetComparaisonResult(contextSynth, resultToCompare.syntheseELSEcran1);
                    comparaisonResult.syntheseELSEcran1 = syntheseELSEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELSEcran2);

                    if (verificationsELU)
                    {
                        comparaisonResult.syntheseELUEcran2 = syntheseELUEcran2.GetComparaisonResult(contextSynth, resultToCompare.syntheseELUEcran1);
                        comparaisonResult.syntheseELUEcran1 = syntheseELUEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELUEcran2);
                    }
                }
                else
                {
                    comparaisonResult.syntheseELSEcran2 = syntheseELSEcran2.GetComparaisonResult(contextSynth, resultToCompare.syntheseELSEcran2);
                    comparaisonResult.syntheseELSEcran1 = syntheseELSEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELSEcran1);

                    if (verificationsELU)
                    {
                        comparaisonResult.syntheseELUEcran2 = syntheseELUEcran2.GetComparaisonResult(contextSynth, resultToCompare.syntheseELUEcran2);
                        comparaisonResult.syntheseELUEcran1 = syntheseELUEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELUEcran1);
                    }
                }
            }
            else
            {
                // On a single-screen reference, only screen 1 sections are compared, whatever the
                // other result's flags say.
                comparaisonResult.syntheseELSEcran1 = syntheseELSEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELSEcran1);

                if (verificationsELU)
                {
                    comparaisonResult.syntheseELUEcran1 = syntheseELUEcran1.GetComparaisonResult(contextSynth, resultToCompare.syntheseELUEcran1);
                }
            }
            
            return comparaisonResult;
        }
    }
}
