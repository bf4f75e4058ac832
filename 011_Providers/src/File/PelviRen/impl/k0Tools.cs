/*
 * Static helpers that copy results written by a solver into the KRea result objects. They handle
 * two forms of input: binary records read with a BinaryReader at computed offsets, and
 * space-separated text lines that getNextArrayFromStreamReader turns into double arrays, which the
 * Set/Get methods then map by column index. The binary phase readers find a record from the
 * 1-based phase number, the 1-based screen number and whether the project has two screens, and
 * some of them check the stored phase and screen identifiers and throw on a mismatch. Every double
 * read from a binary record is rounded to two decimals. Two MEL loaders depend on each other: the
 * ok071 loader skips its work when MethodeDReussie, which only the ok081 loader sets, is already
 * true, so ok081 must be loaded first for that skip to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Ionic.Zip;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Actions;
using System.Globalization;
using KReaBusinessLibrary.Serialization;
using KReaBusinessLibrary.DonneesInitiales;

namespace Providers.File.PelviRen.impl
{
    /// <summary>
    /// Holds no state: each method works only on its arguments. A line reader therefore relies on
    /// the caller to leave the reader positioned on the record body, or to pass an explicit atPos.
    /// </summary>
    static class k0Tools
    {
        /// <summary>
        /// Returns the ELS lines of one screen for one phase. The data starts with a skipped 2-byte
        /// field, then the line count of screen 1 and, in double-screen files, another 2-byte field
        /// and the count of screen 2. The records follow, grouped by phase, with all of screen 1
        /// before screen 2. Throws if any record header names a different phase or screen.
        /// </summary>
        internal static List<LigneResultatsELS> ReadBinaryPhaseok11(BinaryReader b, int numPhase, int numEcran, bool isDoubleEcran)
        {
            List<LigneResultatsELS> toRet = new List<LigneResultatsELS>();
            // After the count is read the reader sits at byte 4, or at byte 8 in double-screen
            // files. The record offset below is applied from there with SeekOrigin.Current, so the
            // header is never counted in offsetLine.
            b.BaseStream.Seek(2, SeekOrigin.Begin);
            int nbEcran1 = b.ReadInt16();
            int nbEcran2 = 0;
            if (isDoubleEcran)
            {
                b.BaseStream.Seek(2, SeekOrigin.Current);
                nbEcran2 = b.ReadInt16();
            }
            // Each record takes 324 bytes: the 4-byte phase/screen header read in the loop, the
            // 176 bytes consumed by ReadBinaryLineok011, and the 144 reserved bytes skipped at the
            // end of the loop. Changing any of those reads means changing this size too.
            long sizeLine = 36 * 9;
            // Worked example: with n1=10, n2=8, phase 2 and screen 2, the offset is
            // (10*324+8*324)*1 + 1*10*324 = 5832+3240 = 9072 bytes past the header. Phase 1,
            // screen 1 gives 0. Single-screen files have n2=0, so each phase spans exactly n1
            // records.
            long offsetLine = (nbEcran1 * sizeLine + nbEcran2 * sizeLine) * (numPhase - 1) + (numEcran - 1) * nbEcran1 * sizeLine;
            b.BaseStream.Seek(offsetLine, SeekOrigin.Current);
            int supposedNumEcran = 0;
            // The loop count is the requested screen's own count. A count of zero returns an empty
            // list without reading any record.
            for (int i = 0, nb = (numEcran == 1 ? nbEcran1 : nbEcran2); i < nb; i++)
            {
                Int16 phase = b.ReadInt16();
                supposedNumEcran = b.ReadInt16();
                // A mismatch means the computed offset or the assumed record size does not fit the
                // data. The method throws instead of returning lines that belong to another phase
                // or screen.
                if (phase != numPhase || supposedNumEcran != numEcran)
                    throw new Exception("Erreur lecture résultat ok11");
                toRet.Add(ReadBinaryLineok011(b));
                // Skipping the reserved tail leaves the reader on the next record's header, which
                // the next pass of the loop reads.
                b.BaseStream.Seek(16 * 9, SeekOrigin.Current); //reserved
            }
            return toRet;

        }

        /// <summary>
        /// Reads one ELS line body, without its phase/screen header. Any atPos other than -1 is
        /// first sought from the start of the stream; otherwise reading goes on from the current
        /// position. It consumes 176 bytes and stops just before the 144-byte reserved block, which
        /// the caller skips. Math.Round(x, 2) uses its default to-even midpoint rule, so an exact
        /// 0.125 becomes 0.12.
        /// </summary>
        internal static LigneResultatsELS ReadBinaryLineok011(BinaryReader b,long atPos = -1)
        {
            if (atPos != -1)
                b.BaseStream.Seek(atPos, SeekOrigin.Begin);
            b.ReadInt16(); //ntsen
            b.ReadInt16(); //ntape
            double x = Math.Round(b.ReadDouble(), 2);
            double y = Math.Round(b.ReadDouble(), 2);
            double z = Math.Round(b.ReadDouble(), 2);
            double a = Math.Round(b.ReadDouble(), 2);
            double b1 = Math.Round(b.ReadDouble(), 2);
            // c and d are 16-bit values read between the two runs of doubles. They go to the
            // constructor in the same slot order as in the record.
            var c = b.ReadInt16();
            var d = b.ReadInt16();
            double e = Math.Round(b.ReadDouble(), 2);
            double f = Math.Round(b.ReadDouble(), 2);
            double g = Math.Round(b.ReadDouble(), 2);
            double h = Math.Round(b.ReadDouble(), 2);
            double i = Math.Round(b.ReadDouble(), 2);
            double j = Math.Round(b.ReadDouble(), 2);
            double k = Math.Round(b.ReadDouble(), 2);
            double l = Math.Round(b.ReadDouble(), 2);
            double m = Math.Round(b.ReadDouble(), 2);
            double n = Math.Round(b.ReadDouble(), 2);
            double o = Math.Round(b.ReadDouble(), 2);
            double p = Math.Round(b.ReadDouble(), 2);
            double q = Math.Round(b.ReadDouble(), 2);
            // The body so far is 4+40+4+104 = 152 bytes. After this 16-byte skip, r is read from
            // bytes 168 to 175, which ends the 176-byte body.
            b.BaseStream.Seek(16,SeekOrigin.Current); //reserved
            double r = Math.Round(b.ReadDouble(), 2);
            // The constructor arguments follow the record order, x through r. b1 is the fifth
            // double; it is named b1 only because b is the reader.
            return new LigneResultatsELS(x, y, z, a, b1, c, d, e, f, g, h, i, j, k, l, m, n, o, p, q, r);
        }

        /// <summary>
        /// Fills the ELS mobilised and mobilisable butée resultants and their ratios, for both
        /// sides, from one 52-byte record. Records start at byte 0 with no header, one per screen
        /// per phase, and the stored phase and screen identifiers must match the request or the
        /// method throws.
        /// </summary>
        internal static void ReadBinaryPhaseok13(BinaryReader b, ResultatsELS resultats, int numPhase, int numEcran, bool isDoubleEcran)
        {
            b.BaseStream.Seek(0, SeekOrigin.Begin);
            int posSizeEcran = isDoubleEcran ? 2 : 1;
            long sizeLine = 6 * 8 + 2 * 2; //6 doubles, 2 int16 
            // Worked example: a double-screen project at phase 3, screen 2 gives 52*(2*2+1) = 260;
            // a single-screen project at phase 3 gives 52*(1*2+0) = 104.
            long offsetLine = sizeLine * (posSizeEcran * (numPhase - 1) + (numEcran - 1));
            b.BaseStream.Seek(offsetLine, SeekOrigin.Current);
            int supposedNumEcran = 0;
            Int16 phase = b.ReadInt16();
            supposedNumEcran = b.ReadInt16();
            if (phase != numPhase || supposedNumEcran != numEcran)
                throw new Exception("Erreur lecture résultat ok13");

            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = Math.Round(b.ReadDouble(),2);
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = Math.Round(b.ReadDouble(), 2);
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = Math.Round(b.ReadDouble(), 2);
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = Math.Round(b.ReadDouble(), 2);
            resultats.RapportButeesCaracteristiquesGauche.Value = Math.Round(b.ReadDouble(), 2);
            resultats.RapportButeesCaracteristiquesDroite.Value = Math.Round(b.ReadDouble(), 2);
            // Called only after all six values have been written.
            resultats.ActualiseCoteButee(null);
        }

        /// <summary>
        /// Loads MEL verification values for a console screen from a 134-byte record at an absolute
        /// offset; a phase that is not EcranConsole is left untouched. resultatsDest must really be
        /// a ResultatsELUMEL, otherwise the cast throws InvalidCastException.
        /// </summary>
        internal static void ChargeResultatsELU_ChargeTableauxok071(BinaryReader b, Phase iPhase, ResultatsELU resultatsDest, int numEcran, int numeroPhase)
        {
            if (iPhase.EcranConsole)
            {
                // Charger uniquement les résultats ELU (et pas ELS)
                var actMel = iPhase.GetActionMEL();
                var resDest = (ResultatsELUMEL)(resultatsDest);
                // The read is skipped when the phase's MEL action uses method D and
                // MethodeDReussie is already true. Only ChargeResultatsELU_ChargeTableauxok081
                // sets that flag, so the ok081 values win only if they are loaded before this
                // call. Example: method D succeeded, so the fields keep the ok081 values; method D
                // failed, so this method overwrites them.
                bool skipResults = actMel != null && actMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD && (resDest.VerifDefButMEL.MethodeDReussie);
                if (!skipResults)
                {
                    // A double-screen project stores two records per phase, one per screen, so the
                    // phase stride is 2*134 bytes; a single-screen project uses 134.
                    int taillePhase = iPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran ? 2 : 1;
                    var sizeLine = 134;
                    // Worked example: in a double-screen project, phase 2, screen 1 starts at
                    // 2*134*1 + 0 = 268 and screen 2 at 402. The seek below is from the start of
                    // the stream, because these records have no count header before them.
                    var offsetLine = taillePhase * sizeLine * (numeroPhase - 1) + (numEcran - 1) * sizeLine; //ecran 1 ou 2. 1 = ecran1

                    // Bytes consumed: 8 for the four int16, 6 skipped, 32 for four doubles, 12
                    // skipped, 24 for three doubles, 4 skipped and 48 for six doubles, which is
                    // 134, exactly one record.
                    b.BaseStream.Seek(offsetLine, SeekOrigin.Begin);
                    b.ReadInt16(); //phase
                    b.ReadInt16(); //ecran
                    b.ReadInt16(); //52
                    b.ReadInt16(); //53
                    b.BaseStream.Seek(3 * 2, SeekOrigin.Current); //PositionDIssein(2) + ImpressionCoupe (1)
                    resDest.VerifDefButMEL.FicheMinimale.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifDefButMEL.FicheDisponible.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifDefButMEL.PointPressionNulle.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifDefButMEL.PointMomentNul.Value = Math.Round(b.ReadDouble(), 2);
                    b.BaseStream.Seek(12, SeekOrigin.Current); //PositionEncastrement + spacer
                    resDest.VerifDefButMEL.ContreButeeEquilibreEffortsHorizontaux.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifDefButMEL.ContreButeeMobilisableZn.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifDefButMEL.FacteurMobilisation.Value = Math.Round(b.ReadDouble(), 2);
                    b.BaseStream.Seek(2 * 2, SeekOrigin.Current); //Spacer
                    resDest.VerifBilanVertMEL.ResultanteVerticalPressionTerres.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifBilanVertMEL.ResultanteVerticalEffortsTirants.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifBilanVertMEL.ResultanteVerticalEffortsLineaires.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifBilanVertMEL.PoidsEcran.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifBilanVertMEL.ResultanteEffortsVerticaux.Value = Math.Round(b.ReadDouble(), 2);
                    resDest.VerifBilanVertMEL.FacteurCorrecteurInclinaison.Value = Math.Round(b.ReadDouble(), 2);

                }
            }
        }


        /// <summary>
        /// Loads the method D results for a console screen whose MEL action uses method D; any
        /// other phase or calculation mode writes nothing. The record has the same 134-byte size
        /// and offset formula as in the ok071 loader.
        /// </summary>
        internal static void ChargeResultatsELU_ChargeTableauxok081(BinaryReader b, Phase iPhase, ResultatsELU resultatsDest, int numEcran, int numeroPhase)
        {
            if (iPhase.EcranConsole)
            {
                // Charger uniquement les résultats ELU (et pas ELS)
                var actMel = iPhase.GetActionMEL();
                var resDest = (ResultatsELUMEL)resultatsDest;

                if (actMel != null && actMel.CalculMEL == ActionCoefficientMEL.EnumCalculMEL.MethodeD)
                {
                    var taillePhase = iPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran ? 2 : 1;
                    var sizeLine = 134;
                    var offsetLine = taillePhase * sizeLine * (numeroPhase - 1) + (numEcran - 1) * sizeLine; //ecran 1 ou 2. 1 = ecran1

                    b.BaseStream.Seek(offsetLine, SeekOrigin.Begin);
                    b.ReadInt16(); //phase
                    b.ReadInt16(); //ecran
                    // The three flags are read left to right in file order, and method D counts as
                    // successful only when they sum to zero. Example: 0,0,0 gives true and 0,1,0
                    // gives false.
                    resDest.VerifDefButMEL.MethodeDReussie = b.ReadInt16() + b.ReadInt16() + b.ReadInt16() == 0;
                    // On failure the reader stops 10 bytes into the record and the verification
                    // fields keep their earlier values. Because the flag is then false, the ok071
                    // loader will not skip and can fill them.
                    if (resDest.VerifDefButMEL.MethodeDReussie)
                    {
                        // On success the bytes read come to 10 + 4 + 40 + 4 + 24 + 4 + 48 = 134.
                        // Compared with the ok071 layout, PointTransition takes the place of part
                        // of the skipped block.
                        b.BaseStream.Seek(2 * 2, SeekOrigin.Current);
                        resDest.VerifDefButMEL.FicheMinimale.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.FicheDisponible.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.PointPressionNulle.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.PointMomentNul.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.PointTransition.Value = Math.Round(b.ReadDouble(), 2);
                        b.BaseStream.Seek(4, SeekOrigin.Current);
                        resDest.VerifDefButMEL.ContreButeeEquilibreEffortsHorizontaux.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.ContreButeeMobilisableZn.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifDefButMEL.FacteurMobilisation.Value = Math.Round(b.ReadDouble(), 2);
                        b.BaseStream.Seek(4, SeekOrigin.Current);
                        resDest.VerifBilanVertMEL.ResultanteVerticalPressionTerres.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifBilanVertMEL.ResultanteVerticalEffortsTirants.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifBilanVertMEL.ResultanteVerticalEffortsLineaires.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifBilanVertMEL.PoidsEcran.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifBilanVertMEL.ResultanteEffortsVerticaux.Value = Math.Round(b.ReadDouble(), 2);
                        resDest.VerifBilanVertMEL.FacteurCorrecteurInclinaison.Value = Math.Round(b.ReadDouble(), 2);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the MISS butée and vertical balance results for a screen that is not a console,
        /// the opposite case from the two MEL loaders. cotebutee is stored on the result first, and
        /// it decides whether the left or right columns are used. resultatsDest must be a
        /// ResultatsELUMISS for the cast to succeed.
        /// </summary>
        internal static void ChargeResultatsELU_ChargeTableauxok061(BinaryReader b, Phase iPhase, ResultatsELU resultatsDest, KReaAction.EnumCoteParoi cotebutee, int numEcran, int numeroPhase)
        {
            // Records are 104 bytes, at absolute offsets with no header in front.
            var sizeLine = 26 * 4;
            if (!iPhase.EcranConsole)
            {
                var resDest = (ResultatsELUMISS)resultatsDest;
                resDest.coteButee = cotebutee;
                var sizePhase = iPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.TypeProjet == ProjectOptions.EnumTypeProjet.DoubleEcran ? 2 : 1;
                // Worked example: a single-screen project at phase 4 gives 104*3 = 312; a
                // double-screen project at phase 4, screen 2 gives 2*104*3 + 104 = 728.
                var offsetLine = (sizePhase * sizeLine) * (numeroPhase - 1) + (numEcran - 1) * sizeLine;
                b.BaseStream.Seek(offsetLine, SeekOrigin.Begin);
                b.ReadInt16(); //phase
                b.ReadInt16(); //ecran

                var buteeCalcUnmobLeft = Math.Round(b.ReadDouble(), 2);
                var buteeCalcUnmobRight = Math.Round(b.ReadDouble(), 2);
                var buteeCalcMobLeft = Math.Round(b.ReadDouble(), 2);
                var buteeCalcMobRight = Math.Round(b.ReadDouble(), 2);

                // Any value other than Gauche takes the right-hand pair of columns.
                if (resDest.coteButee == KReaAction.EnumCoteParoi.Gauche)
                {
                    resDest.VerifDefButMISS.ValeurCalculResultanteButeeMobilisee.Value = buteeCalcUnmobLeft; //donnees: col 4
                    resDest.VerifDefButMISS.ValeurCalculResultanteButeeMobilisable.Value = buteeCalcMobLeft; //donnees: col 6                    
                }
                else
                {
                    resDest.VerifDefButMISS.ValeurCalculResultanteButeeMobilisee.Value = buteeCalcUnmobRight; //donnees: col 5
                    resDest.VerifDefButMISS.ValeurCalculResultanteButeeMobilisable.Value = buteeCalcMobRight; //donnees: col 7                    
                }

                // After the 4-byte header and the four doubles (36 bytes), this 20-byte skip puts
                // the five vertical balance values at bytes 56 to 95 of the record.
                b.BaseStream.Seek(10 * 2, SeekOrigin.Current); //skip 12&13 PositionVerifDefaut
                resDest.VerifBilanVertMISS.ResultanteVerticalPressionTerres.Value = Math.Round(b.ReadDouble(), 2);
                resDest.VerifBilanVertMISS.ResultanteVerticalEffortsTirants.Value = Math.Round(b.ReadDouble(), 2);
                resDest.VerifBilanVertMISS.ResultanteVerticalEffortsLineaires.Value = Math.Round(b.ReadDouble(), 2);
                resDest.VerifBilanVertMISS.PoidsEcran.Value = Math.Round(b.ReadDouble(), 2);
                resDest.VerifBilanVertMISS.ResultanteEffortsVerticaux.Value = Math.Round(b.ReadDouble(), 2);
            }
        }

        /// <summary>
        /// Reads one 22-byte record per anchoring action for the given phase and sorts each result
        /// into the screen 1 or screen 2 dictionary. The action list is rebuilt from the project on
        /// every call, and its AncragesCount sets both the record count and the phase stride.
        /// </summary>
        internal static void ReadBinaryPhaseok1525(BinaryReader b, Project project, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resEcran1, SerializableDictionary<KReaAction, ResultatsEffortsAncrage> resEcran2, int numPhase)
        {
            // Retrieve a complete list of all available Data
            var lstAnc = new k0ListAncrageProjet(project);
            var nbActions = lstAnc.AncragesCount;
            const int nbByteForPhase = 22; //2(phaseid) + 2(type) + 2(numero) + 2 doubles
            // Worked example: with 5 anchoring actions and phase 3, the offset is (3-1)*5*22 =
            // 220. Every phase is taken to hold AncragesCount records, so a file with a different
            // count shifts the position, and the phaseId check below throws.
            int offset = (numPhase - 1) * nbActions * nbByteForPhase;
            b.BaseStream.Seek(offset, SeekOrigin.Begin);
            for (int i = 0; i < nbActions; i++)
            {
                short phaseId = b.ReadInt16();
                if (phaseId != numPhase) throw new Exception("Erreur lecture résultat ok1525");
                var type = b.ReadInt16();   // Type de l’action ancrage (1 pour un tirant, 2 pour un button, 3 pour une lierne, 4 pour une liaison, 5 butée en pied du mur et 7 pour les dalles)
                var iD = b.ReadInt16();     // Numéro de l’action ancrage (caractéristiques mécaniques)
                var fAnc = Math.Round(b.ReadDouble(), 2);
                var mAnc = Math.Round(b.ReadDouble(), 2);

                // Cf KReaDB.1990 : On ne distingue pas écran1 / écran2 : 
                // CHARGEMENT ECRAN1


                if (type == 4 || type == 7) //liaison & dalle
                {
                    var keyVal = GetResultatAncrageFromok015(type, iD, fAnc, mAnc, lstAnc);
                    resEcran1.Add(keyVal.Item1, keyVal.Item2);
                    resEcran2.Add(keyVal.Item1, keyVal.Item2);
                }
                else
                {
                    var keyVal = GetResultatAncrageFromok015(type, iD, fAnc, mAnc, lstAnc);
                    // Other types go to screen 1 when the DonneesProjet that owns the action's
                    // phase equals project.DonneesProjet1; all others go to screen 2.
                    if (keyVal.Item1.ParentPhase.ParentPhasage.ParentDonneesProjet.Equals(project.DonneesProjet1))
                        resEcran1.Add(keyVal.Item1, keyVal.Item2);
                    else
                        resEcran2.Add(keyVal.Item1, keyVal.Item2);
                }
            }
        }

        /// <summary>
        /// Finds the ELU entry chosen by getELUFilename in the zip archive, extracts it into memory
        /// and appends the lines of one screen for one phase to resultats.LignesResultats; lines
        /// already in the list are kept. The header, the grouping by phase and screen and the
        /// identifier check match ReadBinaryPhaseok11, but records here are 296 bytes.
        /// </summary>
        internal static void ChargeBinaryResultatsELUPhase(ZipFile zip1, int numPhase, int iEcr, ResultatsELU resultats, bool enConsole, bool methodeDOK,bool isDouble)
        {
            string fileName = getELUFilename(enConsole, methodeDOK);
            var entry = zip1.FindFirst(item => item.FileName == fileName);
            using (MemoryStream ms = new MemoryStream())
            {
                entry.Extract(ms);
                ms.Position = 0;
                using (BinaryReader b = new BinaryReader(ms))
                {
                    b.BaseStream.Seek(2, SeekOrigin.Begin);
                    int nbEcranDouble1 = b.ReadInt16();
                    int nbEcranDouble2 = 0;
                    if (isDouble)
                    {
                        b.BaseStream.Seek(2, SeekOrigin.Current);
                        nbEcranDouble2 = b.ReadInt16();
                    }
                    // 296 bytes per record: the 4-byte header plus the 292 bytes consumed by
                    // either line reader (4 skipped, 18 doubles, 144 reserved). Both files share
                    // this size because both line readers consume the same amount.
                    const long sizeLine = 37 * 8;
                    // Worked example: a single-screen file with n1=12, at phase 3 and screen 1,
                    // gives 12*296*2 = 7104 bytes past the header, which ends at byte 4.
                    long offsetLine = (nbEcranDouble1 * sizeLine + nbEcranDouble2 * sizeLine) * (numPhase - 1) + (iEcr - 1) * nbEcranDouble1 * sizeLine;
                    b.BaseStream.Seek(offsetLine, SeekOrigin.Current);
                    int supposedNumEcran = 0;
                    for (int i = 0, nb = (iEcr == 1 ? nbEcranDouble1 : nbEcranDouble2); i < nb; i++)
                    {
                        Int16 phase = b.ReadInt16();
                        supposedNumEcran = b.ReadInt16();
                        if (phase != numPhase || supposedNumEcran != iEcr)
                            throw new Exception("Erreur lecture résultat " + fileName);
                        // enConsole picks the MEL line type. It must agree with the file name
                        // getELUFilename derived from the same flag, since the two line readers
                        // build different types.
                        if (enConsole)
                            resultats.LignesResultats.Add(ReadBinaryLineok0782(b));
                        else
                            resultats.LignesResultats.Add(ReadBinaryLineok062(b));
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Console with methodeDOK gives ok082; console without it gives ok072. A screen that is
        /// not a console always gives ok062, whatever methodeDOK is.
        /// </summary>
        private static string getELUFilename(bool enConsole, bool methodeDOK)
        {
            string toRet;
            if (enConsole)
            {
                if (methodeDOK)
                {
                    //radier inexistant surement car precalculé au moment de l'utilisation
                    toRet = "file.ok082";
                }
                else
                {
                    //radier
                    toRet = "file.ok072";
                }
            }
            else
            {
                //pas radier
                toRet = "file.ok062";
            }
            return toRet;
        }

        /// <summary>
        /// Reads a 292-byte MEL ELU line body: two skipped int16, eighteen doubles and 144 reserved
        /// bytes. Of the doubles, the sixteenth and seventeenth (p, q) are not passed to the
        /// constructor but set afterwards as the vertical earth pressures, and the eighteenth (r)
        /// is the last constructor argument.
        /// </summary>
        internal static LigneResultatsELUMEL ReadBinaryLineok0782(BinaryReader b, long atPos = -1)
        {
            if (atPos != -1)
                b.BaseStream.Seek(atPos, SeekOrigin.Begin);
            b.ReadInt16(); //ntsen
            b.ReadInt16(); //ntape
            double a = Math.Round(b.ReadDouble(), 2);
            double b1 = Math.Round(b.ReadDouble(), 2);
            double c = Math.Round(b.ReadDouble(), 2);
            double d = Math.Round(b.ReadDouble(), 2);
            double e = Math.Round(b.ReadDouble(), 2);
            double f = Math.Round(b.ReadDouble(), 2);
            double g = Math.Round(b.ReadDouble(), 2);
            double h = Math.Round(b.ReadDouble(), 2);
            double i = Math.Round(b.ReadDouble(), 2);
            double j = Math.Round(b.ReadDouble(), 2);
            double k = Math.Round(b.ReadDouble(), 2);
            double l = Math.Round(b.ReadDouble(), 2);
            double m = Math.Round(b.ReadDouble(), 2);
            double n = Math.Round(b.ReadDouble(), 2);
            double o = Math.Round(b.ReadDouble(), 2);
            double p = Math.Round(b.ReadDouble(), 2);
            double q = Math.Round(b.ReadDouble(), 2);
            double r = Math.Round(b.ReadDouble(), 2);

            //ELU MEL
            var toRet = new LigneResultatsELUMEL(a, b1, c, d, e, f, g, h, i, j, k, l, m, n, o, r);
            toRet.PressionVerticaleTerresCotePoussee.Value = p;
            toRet.PressionVerticaleTerresCoteButee.Value = q;

            b.BaseStream.Seek(16 * 9, SeekOrigin.Current); //reserved
            return toRet;
        }

        /// <summary>
        /// Has the same 292-byte layout and p/q/r handling as ReadBinaryLineok0782, but builds a
        /// LigneResultatsELU. The object initializer assigns p and q after the constructor has run.
        /// </summary>
        internal static LigneResultatsELU ReadBinaryLineok062(BinaryReader b, long atPos = -1)
        {
            if (atPos != -1)
                b.BaseStream.Seek(atPos, SeekOrigin.Begin);
            b.ReadInt16(); //ntsen
            b.ReadInt16(); //ntape
            double a = Math.Round(b.ReadDouble(), 2);
            double b1 = Math.Round(b.ReadDouble(), 2);
            double c = Math.Round(b.ReadDouble(), 2);
            double d = Math.Round(b.ReadDouble(), 2);
            double e = Math.Round(b.ReadDouble(), 2);
            double f = Math.Round(b.ReadDouble(), 2);
            double g = Math.Round(b.ReadDouble(), 2);
            double h = Math.Round(b.ReadDouble(), 2);
            double i = Math.Round(b.ReadDouble(), 2);
            double j = Math.Round(b.ReadDouble(), 2);
            double k = Math.Round(b.ReadDouble(), 2);
            double l = Math.Round(b.ReadDouble(), 2);
            double m = Math.Round(b.ReadDouble(), 2);
            double n = Math.Round(b.ReadDouble(), 2);
            double o = Math.Round(b.ReadDouble(), 2);
            double p = Math.Round(b.ReadDouble(), 2);
            double q = Math.Round(b.ReadDouble(), 2);
            double r = Math.Round(b.ReadDouble(), 2);

            var line = new LigneResultatsELU(a, b1, c, d, e, f, g, h, i, j, k, l, m, n, o, r) { PressionVerticaleTerresCotePoussee = { Value = p }, PressionVerticaleTerresCoteButee = { Value = q } };

            b.BaseStream.Seek(16 * 9, SeekOrigin.Current); //reserved
            return line;
        }

        /// <summary>
        /// Completes an ELU line that already exists instead of creating one. The level read first
        /// must equal the line's Niveau, and a mismatch throws before any field is written, leaving
        /// the line unchanged. In total it consumes 316 bytes, reserved tail included.
        /// </summary>
        internal static void ReadBinaryLineToResultat(BinaryReader b, LigneResultatsELU resultats,long atPos = -1 )
        {
            if (atPos != -1)
                b.BaseStream.Seek(atPos, SeekOrigin.Begin);
            var niveau = Math.Round(b.ReadDouble(), 2);
            // The level is compared with exact double equality after rounding to two decimals, so
            // Niveau has to hold that same rounded value. The phase shown in the message is always
            // -1.
            if (resultats.Niveau.Value != niveau)
                throw new ArgumentOutOfRangeException(string.Format("Reading value z={0} instead of z={1} in file 12 for phase {2}", niveau, resultats.Niveau.Value, -1));
            resultats.Rotation.Value = Math.Round(b.ReadDouble(), 2);
            resultats.Deplacement.Value = Math.Round(b.ReadDouble(), 2);
            resultats.ValeurCaracteristiqueMomentFlechissant.Value = Math.Round(b.ReadDouble(), 2);
            resultats.ValeurCaracteristiqueEffortTranchant.Value = Math.Round(b.ReadDouble(), 2);
            resultats.EtatSolGauche = LigneResultatsELS.getEtatFromInt(b.ReadInt16());
            resultats.EtatSolDroite = LigneResultatsELS.getEtatFromInt(b.ReadInt16());
            // Reading so far has taken 44 bytes; after this 80-byte skip the next three doubles
            // occupy bytes 124 to 147.
            b.BaseStream.Seek(10*8, SeekOrigin.Current); //reserved for resultats technique
            resultats.ValeurCaracteristiqueEffortDeVoute.Value = Math.Round(b.ReadDouble(), 2);
            resultats.PressionInitialeTerresGauche.Value = Math.Round(b.ReadDouble(), 2);
            resultats.PressionInitialeTerresDroite.Value = Math.Round(b.ReadDouble(), 2);
            b.BaseStream.Seek(2*8, SeekOrigin.Current); //reserved
            resultats.ValeurCaracteristiqueEffortNormal.Value = Math.Round(b.ReadDouble(), 2);

            b.BaseStream.Seek(16 * 9, SeekOrigin.Current); //reserved
        }

        /// <summary>
        /// Fills a Kranz balance line from three int16 followed by seventeen doubles, 142 bytes in
        /// all. There is no trailing skip, so the reader ends right after the last value.
        /// </summary>
        internal static void ReadBinaryLineELUKRZ(BinaryReader b, LigneVerifBilanKranz ligneKrz,long atPos = -1)
        {
            if (atPos != -1)
                b.BaseStream.Seek(atPos, SeekOrigin.Begin);
            ligneKrz.Situation = b.ReadInt16();
            ligneKrz.NbTirants =   b.ReadInt16();
            ligneKrz.NbBlocs = b.ReadInt16();
            ligneKrz.AngleSpirale.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.NiveauPointEffortTranchantNul.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.DistanceProjectionVerticaleTeteEcran.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.NiveauSol.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.NiveauPointAncrageTirant.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.InclinaisonAncrage.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.PoidsTotalMassif.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteHorizontaleReactionEcran.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteVerticaleReactionEcran.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteHorizontaleEffortPoussee.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteVerticaleEffortPoussee.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteHorizontaleReactionSol.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ComposanteVerticaleReactionSol.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ValeurEffortAncrageDestabilisant.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ValeurEffortAncrageReference.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ValeurCalculEffortAncrageDestabilisant.Value = Math.Round(b.ReadDouble(), 2);
            ligneKrz.ValeurCalculEffortAncrageReference.Value = Math.Round(b.ReadDouble(), 2);
        }

        /// <summary>
        /// Text counterpart of ReadBinaryLineToResultat: column 0 is the phase, 4 the level, 5 to
        /// 10 and 21 to 23 the values, and 26 the normal force. Values are not rounded here, and
        /// the level comparison is exact. The (int) casts on the two state columns truncate toward
        /// zero.
        /// </summary>
        internal static void Setok021LineToResultat(double[] ligne, LigneResultatsELU resultats)
        {
            int nphase = Convert.ToInt32(ligne[0]);
            if (resultats.Niveau.Value != ligne[4])
                throw new ArgumentOutOfRangeException(string.Format("Reading value z={0} instead of z={1} in file 12 for phase {2}", ligne[4], resultats.Niveau.Value, nphase));
            resultats.Rotation.Value = ligne[5];
            resultats.Deplacement.Value = ligne[6];
            resultats.ValeurCaracteristiqueMomentFlechissant.Value = ligne[7];
            resultats.ValeurCaracteristiqueEffortTranchant.Value = ligne[8];
            resultats.EtatSolGauche = LigneResultatsELS.getEtatFromInt((int)ligne[9]);
            resultats.EtatSolDroite = LigneResultatsELS.getEtatFromInt((int)ligne[10]);
            resultats.ValeurCaracteristiqueEffortDeVoute.Value = ligne[21];
            resultats.PressionInitialeTerresGauche.Value = ligne[22];
            resultats.PressionInitialeTerresDroite.Value = ligne[23];
            resultats.ValeurCaracteristiqueEffortNormal.Value = ligne[26];
        }

        /// <summary>
        /// Takes columns 2 to 5. Unlike the binary ok13 reader, it leaves the two butée ratios
        /// untouched.
        /// </summary>
        internal static void Setok013LineToResultat(double[] ligne, ResultatsELS resultats)
        {
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = ligne[2];
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = ligne[3];
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = ligne[4];
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = ligne[5];
            resultats.ActualiseCoteButee(null);
        }

        /// <summary>
        /// ELU counterpart of Setok013LineToResultat; it also writes the two ratios, from columns 6
        /// and 7.
        /// </summary>
        internal static void Setok023LineToResultat(double[] ligne, ResultatsELU resultats)
        {
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeGauche.Value = ligne[2];
            resultats.ValeurCaracteristiqueResultanteButeeMobiliseeDroite.Value = ligne[3];
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableGauche.Value = ligne[4];
            resultats.ValeurCaracteristiqueResultanteButeeMobilisableDroite.Value = ligne[5];
            resultats.RapportButeesCaracteristiquesGauche.Value = ligne[6];
            resultats.RapportButeesCaracteristiquesDroite.Value = ligne[7];
            resultats.ActualiseCoteButee(null);
        }

        /// <summary>
        /// Turns an action type code and a 1-based ID into the matching action of the list for that
        /// type, so ID 1 is index 0, and pairs it with its effort and moment. An unknown type, such
        /// as 8, throws ArgumentOutOfRangeException naming typeAncrage.
        /// </summary>
        private static Tuple<KReaAction, ResultatsEffortsAncrage> GetResultatAncrageFromok015(int typeAncrage, int iDAncrage, double fAnc, double mAnc, k0ListAncrageProjet listeAncrages)
        {
            KReaAction ancrage;
            switch (typeAncrage)
            {
                case 1: //Tirant
                    ancrage = listeAncrages.listeTirant[iDAncrage - 1];
                    break;
                case 2: //butons
                    ancrage = listeAncrages.listeButon[iDAncrage - 1];
                    break;
                case 3: //liernes
                    ancrage = listeAncrages.listeLierne[iDAncrage - 1];
                    break;
                case 4: //liaisons
                    ancrage = listeAncrages.listeLiaison[iDAncrage - 1];
                    break;
                case 5: //encastrements
                    ancrage = listeAncrages.listeEncastrement[iDAncrage - 1];
                    break;
                case 6: //appuis surfaciques
                    ancrage = listeAncrages.listeAppuiSurfacique[iDAncrage - 1];
                    break;
                case 7: //dalles
                    ancrage = listeAncrages.listeDalle[iDAncrage - 1];
                    break;
                default:
                    throw new ArgumentOutOfRangeException("typeAncrage", typeAncrage, null);
            }
            // Only type 3 gets false, and the same flag is passed to both the effort and the
            // moment Data.
            var isFAncPositif = typeAncrage != 3; //si ce n'est pas une lierne fAnc est <0
            // Type 5 gets a null effort and carries only the moment.
            var resAncrage = new ResultatsEffortsAncrage(
                typeAncrage == 5 ? null : new KReaBusinessLibrary.ConvertibleData.Data("f,k", fAnc, KReaBusinessLibrary.ConvertibleData.EnumDataType.Effort, isFAncPositif),
                new KReaBusinessLibrary.ConvertibleData.Data("m,k", mAnc, KReaBusinessLibrary.ConvertibleData.EnumDataType.Moment, isFAncPositif),
                AnchorFormater.GetFormater(ancrage.TypeAction));
            return new Tuple<KReaAction, ResultatsEffortsAncrage>(ancrage, resAncrage);
        }

        /// <summary>
        /// Text form of the anchoring record: column 1 is the type, 2 the 1-based ID, 3 the effort
        /// and 4 the moment; column 0 is not read here. Convert.ToInt32 on a double rounds to the
        /// nearest integer, so 2.0 gives 2.
        /// </summary>
        internal static Tuple<KReaBusinessLibrary.Actions.KReaAction, ResultatsEffortsAncrage> GetResultatAncrageFromok015Line(double[] ligne, k0ListAncrageProjet listeAncrages)
        {
            int typeAncrage = Convert.ToInt32(ligne[1]);
            int iDAncrage = Convert.ToInt32(ligne[2]);
            var fAnc = Convert.ToDouble(ligne[3], new CultureInfo("en-US"));
            var mAnc = Convert.ToDouble(ligne[4], new CultureInfo("en-US"));

            return GetResultatAncrageFromok015(typeAncrage, iDAncrage, fAnc, mAnc, listeAncrages);
        }

        /// <summary>
        /// Columns 4 to 18 and then 21 feed the constructor, and columns 19 and 20 become the
        /// vertical earth pressures. This is the same order as p, q and r in ReadBinaryLineok0782.
        /// </summary>
        internal static LigneResultatsELUMEL Getok0782LineToResultat(double[] ligne)
        {
            var toRet = new LigneResultatsELUMEL(ligne[4], ligne[5], ligne[6], ligne[7], ligne[8], ligne[9], ligne[10], ligne[11], ligne[12], ligne[13], ligne[14], ligne[15], ligne[16], ligne[17], ligne[18], ligne[21]);
            toRet.PressionVerticaleTerresCotePoussee.Value = ligne[19];
            toRet.PressionVerticaleTerresCoteButee.Value = ligne[20];
            return toRet;
        }

        /// <summary>
        /// Uses the same column mapping as Getok0782LineToResultat but builds a LigneResultatsELU.
        /// </summary>
        internal static LigneResultatsELU Getok062LineToResultat(double[] ligne)
        {
            var toRet = new LigneResultatsELU(ligne[4], ligne[5], ligne[6], ligne[7], ligne[8], ligne[9], ligne[10], ligne[11], ligne[12], ligne[13], ligne[14], ligne[15], ligne[16], ligne[17], ligne[18], ligne[21]);
            toRet.PressionVerticaleTerresCotePoussee.Value = ligne[19];
            toRet.PressionVerticaleTerresCoteButee.Value = ligne[20];
            return toRet;
        }

        /// <summary>
        /// Reads one line, splits it on spaces with empty entries dropped, and parses each field
        /// with en-US rules, so '.' is the decimal separator on any machine. Every '*' becomes '0',
        /// so a field of asterisks parses as zero, and NaN and Infinity become 0, which turns
        /// "-Infinity" into negative zero. An empty line yields an empty array. At the end of the
        /// stream ReadLine returns null and the Replace call throws NullReferenceException.
        /// </summary>
        internal static double[] getNextArrayFromStreamReader(StreamReader sr)
        {
            var delim = new[] { ' ' };
            return sr.ReadLine().Replace('*', '0').Replace("NaN", "0").Replace("Infinity", "0").Split(delim, StringSplitOptions.RemoveEmptyEntries).Select(n => Convert.ToDouble(n,new CultureInfo("en-US"))).ToArray();
        }
        /// <summary>
        /// Discards nbLines lines; a count of zero or less reads nothing. Past the end of the
        /// stream ReadLine just returns null, so no exception is raised.
        /// </summary>
        internal static void skipLineOnStreamReader(StreamReader sr, int nbLines)
        {
            for (int i = 0; i < nbLines; i++)
                sr.ReadLine();
        }

        /// <summary>
        /// Text counterpart of the ok061 binary loader. coteButee must already be set on resultats,
        /// because unlike the binary loader this method does not take a side argument. In ligne1,
        /// columns 2 and 3 hold the left and right mobilised values and columns 4 and 5 the
        /// mobilisable ones; ligne2 supplies columns 2 to 6.
        /// </summary>
        internal static void Setok061LineToResultat(double[] ligne1, double[] ligne2, ResultatsELUMISS resultats)
        {
            if (resultats.coteButee == KReaAction.EnumCoteParoi.Gauche)
            {
                resultats.VerifDefButMISS.ValeurCalculResultanteButeeMobilisee.Value = ligne1[2]; //donnees: col 4
                resultats.VerifDefButMISS.ValeurCalculResultanteButeeMobilisable.Value = ligne1[4]; //donnees: col 6                                    
            }
            else
            {
                resultats.VerifDefButMISS.ValeurCalculResultanteButeeMobilisee.Value = ligne1[3]; //donnees: col 5
                resultats.VerifDefButMISS.ValeurCalculResultanteButeeMobilisable.Value = ligne1[5]; //donnees: col 7
            }

            resultats.VerifBilanVertMISS.ResultanteVerticalPressionTerres.Value = ligne2[2];
            resultats.VerifBilanVertMISS.ResultanteVerticalEffortsTirants.Value = ligne2[3];
            resultats.VerifBilanVertMISS.ResultanteVerticalEffortsLineaires.Value = ligne2[4];
            resultats.VerifBilanVertMISS.PoidsEcran.Value = ligne2[5];
            resultats.VerifBilanVertMISS.ResultanteEffortsVerticaux.Value = ligne2[6];
        }

        internal static void Setok081LineToResultat(double[] ligne1, double[] ligne2, double[] ligne3, double[] ligne4, ResultatsELUMEL resultatsMEL)
        {
            resultatsMEL.VerifDefButMEL.MethodeDReussie = ligne1[2] + ligne1[3] + ligne1[4] == 0;
            resultatsMEL.VerifDefButMEL.FicheMinimale.Value = ligne2[2];
            resultatsMEL.VerifDefButMEL.FicheDisponible.Value = ligne2[3];
            resultatsMEL.VerifDefButMEL.PointPressionNulle.Value = ligne2[4];
            resultatsMEL.VerifDefButMEL.PointMomentNul.Value = ligne2[5];
            resultatsMEL.VerifDefButMEL.PointTransition.Value = ligne2[6];
            resultatsMEL.VerifDefButMEL.ContreButeeEquilibreEffortsHorizontaux.Value = ligne3[2];
            resultatsMEL.VerifDefButMEL.ContreButeeMobilisableZn.Value = ligne3[3];
            resultatsMEL.VerifDefButMEL.FacteurMobilisation.Value = ligne3[4];

            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalPressionTerres.Value = ligne4[2];
            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalEffortsTirants.Value = ligne4[3];
            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalEffortsLineaires.Value = ligne4[4];
            resultatsMEL.VerifBilanVertMEL.PoidsEcran.Value = ligne4[5];
            resultatsMEL.VerifBilanVertMEL.ResultanteEffortsVerticaux.Value = ligne4[6];
            resultatsMEL.VerifBilanVertMEL.FacteurCorrecteurInclinaison.Value = ligne4[7];         
        }

        /// <summary>
        /// ligne1 is accepted but not read, and PointTransition is not written. This method does no
        /// method D check of its own; the caller decides whether to call it.
        /// </summary>
        internal static void Setok071LineToResultat(double[] ligne1, double[] ligne2, double[] ligne3, double[] ligne4, ResultatsELUMEL resultatsMEL)
        {
            resultatsMEL.VerifDefButMEL.FicheMinimale.Value = ligne2[2];
            resultatsMEL.VerifDefButMEL.FicheDisponible.Value = ligne2[3];
            resultatsMEL.VerifDefButMEL.PointPressionNulle.Value = ligne2[4];
            resultatsMEL.VerifDefButMEL.PointMomentNul.Value = ligne2[5];
            resultatsMEL.VerifDefButMEL.ContreButeeEquilibreEffortsHorizontaux.Value = ligne3[2];
            resultatsMEL.VerifDefButMEL.ContreButeeMobilisableZn.Value = ligne3[3];
            resultatsMEL.VerifDefButMEL.FacteurMobilisation.Value = ligne3[4];

            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalPressionTerres.Value = ligne4[2];
            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalEffortsTirants.Value = ligne4[3];
            resultatsMEL.VerifBilanVertMEL.ResultanteVerticalEffortsLineaires.Value = ligne4[4];
            resultatsMEL.VerifBilanVertMEL.PoidsEcran.Value = ligne4[5];
            resultatsMEL.VerifBilanVertMEL.ResultanteEffortsVerticaux.Value = ligne4[6];
            resultatsMEL.VerifBilanVertMEL.FacteurCorrecteurInclinaison.Value = ligne4[7];         
        }

        /// <summary>
        /// Text counterpart of ReadBinaryLineELUKRZ: columns 3 to 22 hold the same fields in the
        /// same order, and columns 0 to 2 are not read. The three counts are truncated by the (int)
        /// casts.
        /// </summary>
        internal static void ChargeResultatsELUKRZ(LigneVerifBilanKranz ligneKrz, double[] resul)
        {
            ligneKrz.Situation = (int)resul[3];
            ligneKrz.NbTirants = (int)resul[4];
            ligneKrz.NbBlocs = (int)resul[5];
            ligneKrz.AngleSpirale.Value = resul[6];
            ligneKrz.NiveauPointEffortTranchantNul.Value = resul[7];
            ligneKrz.DistanceProjectionVerticaleTeteEcran.Value = resul[8];
            ligneKrz.NiveauSol.Value = resul[9];
            ligneKrz.NiveauPointAncrageTirant.Value = resul[10];
            ligneKrz.InclinaisonAncrage.Value = resul[11];
            ligneKrz.PoidsTotalMassif.Value = resul[12];
            ligneKrz.ComposanteHorizontaleReactionEcran.Value = resul[13];
            ligneKrz.ComposanteVerticaleReactionEcran.Value = resul[14];
            ligneKrz.ComposanteHorizontaleEffortPoussee.Value = resul[15];
            ligneKrz.ComposanteVerticaleEffortPoussee.Value = resul[16];
            ligneKrz.ComposanteHorizontaleReactionSol.Value = resul[17];
            ligneKrz.ComposanteVerticaleReactionSol.Value = resul[18];
            ligneKrz.ValeurEffortAncrageDestabilisant.Value = resul[19];
            ligneKrz.ValeurEffortAncrageReference.Value = resul[20];
            ligneKrz.ValeurCalculEffortAncrageDestabilisant.Value = resul[21];
            ligneKrz.ValeurCalculEffortAncrageReference.Value = resul[22];
        }
    }
}
