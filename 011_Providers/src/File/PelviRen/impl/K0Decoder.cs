/*
 * Loads solver results from the project's result zip archive into the project's phases, for one
 * screen or, in double-screen projects, for two. ChargeResultatsProjet clears old results and then
 * runs the loaders in a fixed order: ELS tables first, then the ELU tables when ELU checks are
 * enabled, then the iteration counts. The ok011 loader has to come first, because it finds out
 * whether the archive holds binary or text tables and stores that in _estBinaire. The table
 * loaders that follow read that flag to choose their parser, and they write into ResultatsELS and
 * ResultatsELU objects that earlier loaders created. An exception anywhere ends the load with
 * false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading.Tasks;
using Ionic.Zip;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Serialization;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary;

namespace Providers.File.PelviRen.impl
{
    /// <summary>
    /// Permet la lecture des résultats (file.result) de K0
    /// Réciproque du K0Writer
    /// </summary>
    /// <remarks>
    /// !!! Erratum : Il y a des bogues dans K0 sur les rotations sur les résultats de moments, pensez à les refaire à la main si vous voulez comparer K0 et KRey !!!
    /// </remarks>
    class K0Decoder : IResultDecoder
    {
        /// <summary>
        /// Project being filled. It is set at the start of ChargeResultatsProjet, and every loader
        /// reads it instead of taking the project as a parameter, so no loader can run before that
        /// assignment.
        /// </summary>
        private KReaBusinessLibrary.Project _project;
        /// <summary>
        /// True when file.ok011 starts with the binary header. It is decided once in
        /// ChargeResultatsok011 and then read by the other table loaders, so every table of one
        /// archive is parsed in the same mode.
        /// </summary>
        private bool _estBinaire = false;
        /// <summary>
        /// Charge les resultats de K0 dans un projet
        /// </summary>
        /// <param name="projet">projet dans lequel on charge les résultats</param>
        public bool ChargeResultatsProjet(KReaBusinessLibrary.Project projet)
        {
            // Stored before anything else because every loader below works through _project.
            this._project = projet;
            try
            {
                // Each loader here returns true when it finishes. The chain therefore stops early
                // only through an exception, which the outer handlers turn into a false result.
                bool verif = false;
                //Classeur dans lequel le standard des résultats est exporté
                using (ZipFile resultZip = ZipFile.Read(_project.GetResultFilePath()))
                {
                    //Nettoyage des résultats
                    _project.ClearAllResults();

                    #region ok011
                    // Must run first. Besides loading the ELS lines it sets _estBinaire, and it
                    // creates any missing ResultatsELS objects, which ok013 and ok015 then
                    // dereference without null checks.
                    verif = ChargeResultatsok011(resultZip); //ELS
                    #endregion

                    #region diagPhasesOk013
                    // Fills the Butee values of the ResultatsELS objects created by ok011. In
                    // binary mode it also rewrites the AConverge flags as a running result over
                    // phases.
                    if (verif)//vérification des itérations et des butées à l'ELS
                        verif = ChargeResultatsok013(resultZip);
                    #endregion

                    #region ok015 (ELS, diagPhasesOk015)
                    // Adds anchor-force entries to the ELS dictionaries. A second entry for the
                    // same action in one phase makes Dictionary.Add throw, which fails the whole
                    // load.
                    if (verif)//vérification des efforts aux massifs d'ancrages 
                        verif = ChargeResultatsok015(resultZip);
                    #endregion

                    #region Charge résultats ELU
                    // ELU tables are read only when the project options ask for them. Inside the
                    // block, the synthesis tables come first because they create the ResultatsELU
                    // objects through GetOrInitULSResults, and the loaders after them write into
                    // those objects.
                    if (_project.ProjectOptions.EffectuerVerificationsELU)
                    {
                        try
                        {
                            #region okzELU
                            // Reads the ok061, ok081 and ok071 synthesis tables for every phase
                            // from 1 upwards, on both screens in double-screen projects.
                            if (verif)
                                verif = ChargeResultatsSyntheseELU(resultZip); //"file.ok061",//Tableau des synthèses à l'ELU //"file.ok071",//Tableau des synthèses à l'ELU phase n
                            #endregion

                            #region okELU
                            // Fills LignesResultats of the ELU results. ok021 below only
                            // overwrites lines by index, so it depends on this step having created
                            // them.
                            if (verif)
                                verif = ChargeResultatsElu(resultZip); //Tableau des résultats à l'ELU

                            #endregion

                            #region ok021
                            // Overwrites the existing ELU lines selected by the record's two index
                            // fields; it never adds lines.
                            if (verif)
                                verif = ChargeResultatsok021(resultZip); //Tableau des résultats à l'ELU
                            #endregion
                            #region ok023
                            // Sets the ELU Butee values and ratios per phase and screen on
                            // ResultatsELU objects that already exist.
                            if (verif)
                                verif = ChargeResultatsok023(resultZip);
                            #endregion
                            #region ok025
                            // Fills the ELU anchor-force dictionaries in the same way ok015 fills
                            // the ELS ones.
                            if (verif)
                                verif = ChargeResultatsok025(resultZip); //Tableau des efforts aux massifs à l'ELU
                            #endregion

                            #region ok027
                            // Adds the Kranz check lines, but only to phases whose ELU result is a
                            // ResultatsELUMISS.
                            if (verif)
                                verif = ChargeResultatsELUKRZ(resultZip); //Vérification charge de Kranz
                            #endregion

                            // Min and max are computed only after every ELU table has been
                            // written, because they summarise the loaded lines.
                            ChargeResultatsEluCalculMinMax(_project.DonneesProjet1);

                            // The second screen has its own phasage, so its min and max are
                            // computed separately.
                            if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                                ChargeResultatsEluCalculMinMax(_project.DonneesProjet2);

                            // Set only when the whole ELU block ran without NoELUResultException.
                            // ChargeResultatsInfos reads this flag to decide whether ELU iteration
                            // records apply.
                            _project.HasEluResults = true;
                        }
                        catch (NoELUResultException exc)
                        {
                            // A missing-ELU condition is logged but not rethrown. ELS results stay
                            // loaded, the partly filled ELU objects are dropped on both screens,
                            // and the load continues to the info file.
                            ExceptionManager.ManageException(exc, LogLevel.Error);
                            _project.DonneesProjet1.Phasage.Phases.ForEach(n => n.ResultatsELU = null);
                            if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                                _project.DonneesProjet2.Phasage.Phases.ForEach(n => n.ResultatsELU = null);
                            _project.HasEluResults = false;
                        }
                    }
                    #endregion      
                    // Iteration counts are read last. They overwrite AConverge flags that the
                    // binary ok013 reader set, and they need HasEluResults to be settled first.
                    if (verif)
                        verif = ChargeResultatsInfos(resultZip);
                }
                // This is false only when a loader returned false. The archive is disposed by the
                // using block before the method returns.
                return verif;
            }
            catch (System.NotFiniteNumberException e)
            {
                // Non-finite numbers are logged in the same way as any other failure. Results
                // written before the failure are not rolled back and stay in the project.
                ExceptionManager.ManageException(e, LogLevel.Error);
                return false;
            }
            catch (Exception e)
            {
                // Any other exception, such as a missing entry, a short stream or a duplicate
                // dictionary key, is logged at Error level and reported as false.
                ExceptionManager.ManageException(e, LogLevel.Error);
                return false;
            }
        }

        
        /// <summary>
        /// Returns the text of file.time decoded as Windows-1252. The empty catch swallows every
        /// exception during lookup, extraction or decoding, and the method then returns the empty
        /// string.
        /// </summary>
        private string ChargeDateCalcul(ZipFile zip1)
        {
            string date = string.Empty;
            try
            {
                ZipEntry result = zip1.FindFirst(item => item.FileName == "file.time");
                using (var stream = new System.IO.MemoryStream())
                {
                    result.Extract(stream);
                    stream.Position = 0;
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        date = sr.ReadToEnd();
                    }
                }
            }
            catch { }
            return date;
        }
        /// <summary>
        /// Reads file.info records made of a result type, a phase index and an iteration count.
        /// Type 1 sets the ELS count; other types raise the ELU and ELS counts when ELU results
        /// were loaded. Screen 2 then receives a copy of screen 1's values for the same phase
        /// index.
        /// </summary>
        private bool ChargeResultatsInfos(ZipFile zip1)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.info");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    while (!sr.EndOfStream)
                    {
                        // Each call returns the numbers of the next record as an array, which is
                        // indexed by position below.
                        var d = k0Tools.getNextArrayFromStreamReader(sr);
                        // An empty record is skipped so that the indexing below never touches an
                        // empty array.
                        if (d.Length == 0)
                            continue;
                        var typeResult = (int)d[0];
                        var iPhase = (int)d[1];
                        var nbIter = (int)d[2];
                        var donneesProjet = _project.DonneesProjet1;
                        // Records for phases that screen 1 does not have are ignored. Screen 2 is
                        // later indexed with the same value, without its own bound check.
                        if (iPhase >= donneesProjet.Phasage.Phases.Count)
                            continue;
                        var phase = donneesProjet.Phasage.Phases[iPhase];

                        if (typeResult == 1)
                        {
                            phase.ResultatsELS.NbIterations = nbIter;
                            // A phase has converged only with strictly fewer iterations than the
                            // per-phase limit: with a limit of 50, 49 iterations gives true and 50
                            // gives false.
                            phase.ResultatsELS.AConverge = nbIter < _project.ProjectOptions.NbIterationParPhase.Value;
                        }
                        else
                        {
                            // Non-ELS records are ignored unless the ELU block succeeded, since
                            // ResultatsELU may be null otherwise.
                            if (_project.HasEluResults)
                            {
                                // Counts only grow. If ELU held 15 and ELS held 12, a record of 20
                                // raises both to 20, while a record of 10 changes neither.
                                if (phase.ResultatsELU.NbIterations < nbIter)
                                    phase.ResultatsELU.NbIterations = nbIter;
                                if (phase.ResultatsELS.NbIterations < nbIter)
                                    phase.ResultatsELS.NbIterations = nbIter;

                                // Both flags are recomputed from the updated counts with the same
                                // strict comparison as the ELS branch.
                                phase.ResultatsELS.AConverge = phase.ResultatsELS.NbIterations < _project.ProjectOptions.NbIterationParPhase.Value;
                                phase.ResultatsELU.AConverge = phase.ResultatsELU.NbIterations < _project.ProjectOptions.NbIterationParPhase.Value;
                            }
                        }
                        // Screen 2 takes screen 1's counts and flags for this phase instead of
                        // having records of its own. ELU values are copied only when ELU checks
                        // are enabled and loaded.
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.NbIterations = phase.ResultatsELS.NbIterations;
                            _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.AConverge = phase.ResultatsELS.AConverge;
                            if (_project.ProjectOptions.EffectuerVerificationsELU && _project.HasEluResults)
                            {
                                _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELU.NbIterations = phase.ResultatsELU.NbIterations;
                                _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELU.AConverge = phase.ResultatsELU.AConverge;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Finds the archive's mode from the start of file.ok011, loads the ELS result lines of
        /// each phase in that mode, and then computes their min and max.
        /// </summary>
        private bool ChargeResultatsok011(ZipFile zip1)
        {
            // Reset so that the mode of a previous load cannot carry over into this one.
            _estBinaire = false;
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok011");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                //detection du mode binaire
                using (var br = new System.IO.BinaryReader(stream, Encoding.Default, true))
                {
                    // A double-screen file has 4 more header bytes before the two test values, so
                    // the peek offset depends on the project type.
                    var isDouble = _project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
                    // Skips 4 bytes, or 8 for double screen, and reads two Int16 values; the file
                    // counts as binary only when both equal 1. A stream too short for this makes
                    // ReadInt16 throw, and the load returns false.
                    br.BaseStream.Seek(4, System.IO.SeekOrigin.Current);
                    if (isDouble)
                        br.BaseStream.Seek(4, System.IO.SeekOrigin.Current);
                    short ecran = br.ReadInt16();
                    var egale1 = br.ReadInt16(); //ecran = 1, offset=3, egale1 = 4
                    // Rewinds so that the phase reader starts at byte 0, header included.
                    br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);

                    if (ecran == 1 && egale1 == 1)
                    {
                        _estBinaire = true;
                        // Phase 0 is skipped. Each phase is read for screen 1 and then for screen
                        // 2 from one sequential reader, so the order of the calls must match the
                        // file's layout.
                        for (int iPhase = 1; iPhase < _project.DonneesProjet1.Phasage.Phases.Count; iPhase++)
                        {
                            if (_project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS == null)
                                _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS = new ResultatsELS();
                            // The whole LignesResultats list of the phase is replaced by what the
                            // reader returns, not appended to.
                            _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS.LignesResultats =
                                k0Tools.ReadBinaryPhaseok11(br, iPhase, 1, isDouble);
                            if (isDouble)
                            {
                                if (_project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS == null)
                                    _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS = new ResultatsELS();
                                _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.LignesResultats =
                                    k0Tools.ReadBinaryPhaseok11(br, iPhase, 2, isDouble);
                            }
                        }                        
                    }
                }
                if (!_estBinaire)
                {
                    // The BinaryReader left the MemoryStream open. Position is reset on the same
                    // stream so that the text reader starts from the beginning.
                    stream.Position = 0;
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = k0Tools.getNextArrayFromStreamReader(sr);
                            // Text record fields 0 and 1 are the phase index and the screen
                            // number. Any screen number other than 1 selects DonneesProjet2.
                            int iPhase = Convert.ToInt32(data[0]);
                            int numeroEcran = Convert.ToInt32(data[1]);

                            // Rows whose phase index is at or beyond screen 1's count are dropped.
                            // Unlike binary mode, rows for phase 0 are kept.
                            if (iPhase < _project.DonneesProjet1.Phasage.Phases.Count)
                            {
                                ResultatsELS reselsPhase = numeroEcran == 1 ? _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS : _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS;
                                // The ResultatsELS object is created on the first row of a phase,
                                // so later rows of that phase append to the same object.
                                if (reselsPhase == null)
                                {
                                    if (numeroEcran == 1)
                                    {
                                        _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS = new ResultatsELS();
                                        reselsPhase = _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS;
                                    }
                                    else
                                    {
                                        _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS = new ResultatsELS();
                                        reselsPhase = _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS;
                                    }
                                }

                                // Fields 4 to 23 and field 26 feed the line, with fields 9 and 10
                                // converted to integers. Fields 2, 3, 24 and 25 are not read.
                                reselsPhase.LignesResultats.Add(new LigneResultatsELS(
                                    data[4], data[5], data[6], data[7], data[8], Convert.ToInt32(data[9]),
                                    Convert.ToInt32(data[10]), data[11], data[12], data[13], data[14],
                                    data[15], data[16], data[17], data[18], data[19], data[20], data[21],
                                    data[22], data[23], data[26]));
                            }
                        }
                    }
                }
            }
            // Min and max are computed per phase in parallel once either mode has filled the
            // lines. Phases without ResultatsELS are skipped by the null-conditional call.
            Parallel.ForEach(_project.DonneesProjet1.Phasage.Phases, iPhase => iPhase.ResultatsELS?.CalculeMinMax());
            if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                Parallel.ForEach(_project.DonneesProjet2.Phasage.Phases, iPhase => iPhase.ResultatsELS?.CalculeMinMax());

            return true;

        }

        /// <summary>
        /// Loads the ok013 Butee values per phase and screen. Binary reading is handed to
        /// ChargeResultatsok013Binary, and text records are parsed here.
        /// </summary>
        private bool ChargeResultatsok013(ZipFile zip1)
        {
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok013");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;

                // The mode comes from ok011; this file has no header check of its own.
                if (_estBinaire)
                {
                    using (var br = new System.IO.BinaryReader(stream))
                    {
                        ChargeResultatsok013Binary(br);
                    }
                }
                else
                {
                    stream.Position = 0;

                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = k0Tools.getNextArrayFromStreamReader(sr);
                            // Fields 0 and 1 are the phase index and the screen, and they are cast
                            // from the parsed numbers.
                            var iphase = (int)data[0];

                            // Any screen value other than 1 selects DonneesProjet2, and the phase
                            // index is then checked against that screen's own phase count.
                            var donneesProjet = (int)data[1] == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                            if (iphase >= donneesProjet.Phasage.Phases.Count)
                                continue;
                            var phase = donneesProjet.Phasage.Phases[iphase];
                            // Fields 2 to 7 go, in order, to the mobilised left and right, the
                            // mobilisable left and right, and the left and right ratios.
                            // ResultatsELS is dereferenced without a check, so the phase needs a
                            // row in ok011.
                            phase.ResultatsELS.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = data[2];
                            phase.ResultatsELS.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = data[3];

                            phase.ResultatsELS.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = data[4];
                            phase.ResultatsELS.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = data[5];

                            phase.ResultatsELS.RapportButeesCaracteristiquesGauche.Value = data[6];
                            phase.ResultatsELS.RapportButeesCaracteristiquesDroite.Value = data[7];
                            // Called after all six values of this record are stored, so it sees
                            // this record's values.
                            phase.ResultatsELS.ActualiseCoteButee(phase);
                        }

                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Reads each phase's ok013 block for screen 1 and then screen 2, and turns AConverge into
        /// a running AND over phases in order.
        /// </summary>
        private void ChargeResultatsok013Binary(System.IO.BinaryReader br)
        {
            var isDouble = _project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
            // After one phase on either screen reports no convergence, every later phase is
            // flagged as not converged. Phases 1 to 3 reading converged, not converged, converged
            // end up true, false, false.
            bool convergeAll = true;
            for (int iPhase = 1; iPhase < _project.DonneesProjet1.Phasage.Phases.Count; iPhase++)
            {
                k0Tools.ReadBinaryPhaseok13(br, _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS, iPhase, 1, isDouble);

                convergeAll = convergeAll && _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS.AConverge;
                _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS.AConverge = convergeAll;
                if (isDouble)
                {
                    // Screen 2's flag also includes screen 1's result for the same phase, because
                    // convergeAll has already absorbed it.
                    k0Tools.ReadBinaryPhaseok13(br, _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS, iPhase, 2, true);
                    convergeAll = convergeAll && _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.AConverge;
                    _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.AConverge = convergeAll;
                }
            }
        }
        /// <summary>
        /// Loads the ELS anchor forces from file.ok015 into each phase's ResultatsEffortsAncrages
        /// dictionary, in binary or text mode.
        /// </summary>
        private bool ChargeResultatsok015(ZipFile zip1)
        {
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok015");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;

                if (_estBinaire)
                {
                    bool isDouble = _project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
                    using (var br = new System.IO.BinaryReader(stream))
                    {
                        // Phase 0 is skipped. Each call consumes one phase's block for both
                        // screens.
                        for (int iPhase = 1; iPhase < _project.DonneesProjet1.Phasage.Phases.Count; iPhase++)
                        {
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> effortsMassifsPhaseCourante =
                                _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS.ResultatsEffortsAncrages;
                            // In single-screen projects the second dictionary is null, and the
                            // reader receives only screen 1's.
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> effortsMassifsPhaseCouranteDouble = (isDouble) ? _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.ResultatsEffortsAncrages : null;
                            k0Tools.ReadBinaryPhaseok1525(br, _project, effortsMassifsPhaseCourante,
                                effortsMassifsPhaseCouranteDouble, iPhase);
                        }
                    }
                    return true;
                }
                else
                {
                    // Built once per file and passed to GetResultatAncrageFromok015Line, which
                    // turns each text record into an action key and its result.
                    var k0Ancrages = new k0ListAncrageProjet(_project);
                    stream.Position = 0;
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = k0Tools.getNextArrayFromStreamReader(sr);

                            // Field 0 is the phase index and field 1 a table number that decides
                            // which screens receive the entry.
                            int iPhase = Convert.ToInt32(data[0]);
                            int iTableau = Convert.ToInt32(data[1]);
                            // Rows for phases that screen 1 does not have are ignored without
                            // being converted.
                            if (iPhase < _project.DonneesProjet1.Phasage.Phases.Count)
                            {
                                var res = k0Tools.GetResultatAncrageFromok015Line(data, k0Ancrages);
                                // Tables 4 and 7 are stored on both screens under the same action
                                // key and the same result object. Other tables go to the phasage
                                // that owns the action, at the same phase index.
                                if (iTableau == 4 || iTableau == 7)
                                {
                                    // Dictionary.Add throws on a key that is already present, so
                                    // two records for the same action in one phase end the load
                                    // with false.
                                    _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELS.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                                    _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELS.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                                }
                                else
                                    res.Item1.ParentPhase.ParentPhasage.Phases[iPhase].ResultatsELS.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Overwrites existing ELU result lines with ok021 values. It creates no lines, so
        /// ChargeResultatsElu must already have filled LignesResultats.
        /// </summary>
        private bool ChargeResultatsok021(ZipFile zip1)
        {
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok021");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                if (_estBinaire)
                {
                    using (var br = new System.IO.BinaryReader(stream))
                    {
                        // Seeks from the beginning past a 4-byte header, plus 4 more bytes in
                        // double-screen projects, as in the ok011 peek.
                        br.BaseStream.Seek(4, System.IO.SeekOrigin.Begin);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            br.BaseStream.Seek(4, System.IO.SeekOrigin.Current);


                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // Each record starts with four Int16 values: phase, screen, and the
                            // two indexes that pick the line.
                            int ip = br.ReadInt16();

                            short ie = br.ReadInt16();
                            short it = br.ReadInt16();
                            int i = br.ReadInt16();
                            // Two lines per value of it: it=1 with i=1 gives 0, it=1 with i=2
                            // gives 1, and it=3 with i=2 gives 5.
                            int k = (it - 1) * 2 + (i - 1);
                            var donneesProjet = ie == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                            // The phase index is checked against the chosen screen's phase count.
                            // An out-of-range phase jumps to the end of the stream, so every later
                            // record is ignored as well.
                            if (ip < donneesProjet.Phasage.Phases.Count)
                            {
                                if (!donneesProjet.Phasage.Phases[ip].EcranConsole)
                                {
                                    // Indexing throws when the ELU result has fewer lines than k,
                                    // which fails the whole load.
                                    var res = donneesProjet.Phasage.Phases[ip].ResultatsELU.LignesResultats[k];
                                    k0Tools.ReadBinaryLineToResultat(br, res);
                                }
                                else
                                {
                                    // Console phases have no line to fill, so 316 bytes are
                                    // skipped to keep the reader aligned with the next record
                                    // header.
                                    br.BaseStream.Seek(37 * 8 + 4 + 2 * 8, System.IO.SeekOrigin.Current);
                                }
                            }
                            else
                                br.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                            }
                    }
                }
                else
                {
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = k0Tools.getNextArrayFromStreamReader(sr);
                            int ip = Convert.ToInt32(data[0]);
                            int ie = Convert.ToInt32(data[1]);
                            // Same index rule as the binary branch, built from data[2] and
                            // data[3]. Here console and out-of-range rows are skipped one at a
                            // time instead of ending the read.
                            int k = Convert.ToInt32(data[2] - 1) * 2 + Convert.ToInt32(data[3] - 1);
                            var donneesProjet = ie == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                            if (ip < donneesProjet.Phasage.Phases.Count && !donneesProjet.Phasage.Phases[ip].EcranConsole)
                            {
                                var res = donneesProjet.Phasage.Phases[ip].ResultatsELU.LignesResultats[k];
                                k0Tools.Setok021LineToResultat(data, res);
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Loads the ELU Butee values and ratios from file.ok023 into existing ResultatsELU
        /// objects; none are created here.
        /// </summary>
        private bool ChargeResultatsok023(ZipFile zip1)
        {
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok023");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                if (_estBinaire)
                {
                    using (var br = new System.IO.BinaryReader(stream))
                    {
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // Each binary record is two Int16 values, phase and screen, followed
                            // by six doubles.
                            int iPhase = br.ReadInt16();
                            int iEcran = br.ReadInt16();
                            var donneesProjet = iEcran == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                            // An out-of-range phase, checked against the chosen screen, moves to
                            // the end of the stream and ends the loop.
                            if (iPhase < donneesProjet.Phasage.Phases.Count)
                            {
                                var phase = donneesProjet.Phasage.Phases[iPhase];
                                // Each value is rounded to two decimals, so 1.2367 is stored as
                                // 1.24. ResultatsELU must already exist, because nothing creates
                                // it here.
                                phase.ResultatsELU.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = Math.Round(br.ReadDouble(), 2);
                                phase.ResultatsELU.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = Math.Round(br.ReadDouble(), 2);
                                phase.ResultatsELU.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = Math.Round(br.ReadDouble(), 2);
                                phase.ResultatsELU.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = Math.Round(br.ReadDouble(), 2);

                                phase.ResultatsELU.RapportButeesCaracteristiquesGauche.Value = Math.Round(br.ReadDouble(), 2);
                                phase.ResultatsELU.RapportButeesCaracteristiquesDroite.Value = Math.Round(br.ReadDouble(), 2);
                                phase.ResultatsELU.ActualiseCoteButee(phase);//On l'actualise en fait juste pour vérifier que tout est au poil :)
                            }
                            else
                                br.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        }
                    }
                }
                else
                {
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {
                            var data = k0Tools.getNextArrayFromStreamReader(sr);
                            var iPhase = (int)data[0];
                            // Any screen value other than 1 selects DonneesProjet2.
                            var donneesProjet = (int)data[1] == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                            if (iPhase < donneesProjet.Phasage.Phases.Count)
                            {
                                var phase = donneesProjet.Phasage.Phases[iPhase];
                                // The whole text row goes to Setok023LineToResultat. Out-of-range
                                // rows are skipped one at a time.
                                k0Tools.Setok023LineToResultat(data, phase.ResultatsELU);
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Reads the file.ok065 entry and fills the ELU anchor-force dictionaries in the same way
        /// ok015 fills the ELS ones.
        /// </summary>
        private bool ChargeResultatsok025(ZipFile zip1)
        {
            ZipEntry result = zip1.FindFirst(item => item.FileName == "file.ok065");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                var k0Ancrages = new k0ListAncrageProjet(_project);
                if (_estBinaire)
                {
                    using (var br = new System.IO.BinaryReader(stream))
                    {
                        bool isDouble = _project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
                        // One block per phase from 1, covering screen 1 and, in double-screen
                        // projects, screen 2's ELU dictionary.
                        for (int iPhase = 1; iPhase < _project.DonneesProjet1.Phasage.Phases.Count; iPhase++)
                        {
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> effortsMassifsPhaseCourante =
                                _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELU.ResultatsEffortsAncrages;
                            SerializableDictionary<KReaAction, ResultatsEffortsAncrage> effortsMassifsPhaseCouranteDouble = (isDouble) ? _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELU.ResultatsEffortsAncrages : null;
                            k0Tools.ReadBinaryPhaseok1525(br, _project, effortsMassifsPhaseCourante,
                                effortsMassifsPhaseCouranteDouble, iPhase);
                        }
                    }
                    return true;
                }
                else
                {
                    using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                    {
                        while (!sr.EndOfStream)
                        {

                            var data = k0Tools.getNextArrayFromStreamReader(sr);

                            int iPhase = Convert.ToInt32(data[0]);
                            int iTableau = Convert.ToInt32(data[1]);
                            if (iPhase < _project.DonneesProjet1.Phasage.Phases.Count)
                            {
                                var res = k0Tools.GetResultatAncrageFromok015Line(data, k0Ancrages);
                                // Only table 4 is shared by both screens here. Table 7, which
                                // ok015 shares, goes to the action's own phasage like every other
                                // table.
                                if (iTableau == 4)
                                {
                                    _project.DonneesProjet1.Phasage.Phases[iPhase].ResultatsELU.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                                    _project.DonneesProjet2.Phasage.Phases[iPhase].ResultatsELU.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                                }
                                else
                                    res.Item1.ParentPhase.ParentPhasage.Phases[iPhase].ResultatsELU.ResultatsEffortsAncrages.Add(res.Item1, res.Item2);
                            }
                        }
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Reads file.ok061 in order: for each phase from 1 below nbPhases, screen 1's block and
        /// then screen 2's. The phase's ELS coteButee is passed along, so ELS results must already
        /// be loaded.
        /// </summary>
        private void Read061Binary(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok061");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var br = new BinaryReader(stream))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        // GetOrInitULSResults creates the ELU object here when needed, choosing
                        // MEL or MISS from EcranConsole.
                        k0Tools.ChargeResultatsELU_ChargeTableauxok061(br, phase, GetOrInitULSResults(phase), phase.ResultatsELS.coteButee, 1, phase.NumeroPhase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            k0Tools.ChargeResultatsELU_ChargeTableauxok061(br, phase, GetOrInitULSResults(phase), phase.ResultatsELS.coteButee, 2, phase.NumeroPhase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads file.ok071 with the same phase and screen order as the ok061 reader, creating ELU
        /// objects as needed.
        /// </summary>
        private void Read071Binary(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok071");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var br = new BinaryReader(stream))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        k0Tools.ChargeResultatsELU_ChargeTableauxok071(br, phase, GetOrInitULSResults(phase), 1, phase.NumeroPhase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            k0Tools.ChargeResultatsELU_ChargeTableauxok071(br, phase, GetOrInitULSResults(phase), 2, phase.NumeroPhase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads file.ok081 with the same phase and screen order, creating ELU objects as needed.
        /// </summary>
        private void Read081Binary(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok081");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var br = new BinaryReader(stream))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        k0Tools.ChargeResultatsELU_ChargeTableauxok081(br, phase, GetOrInitULSResults(phase), 1, phase.NumeroPhase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            k0Tools.ChargeResultatsELU_ChargeTableauxok081(br, phase, GetOrInitULSResults(phase), 2,
                                phase.NumeroPhase);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Text version of the ok061 reader. Each per-phase reader consumes its fixed number of
        /// lines whether it loads them or skips them, which keeps the phase blocks aligned.
        /// </summary>
        private void Read061Ascii(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok061");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var sr = new StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        ChargeResultatsELU_ChargeTableauxok061(sr, phase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            ChargeResultatsELU_ChargeTableauxok061(sr, phase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text version of the ok071 reader, four lines per phase and screen.
        /// </summary>
        private void Read071Ascii(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok071");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var sr = new StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        ChargeResultatsELU_ChargeTableauxok071(sr, phase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            ChargeResultatsELU_ChargeTableauxok071(sr, phase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text version of the ok081 reader, four lines per phase and screen.
        /// </summary>
        private void Read081Ascii(ZipFile zip1, int nbPhases)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok081");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var sr = new StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    for (int iPhase = 1; iPhase < nbPhases; iPhase++)
                    {
                        var phase = _project.DonneesProjet1.Phasage.Phases[iPhase];
                        ChargeResultatsELU_ChargeTableauxok081(sr, phase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                        {
                            phase = _project.DonneesProjet2.Phasage.Phases[iPhase];
                            ChargeResultatsELU_ChargeTableauxok081(sr, phase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the ELU synthesis tables in the order ok061, ok081, ok071. The text ok071 reader
        /// checks VerifDefButMEL.MethodeDReussie, so it sees whatever the ok081 pass left in that
        /// field.
        /// </summary>
        private bool ChargeResultatsSyntheseELU(ZipFile zip1)
        {
            // The phase count is taken from screen 1 and is used to index screen 2 as well.
            var nbPhases = _project.DonneesProjet1.Phasage.Phases.Count;
            if (_estBinaire)
            {
                Read061Binary(zip1, nbPhases);
                Read081Binary(zip1, nbPhases);
                Read071Binary(zip1, nbPhases);
            }
            else
            {
                Read061Ascii(zip1, nbPhases);
                Read081Ascii(zip1, nbPhases);
                Read071Ascii(zip1, nbPhases);
            }
            return true;
        }

        /// <summary>
        /// Loads the Kranz check lines from file.okz01, in binary or text mode, into
        /// ResultatsELUMISS results.
        /// </summary>
        private bool ChargeResultatsELUKRZ(ZipFile zip1)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.okz01");
            using (var stream = new MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                if (_estBinaire)
                {
                    using (var br = new BinaryReader(stream))
                    {
                        while (br.BaseStream.Position < br.BaseStream.Length)
                        {
                            // Each record header is four Int16 values: phase, screen, side (1 is
                            // Gauche, anything else Droite), and the number of situation blocks
                            // that follow.
                            int numeroPhase = br.ReadInt16();
                            int numeroDEcran = br.ReadInt16();
                            int numCote = br.ReadInt16();
                            int nbSit = br.ReadInt16();
                            // A phase at or beyond screen 1's count jumps to the end and ends the
                            // loop. With zero situations, the record has nothing more to read.
                            if (numeroPhase < _project.DonneesProjet1.Phasage.Phases.Count)
                            {
                                if (nbSit > 0)
                                {
                                    var donneesProjet = numeroDEcran == 1 ? _project.DonneesProjet1 : _project.DonneesProjet2;
                                    var phase = donneesProjet.Phasage.Phases[numeroPhase];
                                    // Only MISS results take the Kranz lines, and the type test
                                    // also fails when ResultatsELU is null.
                                    if (phase.ResultatsELU is ResultatsELUMISS resultat)
                                    {
                                        if (resultat.VerifBilanKranz.LignesVerifBilanKranz == null)
                                            resultat.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                                        // The side is rewritten on every record, so the last
                                        // record of a phase decides coteMassif, while lines from
                                        // all its records accumulate.
                                        resultat.VerifBilanKranz.coteMassif = (numCote == 1) ? KReaAction.EnumCoteParoi.Gauche : KReaAction.EnumCoteParoi.Droite;
                                        LoadKranzSituationResults(nbSit, br, phase, resultat);
                                    }
                                    else
                                    {
                                        // On desincremente pour eviter le mauvais placemetn du buffer pour la lecture du ok061
                                        br.BaseStream.Seek(37 * 4, System.IO.SeekOrigin.Current);
                                    }
                                }
                            }
                            else
                                br.BaseStream.Seek(0, System.IO.SeekOrigin.End);
                        }
                    }
                }
                else //lecture de fichier texte
                {
                    // The text parser takes the stream at position 0.
                    ChargeResultatsEluKrzText(stream);
                }
            }
            return true;
        }

        /// <summary>
        /// Text records need at least 22 fields. Console phases and non-MISS results are skipped,
        /// and each accepted record adds one line.
        /// </summary>
        private void ChargeResultatsEluKrzText(System.IO.MemoryStream ms)
        {
            using (var sr = new System.IO.StreamReader(ms, Encoding.GetEncoding("Windows-1252")))
            {
                while (!sr.EndOfStream)
                {
                    var data = k0Tools.getNextArrayFromStreamReader(sr);
                    var iPhase = (int)data[0];

                    // Any screen value other than 1 selects DonneesProjet2, and the phase index is
                    // checked against that screen.
                    var donneesProjet = ((int)data[1] == 1) ? _project.DonneesProjet1 : _project.DonneesProjet2;
                    if (iPhase >= donneesProjet.Phasage.Phases.Count)
                        continue;
                    var phase = donneesProjet.Phasage.Phases[iPhase];
                    if (data.Length >= 22 && !phase.EcranConsole
                        && phase.ResultatsELU is ResultatsELUMISS resultat)
                    {
                        if (resultat.VerifBilanKranz.LignesVerifBilanKranz == null)
                            resultat.VerifBilanKranz.LignesVerifBilanKranz = new List<LigneVerifBilanKranz>();
                        // The side is read from data[2] with the same rule as in binary mode: 1 is
                        // Gauche, anything else Droite.
                        resultat.VerifBilanKranz.coteMassif = (data[2] == 1) ? KReaAction.EnumCoteParoi.Gauche : KReaAction.EnumCoteParoi.Droite;
                        var r = new LigneVerifBilanKranz();
                        k0Tools.ChargeResultatsELUKRZ(r, data);
                        resultat.VerifBilanKranz.LignesVerifBilanKranz.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// Reads nSit situation blocks, each an Int16 id, 4 skipped bytes and one line. Every block
        /// is consumed, but only those whose id equals the phase's NumeroPhase are kept: ids 3, 4,
        /// 3 for phase 3 keep the first and the third.
        /// </summary>
        private static void LoadKranzSituationResults(int nSit, System.IO.BinaryReader br, Phase phase, ResultatsELUMISS resultats)
        {
            for (int iiSit = 0; iiSit < nSit; iiSit++)
            {
                var situation_id = br.ReadInt16(); //d'après k2generik, on refait l'opération 
                br.BaseStream.Seek(2 * 2, System.IO.SeekOrigin.Current);

                var krz = new LigneVerifBilanKranz();
                k0Tools.ReadBinaryLineELUKRZ(br, krz);
                if (situation_id == phase.NumeroPhase)
                    resultats.VerifBilanKranz.LignesVerifBilanKranz.Add(krz);
            }
        }

        /// <summary>
        /// Each phase owns two lines in the ok061 text file, and console phases skip them. For
        /// other phases, a result that is not MEL is cast to MISS, takes the ELS coteButee, and
        /// then receives both lines.
        /// </summary>
        private void ChargeResultatsELU_ChargeTableauxok061(StreamReader sr, Phase iPhase)
        {
            var offset = 2;
            if (iPhase.EcranConsole)
            {
                k0Tools.skipLineOnStreamReader(sr, offset);
                return;
            }
            var dd = k0Tools.getNextArrayFromStreamReader(sr); //9 efforts
            var ciu = k0Tools.getNextArrayFromStreamReader(sr); //1 etape

            var resultatELU = GetOrInitULSResults(iPhase);
            // The cast holds when GetOrInitULSResults created the object, because non-console
            // phases get ResultatsELUMISS.
            if (!(resultatELU is ResultatsELUMEL))
            {
                var resultatELUMISS = (ResultatsELUMISS)resultatELU;
                resultatELUMISS.coteButee = iPhase.ResultatsELS.coteButee;
                k0Tools.Setok061LineToResultat(dd, ciu, resultatELUMISS);
            }
        }


        /// <summary>
        /// Each phase owns four lines in the ok071 text file, which are loaded or skipped according
        /// to the rule below.
        /// </summary>
        private void ChargeResultatsELU_ChargeTableauxok071(StreamReader sr, Phase iPhase)
        {
            var offset = 4;
            // GetActionMEL may return null, in which case method D does not apply.
            var coefMel = iPhase.GetActionMEL();
            var resultatELU = GetOrInitULSResults(iPhase);

            bool verificationMurs = coefMel != null && coefMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD;
            // For MEL results, method D counts only when MethodeDReussie is set; other result
            // types keep the plain method-D test.
            if (verificationMurs && resultatELU is ResultatsELUMEL)
                verificationMurs = ((ResultatsELUMEL)resultatELU).VerifDefButMEL.MethodeDReussie;
            // The lines are consumed only for a console screen whose MEL computation is not method D
            // or whose method D failed. Every other phase skips its 4 lines.
            if (verificationMurs || !iPhase.EcranConsole)
            {
                k0Tools.skipLineOnStreamReader(sr, offset);
                return;
            }
            // Four lines in order: one for the wall, two soil lines and one step line, passed
            // together to Setok071LineToResultat.
            var mur = k0Tools.getNextArrayFromStreamReader(sr); //mur
            var sol1 = k0Tools.getNextArrayFromStreamReader(sr);//9 efforts
            var sol2 = k0Tools.getNextArrayFromStreamReader(sr); //9 efforts
            var ciu = k0Tools.getNextArrayFromStreamReader(sr); //1 etape

            k0Tools.Setok071LineToResultat(mur, sol1, sol2, ciu, (ResultatsELUMEL)resultatELU);
        }

        /// <summary>
        /// Each phase owns four lines in the ok081 text file, loaded only for console phases using
        /// method D.
        /// </summary>
        private void ChargeResultatsELU_ChargeTableauxok081(StreamReader sr, Phase iPhase)
        {
            var coefMel = iPhase.GetActionMEL();
            var verificationMurs = coefMel != null && coefMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD;

            // ok081 is the counterpart of ok071. It loads only console screens whose MEL is
            // method D, so the two files cover each other for MEL phases without overlapping. The
            // cast below relies on EcranConsole having produced a MEL result.
            if (!iPhase.EcranConsole || !verificationMurs)
            {
                k0Tools.skipLineOnStreamReader(sr, 4);
                return;
            }
            // GetOrInitULSResults gives console phases a ResultatsELUMEL, so the cast holds when
            // the object was created there.
            var resultat = (ResultatsELUMEL)GetOrInitULSResults(iPhase);
            var mur = k0Tools.getNextArrayFromStreamReader(sr); //mur
            var sol = k0Tools.getNextArrayFromStreamReader(sr);
            var sol2 = k0Tools.getNextArrayFromStreamReader(sr);//9 efforts
            var ciu = k0Tools.getNextArrayFromStreamReader(sr); //1 etape

            k0Tools.Setok081LineToResultat(mur, sol, sol2, ciu, resultat);
        }

        /// <summary>
        /// Loads the ELU result lines. Binary mode reads each phase and screen through k0Tools;
        /// text mode reads ok062, ok072 and ok082 in turn, each covering a different group of
        /// phases.
        /// </summary>
        private bool ChargeResultatsElu(ZipFile zip1)
        {
            if (_estBinaire)
            {
                bool isDouble = _project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran;
                // Phase 0 is skipped, and screen 2 is read right after screen 1 for each phase.
                for (int iPhase = 1; iPhase < _project.DonneesProjet1.Phasage.Phases.Count; iPhase++)
                {
                    ChargeResultatsEluPhase(zip1, iPhase, 1, isDouble);
                    if (isDouble)
                        ChargeResultatsEluPhase(zip1, iPhase, 2, true);
                }
            }
            else
            {
                Read062Ascii(zip1);
                Read072Ascii(zip1);
                Read082Ascii(zip1);
            }
            return true;
        }

        /// <summary>
        /// Picks the phase of the requested screen, makes sure its ELU object exists, and passes
        /// the console and MEL flags to the binary reader.
        /// </summary>
        private void ChargeResultatsEluPhase(ZipFile zip1, int numPhase, int numEcran, bool isDouble)
        {
            var phase = (numEcran == 1) ? _project.DonneesProjet1.Phasage.Phases[numPhase] : _project.DonneesProjet2.Phasage.Phases[numPhase];
            var resultatELU = GetOrInitULSResults(phase);
            bool isMelStored = false;
            if (phase.EcranConsole)
            {
                var coefMel = phase.GetActionMEL();
                var resMel = (ResultatsELUMEL)resultatELU;
                // True only for a console phase whose MEL uses method D and whose method D
                // succeeded; every other phase passes false.
                isMelStored = coefMel != null && coefMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD && resMel.VerifDefButMEL.MethodeDReussie;
            }
            k0Tools.ChargeBinaryResultatsELUPhase(zip1, numPhase, numEcran, resultatELU, phase.EcranConsole,
                isMelStored, isDouble);
        }

        /// <summary>
        /// Runs per phase in parallel, each iteration touching only its own phase's results. Phase
        /// 0 is excluded, and null ELU results are skipped.
        /// </summary>
        private static void ChargeResultatsEluCalculMinMax(DonneesProjet donneesProjet)
        {
            Parallel.ForEach(donneesProjet.Phasage.Phases, (iPhase) =>
            {
                if (iPhase.NumeroPhase > 0)
                {
                    iPhase.ResultatsELU?.CalculeMinMax();
                    // Called after CalculeMinMax on the same object, in that order.
                    iPhase.ResultatsELU?.UpdateMinMaxValeurCalcul();
                }
            });

        }

        /// <summary>
        /// Creates ResultatsELU lazily: console phases get ResultatsELUMEL and others
        /// ResultatsELUMISS. An existing object is returned whatever its type, so the casts
        /// elsewhere rely on this rule or on one that matches it.
        /// </summary>
        private ResultatsELU GetOrInitULSResults(Phase phase)
        {
            var result = phase.ResultatsELU;
            if (result == null)
            {
                if (phase.EcranConsole)
                    phase.ResultatsELU = new ResultatsELUMEL();
                else
                    phase.ResultatsELU = new ResultatsELUMISS();
                result = phase.ResultatsELU;
            }

            return result;
        }
        /// <summary>
        /// ok062 holds one table per phase number above 0, for screen 1 and then screen 2.
        /// chargeMiss is true, so only non-console phases keep their rows.
        /// </summary>
        private void Read062Ascii(ZipFile zip1)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok062");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;

                using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    // Screen 2's phase is found by NumeroPhase, so both phasages must number their
                    // phases the same way.
                    foreach (var phase in _project.DonneesProjet1.Phasage.Phases)
                    {
                        if (phase.NumeroPhase == 0)
                            continue;
                        ChargeResultatsELU_ChargeTableauxPhase(sr, phase, true, false);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            ChargeResultatsELU_ChargeTableauxPhase(
                                sr, _project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase], true, false);
                    }
                }
            }
        }

        /// <summary>
        /// ok072 holds one table per phase and screen in the same order as ok062.
        /// ChargeResultatsElumeld decides which phases keep their rows.
        /// </summary>
        private void Read072Ascii(ZipFile zip1)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok072");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;

                using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    foreach (var phase in _project.DonneesProjet1.Phasage.Phases)
                    {
                        if (phase.NumeroPhase == 0)
                            continue;
                        ChargeResultatsElumeld(sr, phase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            ChargeResultatsElumeld(sr, _project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase]);
                    }
                }
            }
        }

        /// <summary>
        /// ok082 uses the same table order. ChargeResultatsElumelf keeps rows only for console
        /// phases with a successful method D.
        /// </summary>
        private void Read082Ascii(ZipFile zip1)
        {
            var result = zip1.FindFirst(item => item.FileName == "file.ok082");
            using (var stream = new System.IO.MemoryStream())
            {
                result.Extract(stream);
                stream.Position = 0;
                using (var sr = new System.IO.StreamReader(stream, Encoding.GetEncoding("Windows-1252")))
                {
                    foreach (var phase in _project.DonneesProjet1.Phasage.Phases)
                    {
                        if (phase.NumeroPhase == 0)
                            continue;
                        ChargeResultatsElumelf(sr, phase);
                        if (_project.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran)
                            ChargeResultatsElumelf(sr, _project.DonneesProjet2.Phasage.Phases[phase.NumeroPhase]);
                    }
                }
            }
        }

        /// <summary>
        /// skip is true unless the phase is a console phase with a successful method D, so those
        /// are the only phases that keep rows from this file.
        /// </summary>
        private void ChargeResultatsElumelf(StreamReader sr, Phase iPhase)
        {
            bool verificationMurss;
            if (iPhase.EcranConsole)
            {
                var coefMel = iPhase.GetActionMEL();
                var resultatMel = (ResultatsELUMEL)GetOrInitULSResults(iPhase);
                verificationMurss = !(coefMel != null && coefMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD && resultatMel.VerifDefButMEL.MethodeDReussie);
            }
            else
                verificationMurss = true;
            ChargeResultatsELU_ChargeTableauxPhase(sr, iPhase, false, verificationMurss);
        }

        /// <summary>
        /// Non-console phases always skip here, since their MISS rows come from ok062.
        /// </summary>
        private void ChargeResultatsElumeld(StreamReader sr, Phase iPhase)
        {
            bool verificationMurss;
            if (iPhase.EcranConsole)
            {
                var coefMel = iPhase.GetActionMEL();
                var resultatMel = (ResultatsELUMEL)GetOrInitULSResults(iPhase);
                // The mirror of ChargeResultatsElumelf, which negates this. ok072 loads console
                // phases without a successful method D, and ok082 loads those with one.
                verificationMurss = (coefMel != null && coefMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD && resultatMel.VerifDefButMEL.MethodeDReussie);
            }
            else
                verificationMurss = true;
            ChargeResultatsELU_ChargeTableauxPhase(sr, iPhase, false, verificationMurss);
        }

        /// <summary>
        /// Reads one table: a header line whose field 1 is the row count, then that many rows. Rows
        /// are skipped when skipPhase is set or when the phase kind does not match chargeMiss.
        /// Skipped or not, every row is consumed, so the next header lines up.
        /// </summary>
        private void ChargeResultatsELU_ChargeTableauxPhase(StreamReader sr, Phase iPhase, bool chargeMiss, bool skipPhase)
        {
            var tableau = k0Tools.getNextArrayFromStreamReader(sr);
            var ilig = (int)tableau[1];
            // With a console phase in ok062 (chargeMiss true) and a row count of 12, all 12 rows
            // are skipped.
            if (skipPhase || (iPhase.EcranConsole && chargeMiss) ||
                (!iPhase.EcranConsole && !chargeMiss))
            {
                k0Tools.skipLineOnStreamReader(sr, ilig);
                return;
            }
            for (int i = 0; i < ilig; i++)
            {
                tableau = k0Tools.getNextArrayFromStreamReader(sr);
                // Rows are appended to any lines already present. Console phases use the MEL row
                // parser and the others the ok062 parser.
                GetOrInitULSResults(iPhase).LignesResultats.Add(iPhase.EcranConsole ? k0Tools.Getok0782LineToResultat(tableau) : k0Tools.Getok062LineToResultat(tableau));
            }
        }

    }
}
