/*
 * Loads the results of load combinations for one phase from the project's zipped result file into
 * a ResultatsCombinaisons object. A public call first turns each requested combination into a
 * phase number. That ordered list drives ChargeResultatsCombinaisons, which opens the archive once
 * and runs the ELS readers, then the ELU readers when ELU checks are enabled, then the iteration
 * log reader. The ELS table reader must run first: it creates the ELS entries the other readers
 * index into, and it sets estBinaire, which every later reader uses to choose between a binary and
 * a text layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Resultats;
using Ionic.Zip;
using System.IO;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.Serialization;

namespace Providers.File.PelviRen.impl
{
    /// <summary>
    /// Built only through GetNewInstance. The readers share the instance field estBinaire, so none
    /// of them can be called on its own before ChargeResultatsCombinaisonsTableauxELS has run
    /// within the same load.
    /// </summary>
    class k0CombinaisonsDecoder
    {      
        #region Variables membres

        /// <summary>
        /// Supplies every setting the readers branch on: enabled combinations, the ELU check flag,
        /// DoubleEcran, the iteration limit, both DonneesProjet phase sets and the archive path.
        /// </summary>
        Project project;
        string fileToload;
        K0Decoder k0decoder;
        /// <summary>
        /// Reset to false and then possibly set to true at the start of every load by
        /// ChargeResultatsCombinaisonsTableauxELS, from the header of file.ok011. All later
        /// readers, both ELS and ELU, pick their binary or text branch from it.
        /// </summary>
        bool estBinaire;

        #endregion

        #region Constructeurs / destructeurs

        /// <summary>
        /// The only way to create an instance, since the constructor is private; it passes its
        /// three arguments through unchanged.
        /// </summary>
        public static k0CombinaisonsDecoder GetNewInstance(Project projet, string fileToload, K0Decoder k0decoder)
        {
            return new k0CombinaisonsDecoder(projet, fileToload, k0decoder);
        }
        private k0CombinaisonsDecoder(Project projet, string fileToload, K0Decoder k0decoder)
        {
            project = projet;
            this.fileToload = fileToload;
            this.k0decoder = k0decoder;
        }

        #endregion

        #region Méthodes publiques

        /// <summary>
        /// Loads every combination requested for the phase and then computes the envelope over
        /// them. The position of a combination in the list built here becomes its index in every
        /// ResultatsELS and ResultatsELU list filled later.
        /// </summary>
        public ResultatsCombinaisons GetResultatsCombinaisonsForPhase(Phase phase)
        {
            ResultatsCombinaisons result = new ResultatsCombinaisons();
            result.resultatEcran1 = new ResultatsCombinaisonsEcran();
            // When combinations are disabled, the caller gets a result whose screen-1 container is
            // empty, and no envelope is computed.
            if (project.ProjectOptions.CombinaisonsDeCharges.IsEnabled)
            {
                TableauCombinaisons tableau = project.ProjectOptions.CombinaisonsDeCharges;
                List<Combinaison> listeCombinaisonsDemandees = tableau.GetCombinaisonsDemandeesForPhase(phase.NumeroPhase);
                List<int> listePhasesCombinaisons = new List<int>();                
                // Example: if the two requested combinations map to phases 21 and 22, the list is
                // [21, 22], and index 0 of each result list holds phase 21.
                foreach (Combinaison c in listeCombinaisonsDemandees)
                {
                    listePhasesCombinaisons.Add(tableau.GetNumeroPhaseCombinaison(phase.NumeroPhase, c));
                }
                ChargeResultatsCombinaisons(result, phase, listePhasesCombinaisons);
                // Runs only after all readers have filled the entries, because it works over the
                // loaded per-combination results.
                result.CalculeEnveloppe();
            }
            return result;
        }

        /// <summary>
        /// Loads a single combination. Unlike the method above, it does not check IsEnabled and
        /// computes no envelope; resultatEcran1 is whatever the ResultatsCombinaisons constructor
        /// provides.
        /// </summary>
        public ResultatsCombinaisons GetResultatsCombinaisonForPhase(Phase phase, Combinaison combinaison)
        {
            ResultatsCombinaisons result = new ResultatsCombinaisons();
            TableauCombinaisons tableau = project.ProjectOptions.CombinaisonsDeCharges;
            List<int> listePhasesCombinaisons = new List<int>();
            listePhasesCombinaisons.Add(tableau.GetNumeroPhaseCombinaison(phase.NumeroPhase, combinaison));
            ChargeResultatsCombinaisons(result, phase, listePhasesCombinaisons);
            return result;
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// Opens the archive once for all readers and disposes of it when they finish. The order is
        /// required: ELS readers create entries and set estBinaire, ELU readers rely on both, and
        /// the log reader writes into ELS and ELU entries that must already exist.
        /// </summary>
        private void ChargeResultatsCombinaisons(ResultatsCombinaisons result, Phase phaseMere, List<int> listePhasesCombinaisons)
        {
            using (var zip1 = Ionic.Zip.ZipFile.Read(project.GetResultFilePath()))
            {
                ChargeResultatsCombinaisonsELS(zip1, result, listePhasesCombinaisons);
                // The ELU entries and tables are created only when the project asks for ELU
                // checks.
                if (project.ProjectOptions.EffectuerVerificationsELU)
                {
                    ChargeResultatsCombinaisonsELU (zip1, result, phaseMere, listePhasesCombinaisons);    
                }
                ChargeResultatsLogInfos(zip1, result, listePhasesCombinaisons);
            }
        }

        /// <summary>
        /// Tables come first because that step creates the ELS entries and detects the format.
        /// Synthesis and anchor data are then written into those entries by index, and only then is
        /// each entry's min/max computed.
        /// </summary>
        private void ChargeResultatsCombinaisonsELS(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {
            ChargeResultatsCombinaisonsTableauxELS(zip1, result, listePhasesCombinaisons);
            ChargeResultatsCombinaisonsSyntheseELS(zip1, result, listePhasesCombinaisons);
            ChargeResultatsCombinaisonsAncragesELS(zip1, result, listePhasesCombinaisons);

            foreach (var reselsCir in result.resultatEcran1.ResultatsELS)
            {
                reselsCir.CalculeMinMax();
            }
            // Screen 2 is processed only in a DoubleEcran project, where the readers have also
            // filled resultatEcran2.
            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
            {
                foreach (var reselsSD in result.resultatEcran2.ResultatsELS)
                {
                    reselsSD.CalculeMinMax();
                }
            }
        }

        /// <summary>
        /// Reads per-phase iteration counts from file.info (text only, whatever estBinaire says).
        /// Each line is read as type, phase number and iteration count. Only phases in the
        /// combination list are used; their position in the list selects the entry.
        /// </summary>
        private void ChargeResultatsLogInfos(ZipFile zip1, ResultatsCombinaisons resultComb, List<int> listePhasesCombinaisons)
        {        
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.info");
            using (System.IO.MemoryStream ms0 = new System.IO.MemoryStream())
            {
                e.Extract(ms0);
                ms0.Position = 0;
                using (System.IO.StreamReader sr = new System.IO.StreamReader(ms0, Encoding.GetEncoding("Windows-1252")))
                {
                    // Holds the list index of the phase on the current line. It is recomputed for
                    // every matching line, so lines may arrive in any order.
                    int maxIndex = -1;
                    while (!sr.EndOfStream)
                    {
                        double[] buff = k0Tools.getNextArrayFromStreamReader(sr);
                        // Blank or unparsable lines give an empty array and are skipped before
                        // indexing buff.
                        if (buff.Length == 0)
                        {
                            continue;
                        }

                        // Values arrive as doubles and are truncated to ints, so 3.0 becomes 3.
                        int type = (int)buff[0];
                        int numPhaseImpacte = (int)buff[1];
                        int nbIterations = (int)buff[2];

                        // Lines for phases that are not requested combinations are ignored.
                        if (listePhasesCombinaisons.Contains(numPhaseImpacte))
                        {                        
                            maxIndex = listePhasesCombinaisons.IndexOf(numPhaseImpacte);
                            // A type 1 line overwrites the ELS count outright. Convergence means
                            // strictly fewer iterations than NbIterationParPhase; with a limit of
                            // 50, a count of 49 converges and a count of 50 does not.
                            if (type == 1)
                            {                                
                                // index zero based
                                resultComb.resultatEcran1.ResultatsELS[maxIndex].NbIterations = nbIterations;
                                // c'est par anticipation !!! le calcul du ELU viendr
                                resultComb.resultatEcran1.ResultatsELS[maxIndex].AConverge = nbIterations < project.ProjectOptions.NbIterationParPhase.Value;
                            }
                            else
                            {
                                // Any other type keeps the larger count in both ELU and ELS.
                                // Example: ELS holds 30, then a line with 45 raises ELS and ELU to
                                // 45, and a later line with 40 changes nothing.
                                if (resultComb.resultatEcran1.ResultatsELU[maxIndex].NbIterations < nbIterations)
                                {
                                    resultComb.resultatEcran1.ResultatsELU[maxIndex].NbIterations = nbIterations;
                                }
                                if (resultComb.resultatEcran1.ResultatsELS[maxIndex].NbIterations < nbIterations)
                                {
                                    resultComb.resultatEcran1.ResultatsELS[maxIndex].NbIterations = nbIterations;
                                }

                                // Convergence is recomputed from the kept maxima, so one high
                                // count marks the combination as not converged, even if an earlier
                                // type 1 line had marked it converged.
                                resultComb.resultatEcran1.ResultatsELS[maxIndex].AConverge = resultComb.resultatEcran1.ResultatsELS[maxIndex].NbIterations < project.ProjectOptions.NbIterationParPhase.Value;
                                resultComb.resultatEcran1.ResultatsELU[maxIndex].AConverge = resultComb.resultatEcran1.ResultatsELU[maxIndex].NbIterations < project.ProjectOptions.NbIterationParPhase.Value;
                            }
                            // Screen 2 receives a copy of screen 1's counts and flags rather than
                            // values of its own. The ELU copy happens only when ELU entries were
                            // created.
                            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            {                                
                                resultComb.resultatEcran2.ResultatsELS[maxIndex].NbIterations = resultComb.resultatEcran1.ResultatsELS[maxIndex].NbIterations;
                                resultComb.resultatEcran2.ResultatsELS[maxIndex].AConverge = resultComb.resultatEcran1.ResultatsELS[maxIndex].AConverge;
                                if (project.ProjectOptions.EffectuerVerificationsELU)
                                {
                                    resultComb.resultatEcran2.ResultatsELU[maxIndex].NbIterations = resultComb.resultatEcran1.ResultatsELU[maxIndex].NbIterations;
                                    resultComb.resultatEcran2.ResultatsELU[maxIndex].AConverge = resultComb.resultatEcran1.ResultatsELU[maxIndex].AConverge;
                                }
                            }
                        }
                    }
                }

            } // using (MemoryStream ms0 = new MemoryStream())
            
        }

        /// <summary>
        /// Creates one ELU entry per combination, in list order, and then fills them through the
        /// readers below. The entry type follows the parent phase's EcranConsole flag in each
        /// project: ResultatsELUMEL for a console screen, otherwise ResultatsELUMISS. The later
        /// casts rely on that choice.
        /// </summary>
        private void ChargeResultatsCombinaisonsELU(ZipFile zip1, ResultatsCombinaisons result, Phase phase, List<int> listePhasesCombinaisons)
        {
            // Both screens use the parent phase number to look up the phase in their own
            // DonneesProjet, so the two screens can get different entry types.
            for (int i = 0; i < listePhasesCombinaisons.Count; i++)
            {
                if (project.DonneesProjet1.Phasage.Phases[phase.NumeroPhase].EcranConsole)
                {
                    result.resultatEcran1.ResultatsELU.Add(new ResultatsELUMEL());
                }
                else
                {
                    result.resultatEcran1.ResultatsELU.Add(new ResultatsELUMISS());
                }
                if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                {
                    if (project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase].EcranConsole)
                    {
                        result.resultatEcran2.ResultatsELU.Add(new ResultatsELUMEL());
                    }
                    else
                    {
                        result.resultatEcran2.ResultatsELU.Add(new ResultatsELUMISS());
                    }
                }
            }

            // Synthesis runs first: ChargeResultatsELUPhase reads a MethodeD flag from the entry,
            // and the characteristic-table reader overwrites lines by position in LignesResultats,
            // so those lines must already be loaded by ChargeResultatsCombinaisonsTableauxELU.
            ChargeResultatsCombinaisonsSyntheseELU(zip1, result, listePhasesCombinaisons, phase);
            ChargeResultatsCombinaisonsTableauxELU(zip1, result, listePhasesCombinaisons, phase);
            ChargeResultatsCombinaisonsTableauxCaractELU(zip1, result, listePhasesCombinaisons, phase);
            ChargeResultatsCombinaisonsSyntheseCaractELU(zip1, result, listePhasesCombinaisons, phase);
            
            // Anchor forces and the VerifBilanKranz lines are read only for an anchored screen;
            // file.ok065 and file.okz01 are never opened otherwise.
            if (phase.EcranAncre)  
            {
                ChargeResultatsCombinaisonsAncragesELU (zip1, result, listePhasesCombinaisons);
                ChargeResultatsCombinaisonsELUKRZ (zip1, result, listePhasesCombinaisons);
            }

            // Min/max values are computed last, once every reader has filled the entry.
            foreach (var reselu in result.resultatEcran1.ResultatsELU)
            {
                reselu.CalculeMinMax();
                reselu.UpdateMinMaxValeurCalcul();
            }
            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
            {
                foreach (var reselu in result.resultatEcran2.ResultatsELU)
                {
                    reselu.CalculeMinMax();
                    reselu.UpdateMinMaxValeurCalcul();
                }
            }
        }

        /// <summary>
        /// Fills the ELU result lines of each combination entry. In binary mode it walks the list
        /// in order and delegates per screen. In text mode the file name depends on the parent
        /// phase: console with MethodeD uses file.ok082, console otherwise uses file.ok072, and
        /// non-console uses file.ok062.
        /// </summary>
        private void ChargeResultatsCombinaisonsTableauxELU(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
        {
            if (estBinaire)
            {
                bool isDouble = (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran);
                // Starts at -1 and is increased before use, so the first combination uses index 0,
                // matching the entry order created in ChargeResultatsCombinaisonsELU.
                int numPhaseOk = -1;

                foreach(int numPhase in listePhasesCombinaisons)
                {
                    numPhaseOk++;

                    ChargeResultatsELUPhase(zip1, result.resultatEcran1.ResultatsELU[numPhaseOk], phaseMere, numPhase, 1, isDouble);
                    if (isDouble)
                    {
                        // Screen 2 is read right after screen 1 for the same combination, so each
                        // k0Tools call continues from where the previous one left the archive
                        // data.
                        ChargeResultatsELUPhase(zip1, result.resultatEcran2.ResultatsELU[numPhaseOk], phaseMere, numPhase, 2, isDouble);
                    }
                }
            }
            else
            {
                string fileok0;
                if (phaseMere.EcranConsole)
                {
                    if (phaseMere.GetActionMEL().CalculMEL == KReaBusinessLibrary.Actions.ActionCoefficientMEL.EnumCalculMEL.MethodeD)
                    {
                        fileok0 = "file.ok082";
                    }
                    else
                    {
                        fileok0 = "file.ok072";
                    }
                }
                else
                {
                    fileok0 = "file.ok062";
                }

                ZipEntry e = zip1.FindFirst(item => item.FileName == fileok0);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    e.Extract(ms);
                    ms.Position = 0;
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        // derniereFasePour1 and derniereFasePour2 remember the last phase and
                        // screen seen, so a new block is detected. indiceTabResultats is then
                        // taken from the phase's position in the list rather than from a running
                        // count.
                        int derniereFasePour1 = 0, indiceTabResultats = -1, derniereFasePour2 = 0;
                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);
                            // Lines with two or fewer values cannot hold phase, screen and data,
                            // so they are skipped.
                            if (buff.Count() > 2)
                            {
                                int numPhase = System.Convert.ToInt32(buff[0]);
                                int numEcran = System.Convert.ToInt32(buff[1]);
                                if (listePhasesCombinaisons.Contains(numPhase))
                                {
                                    List<ResultatsELU> currentListeResultats;
                                    // Any screen number other than 1 is sent to screen 2's list.
                                    if (numEcran == 1)
                                    {
                                        currentListeResultats = result.resultatEcran1.ResultatsELU;
                                    }
                                    else
                                    {
                                        currentListeResultats = result.resultatEcran2.ResultatsELU;
                                    }

                                    // Same rule as for ELS: a new block on a phase change or on
                                    // switching to screen 2; it goes into the entry created for
                                    // that combination in ChargeResultatsCombinaisonsELU.
                                    if (numPhase != derniereFasePour1 || (derniereFasePour2 != numEcran && numEcran == 2))
                                    {
                                        derniereFasePour1 = numPhase;
                                        // IndexOf makes the target independent of file order.
                                        // Example: with list [21, 22], a block for phase 22 goes
                                        // to entry 1 even if it comes first.
                                        indiceTabResultats = listePhasesCombinaisons.IndexOf(numPhase);
                                        derniereFasePour2 = numEcran;
                                    }
                                    // The parser follows the parent phase's EcranConsole flag,
                                    // which is the same flag that chose the file above.
                                    if (phaseMere.EcranConsole)
                                    {
                                        currentListeResultats[indiceTabResultats].LignesResultats.Add(k0Tools.Getok0782LineToResultat(buff));
                                    }
                                    else
                                    {
                                        currentListeResultats[indiceTabResultats].LignesResultats.Add(k0Tools.Getok062LineToResultat(buff));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads one binary ELU table for one combination and screen. It looks up the screen's own
        /// copy of the parent phase by number, so in a DoubleEcran project screen 2 uses
        /// DonneesProjet2's EcranConsole and MEL action.
        /// </summary>
        private void ChargeResultatsELUPhase(ZipFile zip1, ResultatsELU resultats, Phase phaseMere, int numPhase, int numEcran, bool isDouble)
        {
            Phase phase = (numEcran == 1) ? project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase] : project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
            bool methodeDReussie = false;
            // For a console screen, the entry is cast to ResultatsELUMEL; this holds because
            // ChargeResultatsCombinaisonsELU created it from the same EcranConsole flag.
            if (phase.EcranConsole)
            {
                ActionCoefficientMEL actionMEL = phase.GetActionMEL();
                ResultatsELUMEL resultatsMEL = (ResultatsELUMEL)resultats;
                // True only when a MEL action exists, uses MethodeD, and the entry already reports
                // MethodeDReussie. The flag is read after the synthesis readers ran, since
                // ChargeResultatsCombinaisonsELU calls them first.
                methodeDReussie = actionMEL != null && actionMEL.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD && resultatsMEL.VerifDefButMEL.MethodeDReussie;
            }
            k0Tools.ChargeBinaryResultatsELUPhase(zip1, numPhase, numEcran, resultats, phase.EcranConsole, methodeDReussie, isDouble);
        }

        /// <summary>
        /// Overwrites existing ELU result lines with the values from file.ok021. The target line is
        /// found by position from the front and direction codes, so
        /// ChargeResultatsCombinaisonsTableauxELU must have created those lines first.
        /// </summary>
        private void ChargeResultatsCombinaisonsTableauxCaractELU(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phase)
        {
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok021");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // The entry index goes up by one each time the phase number changes. Entry k is
                // therefore the k-th distinct requested phase met in the file, which assumes the
                // file lists phases in the same order as the combination list.
                int derniereFasePour1 = 0, indiceTabResultats = -1;
                e.Extract(ms);
                ms.Position = 0;
                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        // Skips 4 bytes at the start of the stream, plus 4 more in a DoubleEcran
                        // project, before the first record header.
                        br.BaseStream.Seek(4, System.IO.SeekOrigin.Begin);
                        if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            br.BaseStream.Seek(4, System.IO.SeekOrigin.Current);
                        }
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // Each record starts with four 16-bit values: phase, screen, front
                            // code and direction code.
                            short numPhase = br.ReadInt16();
                            short numEcran = br.ReadInt16();
                            short valDevant = br.ReadInt16();
                            short  valSens = br.ReadInt16();
                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                if (numPhase != derniereFasePour1)
                                {
                                    indiceTabResultats++;
                                    derniereFasePour1 = numPhase;
                                }
                                // Console or not is decided per screen, from that screen's own
                                // copy of the parent phase.
                                bool isEcranConsole = (numEcran == 1) ? project.DonneesProjet1.Phasage.Phases[phase.NumeroPhase].EcranConsole : project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase].EcranConsole;

                                int positionValeur;
                                if (!isEcranConsole)
                                {
                                    // Maps the two 1-based codes to a line index. Example: front 2
                                    // and direction 1 give (2 - 1) * 2 + (1 - 1) = 2, the third
                                    // line; front 1 and direction 2 give 1.
                                    positionValeur = ((valDevant - 1) * 2 + (valSens - 1));
                                    LigneResultatsELU currentLigneResultat = ((numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[indiceTabResultats].LignesResultats[positionValeur];
                                    k0Tools.ReadBinaryLineToResultat(br, currentLigneResultat, -1);
                                }
                                else
                                {
                                    // Console screens take no values from this file; their record
                                    // data is skipped, as for phases not in the list.
                                    br.BaseStream.Seek(316, System.IO.SeekOrigin.Current);
                                }


                            }
                            else
                            {
                                br.BaseStream.Seek(316, System.IO.SeekOrigin.Current);
                            }
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);

                            // The text layout has the same columns: phase, screen, then front and
                            // direction codes, shifted to 0-based here so that the index below
                            // needs no subtraction.
                            int numPhase = System.Convert.ToInt32(buff[0]);
                            int numEcran = System.Convert.ToInt32(buff[1]);
                            int valDevant = System.Convert.ToInt32(buff[2] - 1);
                            int valSens = System.Convert.ToInt32(buff[3] - 1);

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                if (numPhase != derniereFasePour1)
                                {
                                    indiceTabResultats++;
                                    derniereFasePour1 = numPhase;
                                }

                                // In the text branch, the parent phase's flag decides for both
                                // screens, while the binary branch checks each screen's own phase.
                                if (phase.EcranConsole == false)
                                {
                                    // Example: codes 2 and 2 in the file become 1 and 1, giving
                                    // index 1 * 2 + 1 = 3.
                                    int positionValeur = (valDevant) * 2 + (valSens);
                                    LigneResultatsELU currentLigneResultat = ((numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[indiceTabResultats].LignesResultats[positionValeur];
                                    k0Tools.Setok021LineToResultat(buff, currentLigneResultat);
                                }

                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads six characteristic values per combination and screen from file.ok023: mobilised
        /// and mobilisable resultants, and their ratios, for left and right. It then updates the
        /// entry's side through ActualiseCoteButee with the parent phase.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseCaractELU(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phase)
        {
            int nbPhaseProjet1 = project.DonneesProjet1.Phasage.Phases.Count;
            // Same running index as the other readers: it goes up on each phase change, starting
            // from -1.
            int derniereFasePhase = 0, indiceTabResultats = -1;

            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok023");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;

                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // A binary record is a phase number and a screen number (16 bits each)
                            // followed by six doubles.
                            short numPhase = br.ReadInt16();
                            short numEcran = br.ReadInt16();

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                // Any screen number other than 1 selects screen 2's entries.
                                List<ResultatsELU> listeResultatsELU = (numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU;
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }

                                ResultatsELU resElu = listeResultatsELU[indiceTabResultats];
                                // Each value is rounded to 2 decimals, so 12.345678 is stored as
                                // 12.35.
                                resElu.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = Math.Round (br.ReadDouble(), 2);
                                resElu.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = Math.Round (br.ReadDouble(), 2);
                                resElu.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = Math.Round(br.ReadDouble(), 2);
                                resElu.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = Math.Round(br.ReadDouble(), 2);
                                resElu.RapportButeesCaracteristiquesGauche.Value = Math.Round(br.ReadDouble(), 2);
                                resElu.RapportButeesCaracteristiquesDroite.Value = Math.Round(br.ReadDouble(), 2);
                                resElu.ActualiseCoteButee(phase);
                            }
                            else
                            {
                                // Skips the six doubles of an unrequested record (6 × 8 = 48
                                // bytes), which keeps the next header read aligned with the
                                // kept-record branch.
                                br.BaseStream.Seek(8 * 6, System.IO.SeekOrigin.Current);
                            }
                        }

                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            // In text mode the same fields are set by Setok023LineToResultat from
                            // one line. That branch does not call ActualiseCoteButee here.
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = (int)buff[0];
                            int numEcran = (int)buff[1];

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                List<ResultatsELU> listeResultatsELU = (numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU;
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }

                                ResultatsELU resElu = listeResultatsELU[indiceTabResultats];
                                k0Tools.Setok023LineToResultat(buff, resElu);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the VerifBilanKranz lines of ResultatsELUMISS entries from file.okz01 and sets the
        /// massif side. It is called only for anchored phases. The casts require that the entries
        /// were created as ResultatsELUMISS.
        /// </summary>
        private void ChargeResultatsCombinaisonsELUKRZ(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.okz01");
            // The entry index goes up on each phase change, as in the other readers.
            int derniereFasePhase = 0, indiceTabResultats = -1;

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;
                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // A binary block header is phase, screen, side and line count, each 16
                            // bits; the lines follow the header.
                            short numPhase = br.ReadInt16();
                            short numEcran = br.ReadInt16();
                            short numSens = br.ReadInt16();
                            short nbLignes = br.ReadInt16();
                            // N.B. dans kz01_elu(), nlig ne peut pas etre egal a zero 

                            if (listePhasesCombinaisons.Contains(numPhase) && nbLignes > 0)
                            {
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }
                                // Screen 1 or 2 selects the list; any value other than 1 means
                                // screen 2.
                                ResultatsELUMISS resKRZ = (ResultatsELUMISS)(((numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[indiceTabResultats]);
                                // The list is created on first use, so several blocks for the same
                                // entry add to one list instead of replacing it.
                                if (resKRZ.VerifBilanKranz.LignesVerifBilanKranz == null)
                                {
                                    resKRZ.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                                }
                                // Side code 1 means Gauche; any other value means Droite. A later
                                // block for the same entry overwrites the side.
                                resKRZ.VerifBilanKranz.coteMassif = (numSens == 1) ? KReaAction.EnumCoteParoi.Gauche :  KReaAction.EnumCoteParoi.Droite;

                                for (int i = 0; i < nbLignes; i++)
                                {
                                    // Each line repeats phase, screen and side before its data.
                                    // These values overwrite the header variables but are not used
                                    // afterwards.
                                    numPhase = br.ReadInt16();
                                    numEcran = br.ReadInt16();
                                    numSens = br.ReadInt16();
                                    LigneVerifBilanKranz lvbk = new LigneVerifBilanKranz();
                                    k0Tools.ReadBinaryLineELUKRZ(br, lvbk, -1);
                                    resKRZ.VerifBilanKranz.LignesVerifBilanKranz.Add(lvbk);
                                }

                            }
                            else if (nbLignes > 0)
                            {
                                // 37 attributs de 4 octets par ligne
                                br.BaseStream.Seek(37 * 4 * nbLignes, System.IO.SeekOrigin.Current);
                            }
                        }
                    }
                    return;
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);
                            // Text lines with fewer than 22 values are skipped, so short lines
                            // never reach the parser.
                            if (buff.Count() < 22)
                            {
                                continue;
                            }
                            int numPhase = (int)buff[0];

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }

                                // Column 1 selects the screen and column 2 the side, with the same
                                // 1-or-other rule as the binary branch. Each line here adds one
                                // Kranz line.
                                ResultatsELUMISS resKRZ = (ResultatsELUMISS)((((int)buff[1] == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[indiceTabResultats]);
                                if (resKRZ.VerifBilanKranz.LignesVerifBilanKranz == null)
                                {
                                    resKRZ.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                                }
                                resKRZ.VerifBilanKranz.coteMassif = (buff[2] == 1) ? KReaAction.EnumCoteParoi.Gauche : KReaAction.EnumCoteParoi.Droite;
                                LigneVerifBilanKranz lvbk = new LigneVerifBilanKranz();
                                k0Tools.ChargeResultatsELUKRZ(lvbk, buff);
                                resKRZ.VerifBilanKranz.LignesVerifBilanKranz.Add(lvbk);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Loads ELU anchor forces into each entry's ResultatsEffortsAncrages from file.ok065,
        /// using the same binary and text logic as the ELS anchor reader below.
        /// </summary>
        private void ChargeResultatsCombinaisonsAncragesELU(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {

            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok065");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;

                if (estBinaire)
                {
                    int numPhaseOk = -1;
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        // In binary mode every combination is read in list order, and each call
                        // continues from where the previous one stopped in the stream.
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            numPhaseOk++;
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dico1 = result.resultatEcran1.ResultatsELU[numPhaseOk].ResultatsEffortsAncrages;
                            // dico2 is null outside DoubleEcran, so k0Tools gets no screen-2
                            // target in a single-wall project.
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dico2 = (project.ProjectOptions.TypeProjet != ProjectOptions.EnumTypeProjet.DoubleEcran) ? null : result.resultatEcran2.ResultatsELU[numPhaseOk].ResultatsEffortsAncrages;
                            k0Tools.ReadBinaryPhaseok1525(br, project, dico1, dico2, numPhase);
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        int derniereFasePour1 = 0, indiceTabResultats = -1;
                        
                        // Built once per file and passed to each line parse, so anchor lookups
                        // share one list built from the project.
                        k0ListAncrageProjet listeAncrage = new k0ListAncrageProjet(project);

                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = System.Convert.ToInt32(buff[0]);

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                if (numPhase != derniereFasePour1)
                                {
                                    indiceTabResultats++;
                                    derniereFasePour1 = numPhase;
                                }

                                int numEcran = System.Convert.ToInt32(buff[1]);
                                // Each line gives back the anchor action and its force result as a
                                // pair; the action is the dictionary key.
                                Tuple<KReaAction, ResultatsEffortsAncrage> tuple = k0Tools.GetResultatAncrageFromok015Line(buff, listeAncrage);

                                // Screen code 4 puts the same action and result object into both
                                // screens' dictionaries.
                                if (numEcran == 4)
                                {
                                    result.resultatEcran1.ResultatsELU[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                    result.resultatEcran2.ResultatsELU[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                }
                                else
                                {
                                    // For any other code, the screen comes from the DonneesProjet
                                    // that owns the action's phase, not from column 1.
                                    int numEcranAncrage = tuple.Item1.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(project.DonneesProjet1) ? 1 : 2;
                                    ((numEcranAncrage == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU)[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs all three synthesis readers in turn; each opens its own archive entry and writes
        /// into the same ELU entries.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseELU(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
        {
            ChargeResultatsCombinaisonsSyntheseELUMISS(zip1, result, listePhasesCombinaisons, phaseMere);
            ChargeResultatsCombinaisonsSyntheseELUMELD(zip1, result, listePhasesCombinaisons, phaseMere);
            ChargeResultatsCombinaisonsSyntheseELUMELF(zip1, result, listePhasesCombinaisons, phaseMere);
        }

        /// <summary>
        /// Loads synthesis data from file.ok061 into ResultatsELUMISS entries.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseELUMISS(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
        {
            int derniereFasePhase = 0, indiceTabResultats = -1;

            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok061");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;

                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            indiceTabResultats++;
                            ResultatsELU CurrentResultat = result.resultatEcran1.ResultatsELU[indiceTabResultats];
                            // The butting side comes from the matching ELS entry, so the ELS
                            // synthesis must already be loaded; ChargeResultatsCombinaisons
                            // guarantees this by running the ELS readers first.
                            KReaAction.EnumCoteParoi currentCote = result.resultatEcran1.ResultatsELS[indiceTabResultats].coteButee;
                            Phase phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                            
                            k0Tools.ChargeResultatsELU_ChargeTableauxok061(br, phase, CurrentResultat, currentCote, 1, numPhase);
                            
                            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            {
                                phase = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                                CurrentResultat = result.resultatEcran2.ResultatsELU[indiceTabResultats];
                                currentCote = result.resultatEcran2.ResultatsELS[indiceTabResultats].coteButee;                                
                                // Screen 2 is read right after screen 1 of the same combination,
                                // with that screen's own phase and side.
                                k0Tools.ChargeResultatsELU_ChargeTableauxok061(br, phase, CurrentResultat, currentCote, 2, numPhase);
                            }
                        }

                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            // A text record spans two lines; phase and screen are taken from the
                            // first.
                            double[] buff1 = k0Tools.getNextArrayFromStreamReader(sr);

                            double[] buff2 = k0Tools.getNextArrayFromStreamReader(sr);

                        int numPhase = (int)buff1[0];
                        int numEcran = (int)buff1 [1];

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                List<ResultatsELU> listeResultatsELU = (numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU;
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }

                                // The cast requires a ResultatsELUMISS entry, which
                                // ChargeResultatsCombinaisonsELU creates for non-console screens.
                                k0Tools.Setok061LineToResultat(buff1, buff2, (ResultatsELUMISS)(listeResultatsELU[indiceTabResultats]));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads synthesis data from file.ok081 into ResultatsELUMEL entries; in binary mode,
        /// screen 2 follows screen 1 for each combination.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseELUMELD(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
        {
            int derniereFasePhase = 0, indiceTabResultats = -1;

            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok081");

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;
                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            ResultatsELU CurrentResultat;
                            Phase phase;
                            
                            indiceTabResultats++;
                            CurrentResultat = result.resultatEcran1.ResultatsELU[indiceTabResultats];
                            phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                            // Each call gets the screen's own copy of the parent phase and reads
                            // from where the previous call left the stream.
                            k0Tools.ChargeResultatsELU_ChargeTableauxok081(br, phase, CurrentResultat, 1, numPhase);

                            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            {
                                phase  = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                                CurrentResultat = result.resultatEcran2.ResultatsELU[indiceTabResultats];
                                k0Tools.ChargeResultatsELU_ChargeTableauxok081(br, phase, CurrentResultat, 2, numPhase);
                            }
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            // A text record spans four lines; phase and screen are taken from the
                            // first.
                            double[] buff1 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff2 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff3 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff4 = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = (int)buff1[0];
                            int numEcran = (int)buff1[1];

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                List<ResultatsELU> listeResultatsELU = (numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU;
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }
                                // The cast requires a ResultatsELUMEL entry, which is created only
                                // when the screen's phase is a console screen.
                                k0Tools.Setok081LineToResultat (buff1, buff2, buff3, buff4, (ResultatsELUMEL)(listeResultatsELU[indiceTabResultats]));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads synthesis data from file.ok071 into ResultatsELUMEL entries, with the same
        /// structure as the file.ok081 reader above.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseELUMELF(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons, Phase phaseMere)
        {
            int derniereFasePhase = 0, indiceTabResultats = -1;

            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok071");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;

                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            ResultatsELU CurrentResultat;
                            Phase phase;
                            
                            indiceTabResultats++;
                            CurrentResultat = result.resultatEcran1.ResultatsELU[indiceTabResultats];
                            phase = project.DonneesProjet1.Phasage.Phases[phaseMere.NumeroPhase];
                            // Binary order per combination: screen 1, then screen 2 in a
                            // DoubleEcran project.
                            k0Tools.ChargeResultatsELU_ChargeTableauxok071(br, phase, CurrentResultat, 1, numPhase);

                            if (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            {                                
                                phase = project.DonneesProjet2.Phasage.Phases[phaseMere.NumeroPhase];
                                CurrentResultat = result.resultatEcran2.ResultatsELU[indiceTabResultats];   
                                k0Tools.ChargeResultatsELU_ChargeTableauxok071(br, phase, CurrentResultat, 2, numPhase);
                            }
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            // Four lines per text record, with phase and screen on the first line.
                            double[] buff1 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff2 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff3 = k0Tools.getNextArrayFromStreamReader(sr);
                            double[] buff4 = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = (int)buff1[0];
                            int numEcran = (int)buff1[1];

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                List<ResultatsELU> listeResultatsELU = (numEcran == 1) ? result.resultatEcran1.ResultatsELU : result.resultatEcran2.ResultatsELU;
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }
                                // Same ResultatsELUMEL cast rule as for file.ok081.
                                k0Tools.Setok071LineToResultat (buff1, buff2, buff3, buff4, (ResultatsELUMEL)(listeResultatsELU[indiceTabResultats]));
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Loads ELS synthesis values from file.ok013 into the ELS entries created by
        /// ChargeResultatsCombinaisonsTableauxELS.
        /// </summary>
        private void ChargeResultatsCombinaisonsSyntheseELS(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok013");

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;
                // The running index goes up on each phase change in text mode, and by one per
                // combination in binary mode.
                int derniereFasePhase = 0, indiceTabResultats = -1;
                ResultatsELS resELS;
                if (estBinaire)
                {
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        bool isDouble = (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran);
                        // Binary reads follow the combination list: for each combination, screen 1
                        // then screen 2, each continuing from where the last read stopped.
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            indiceTabResultats++;
                            resELS = result.resultatEcran1.ResultatsELS[indiceTabResultats];
                            k0Tools.ReadBinaryPhaseok13(br, resELS, numPhase, 1, isDouble);

                            if (isDouble)
                            {
                                // With two walls the wall 2 ELS entries, as those of wall 1, come
                                // from ChargeResultatsCombinaisonsTableauxELS.
                                resELS = result.resultatEcran2.ResultatsELS[indiceTabResultats];
                                k0Tools.ReadBinaryPhaseok13(br, resELS, numPhase, 2, isDouble);
                            }
                        }
                    }
                    // Returning here keeps the text reader below from running on binary data.
                    return;
                }
 
                
                ms.Position = 0;

                using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                {
                    while (!sr.EndOfStream)
                    {
                        double[] buff1 = k0Tools.getNextArrayFromStreamReader(sr);

                        // Text lines carry phase and screen in columns 0 and 1; any screen other
                        // than 1 selects screen 2.
                        int numPhase = (int)buff1[0];
                        int numEcran = (int)buff1[1];

                        if (listePhasesCombinaisons.Contains(numPhase))
                        {
                            List<ResultatsELS> listeResultatsELS = (numEcran == 1) ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS;
                            // Entry k is the k-th distinct requested phase met in the file.
                            if (numPhase != derniereFasePhase)
                            {
                                indiceTabResultats++;
                                derniereFasePhase = numPhase;
                            }

                            resELS = listeResultatsELS[indiceTabResultats];
                            k0Tools.Setok013LineToResultat (buff1, resELS);

                        }
                    }

                } 
            }
        }
        
        /// <summary>
        /// Loads ELS anchor forces from file.ok015 into each entry's ResultatsEffortsAncrages.
        /// </summary>
        private void ChargeResultatsCombinaisonsAncragesELS(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok015");

            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                e.Extract(ms);
                ms.Position = 0;
                if (estBinaire)
                {
                    int numPhaseOk = -1;
                    using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                        bool isDouble = project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
                        // In binary mode each combination is read in list order; dico2 is null
                        // outside DoubleEcran.
                        foreach (int numPhase in listePhasesCombinaisons)
                        {
                            numPhaseOk++;
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dico1 = result.resultatEcran1.ResultatsELS[numPhaseOk].ResultatsEffortsAncrages;
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> dico2 = isDouble ? result.resultatEcran2.ResultatsELS[numPhaseOk].ResultatsEffortsAncrages : null;
                            k0Tools.ReadBinaryPhaseok1525(br, project, dico1, dico2, numPhase);
                        }
                    }
                }
                else
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        Char[] separators = new Char[] { ' ' };
                        int derniereFasePhase = 0, indiceTabResultats = -1;

                        // The anchor list from the project is built once and used to resolve the
                        // action on every line.
                        k0ListAncrageProjet listeAncrage = new k0ListAncrageProjet(project);

                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = System.Convert.ToInt32(buff[0]);

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                if (numPhase != derniereFasePhase)
                                {
                                    indiceTabResultats++;
                                    derniereFasePhase = numPhase;
                                }

                                int numEcran = System.Convert.ToInt32(buff[1]);
                                Tuple<KReaBusinessLibrary.Actions.KReaAction, ResultatsEffortsAncrage> tuple = k0Tools.GetResultatAncrageFromok015Line(buff, listeAncrage);

                                // Code 4 adds the same action and result to both screens.
                                if (numEcran == 4)
                                {
                                    result.resultatEcran1.ResultatsELS[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                    result.resultatEcran2.ResultatsELS[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                }
                                else
                                {
                                    // Otherwise the screen comes from the DonneesProjet that owns
                                    // the anchor action's phase.
                                    int numEcranAncrage = tuple.Item1.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(project.DonneesProjet1) ? 1 : 2;
                                    ((numEcranAncrage == 1) ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS)[indiceTabResultats].ResultatsEffortsAncrages.Add(tuple.Item1, tuple.Item2);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Detects the layout of the result files from the header of file.ok011, sets estBinaire
        /// for every later reader, and creates the ELS entries with their result lines. This step
        /// must run first in each load.
        /// </summary>
        private void ChargeResultatsCombinaisonsTableauxELS(ZipFile zip1, ResultatsCombinaisons result, List<int> listePhasesCombinaisons)
        {
            // Reset so that a previous load on the same instance cannot leave the binary flag set.
            estBinaire = false;
            ZipEntry e = zip1.FindFirst(item => item.FileName == "file.ok011");
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {                
                e.Extract(ms);
                ms.Position = 0;
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms, Encoding.Default, true))
                {
                    bool isDouble = (project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran);
                    // Lire signature  
                    br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                    // The header is a signature and a phase number, plus a screen and another
                    // phase number in a DoubleEcran project, then a line count and a phase number,
                    // all 16 bits. That is 8 bytes for one wall and 12 for two.
                    Int16 signature = br.ReadInt16();

                    Int16 numPhase = br.ReadInt16();
                    if (isDouble)
                    {
                        Int16 numEcran = br.ReadInt16();
                        numPhase = br.ReadInt16();
                    }

                    Int16 numLignes = br.ReadInt16();
                    numPhase = br.ReadInt16();

                    // The file is treated as binary only when the last two header values are 1 and
                    // 1; any other values leave the text branch below in charge.
                    if (numLignes == 1 && numPhase == 1)
                    {
                        // fichier binaire
                        estBinaire = true;
                        // The stream is not rewound, so the first ReadBinaryPhaseok11 call starts
                        // right after the header bytes. One entry per combination and screen is
                        // added in list order.
                        foreach (int numCombinaison in listePhasesCombinaisons)
                        {
                            result.resultatEcran1.ResultatsELS.Add(new ResultatsELS());
                            result.resultatEcran1.ResultatsELS[result.resultatEcran1.ResultatsELS.Count - 1].LignesResultats = k0Tools.ReadBinaryPhaseok11(br, numCombinaison, 1, isDouble);
                            if (isDouble)
                            {
                                result.resultatEcran2.ResultatsELS.Add(new ResultatsELS());
                                result.resultatEcran2.ResultatsELS[result.resultatEcran2.ResultatsELS.Count - 1].LignesResultats = k0Tools.ReadBinaryPhaseok11(br, numCombinaison, 2, isDouble);
                            }
                        }
                    }

                } // using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms, Encoding.Default, true))

                // The BinaryReader above left the MemoryStream open, so the text reader can start
                // again from its beginning.
                if (!estBinaire) // texte
                {
                    // Text mode rereads from the start, so the header bytes are parsed as ordinary
                    // lines.
                    ms.Position = 0;
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
                    {
                        int derniereFasePhase = 0, indiceTabResultats = -1;
                        // Placeholder only; it is replaced by the first entry added before any
                        // line is stored.
                        ResultatsELS resultatsELS = new ResultatsELS();
                        while (!sr.EndOfStream)
                        {
                            double[] buff = k0Tools.getNextArrayFromStreamReader(sr);

                            int numPhase = System.Convert.ToInt32(buff[0]);
                            int numEcran = System.Convert.ToInt32(buff[1]);

                            if (listePhasesCombinaisons.Contains(numPhase))
                            {
                                List<ResultatsELS> listeResultatsELS = (numEcran == 1) ? result.resultatEcran1.ResultatsELS : result.resultatEcran2.ResultatsELS;
                                // indiceTabResultats holds the last screen number here. Example:
                                // phase 12 screen 1 adds an entry to screen 1; phase 12 screen 2
                                // adds one to screen 2; phase 13 screen 1 adds a new one again.
                                if (numPhase != derniereFasePhase || (indiceTabResultats != numEcran && numEcran == 2))
                                {
                                    listeResultatsELS.Add(new ResultatsELS());
                                    resultatsELS = listeResultatsELS[listeResultatsELS.Count - 1];
                                    derniereFasePhase = numPhase;
                                    indiceTabResultats = numEcran;
                                }
                                // Builds a line from columns 4 to 23 and column 26; columns 2, 3,
                                // 24 and 25 are not used, and columns 9 and 10 are converted to
                                // integers.
                                resultatsELS.LignesResultats.Add (new LigneResultatsELS (buff[4],buff[5],buff[6],buff[7],buff[8],
							System.Convert.ToInt32(buff[9]),System.Convert.ToInt32(buff[10]),buff[11],buff[12],buff[13],buff[14],buff[15],buff[16],buff[17],
							buff[18],buff[19],buff[20],buff[21],buff[22],buff[23],buff[26]));
                            }

                        }

                    }
                }
            }
        }

        #endregion
    }
}
