/*
 * Builds a ProjectSyntheseResult from a calculated Project and writes it as CSV or XML.
 * GenereFichierSyntheseResultat builds the synthesis and saves it in the chosen format, and it
 * sends any exception to ExceptionManager instead of throwing. GetProjectSyntheseResult reads the
 * project flags, fills ELS syntheses for each screen present, and fills ELU syntheses only when
 * the checks were requested and results exist. Every numeric value goes through ScientificRound
 * before it is stored, with precision 2, except the ELS ratio, which uses 3.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Validation.Donnees;

namespace KReaBusinessLibrary.Validation
{
    public class SyntheseEncoder
    {
        /// <summary>
        /// Chooses which ProjectSyntheseResult save method is used.
        /// </summary>
        public enum EnumTypeSortie
        {
            Csv,
            Xml
        }

        public static void GenereFichierSyntheseResultat(Project myProject, String syntheseFile, EnumTypeSortie typeSortie, ICombinaisonsDecoder combdec)
        {
            // The try block covers both building and saving, so a failure in either one leaves no
            // exception for the caller.
            try
            {
                ProjectSyntheseResult projSyntheseResult = GetProjectSyntheseResult(myProject, combdec);

                switch (typeSortie)
                {
                    case EnumTypeSortie.Csv:
                        {
                            projSyntheseResult.SaveToCSV(syntheseFile);
                            break;
                        }
                    case EnumTypeSortie.Xml:
                        {
                            projSyntheseResult.SaveToXML(syntheseFile);
                            break;
                        }
                    default:
                        {
                            // Any other enum value writes nothing.
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged at Error level and is not rethrown, so the caller cannot
                // tell whether the file was written.
                ExceptionManager.ManageException(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// Genere la synthese des résultats pour verification
        /// </summary>
        private static ProjectSyntheseResult GetProjectSyntheseResult(Project myProject, ICombinaisonsDecoder combdec)
        {
            ProjectSyntheseResult projSyntheseResult = new ProjectSyntheseResult();
            projSyntheseResult.enErreur = myProject.HasError;

            // The version text combines a localized label with the running assembly's version, so
            // it varies with the active language.
            projSyntheseResult.version = "K-Rea version " + (string.Format("{0} {1}", Project.Localizer["AProposKReaForm.Control.lblVersion", LocalizedGroup.Controls], Assembly.GetExecutingAssembly().GetName().Version.ToString()));

            projSyntheseResult.doublerideaux = myProject.ProjectOptions.TypeProjet == KReaBusinessLibrary.DonneesInitiales.ProjectOptions.EnumTypeProjet.DoubleEcran;
            // ELU sections need both the option and actual ELU results; either one alone leaves
            // them empty.
            projSyntheseResult.verificationsELU = myProject.ProjectOptions.EffectuerVerificationsELU && myProject.HasEluResults;

            projSyntheseResult.syntheseELSEcran1 = GetResultatElsSynthese(myProject.DonneesProjet1, combdec);

            // On a single-screen project, screen 2 keeps the empty synthesis created by the
            // constructor.
            if (projSyntheseResult.doublerideaux)
            {
                projSyntheseResult.syntheseELSEcran2 = GetResultatElsSynthese(myProject.DonneesProjet2, combdec);
            }

            if (projSyntheseResult.verificationsELU)
            {
                projSyntheseResult.syntheseELUEcran1 = GetResultatEluSynthese(myProject.DonneesProjet1, combdec);
            }

            if (projSyntheseResult.verificationsELU && projSyntheseResult.doublerideaux)
            {
                projSyntheseResult.syntheseELUEcran2 = GetResultatEluSynthese(myProject.DonneesProjet2, combdec);
            }
            return projSyntheseResult;
        }

        /// <summary>
        /// Resultat de synthese ELS
        /// </summary>
        private static ResultatELSSynthese GetResultatElsSynthese(KReaBusinessLibrary.DonneesInitiales.DonneesProjet donneesProjet, 
                                                                  ICombinaisonsDecoder combdec)
        {
            ResultatELSSynthese synthRes = new ResultatELSSynthese();

            // The list is created before the results check, so a project without results still has
            // an empty, non-null list and a phase count of 0.
            synthRes.lignesSyntheseELS = new List<LigneResultatELSSynthese>();

            if (donneesProjet.ParentProject.HasCalculationResults)
            {
                // The lines come from the project data through the combination decoder, so
                // combination lines appear alongside the phase lines.
                List<KReaBusinessLibrary.Resultats.LigneResultatSynthese> listLignesResSynth = donneesProjet.GetListResultatsSynthese(false, true, combdec);

                foreach (KReaBusinessLibrary.Resultats.LigneResultatSynthese ligneRes in listLignesResSynth)
                {
                    //On evite le cas où le numero de phase est 0 (c'est la synthese de la phase "NULLE" pas besoin de l'intégrer à la synthèse)
                    if (ligneRes.NumeroPhase > 0)
                    {
                        // Each kept line is converted and rounded on its own, and the order from
                        // GetListResultatsSynthese is preserved.
                        synthRes.lignesSyntheseELS.Add(SyntheseEncoder.GetLigneResultatElsSynthese(ligneRes));
                    }
                }
            }

            return synthRes;
        }

        /// <summary>
        /// Resultat de synthese ELU
        /// </summary>
        private static ResultatELUSynthese GetResultatEluSynthese(KReaBusinessLibrary.DonneesInitiales.DonneesProjet donneesProjet, ICombinaisonsDecoder combdec)
        {
            ResultatELUSynthese synthRes = new ResultatELUSynthese();
            // As in the ELS case, the list exists even when the project has no results.
            synthRes.lignesResultats = new List<LigneResultELU>();

            if (donneesProjet.ParentProject.HasCalculationResults)
            {
                List<Phase> phases = donneesProjet.Phasage.Phases;

                foreach (Phase phaseTest in phases)
                {
                    // Phases without results add no lines, so the ELU line count can be lower than
                    // the number of phases.
                    if (phaseTest.HasResults(true))
                    {
                        //Cas des resultats principaux
                        synthRes.lignesResultats.Add(GetLigneResultElu(phaseTest.ResultatsELU, phaseTest.NumeroPhase));

                        // The requested combinations are read from Project.ActiveProject's
                        // options; when combinations are disabled, the list is empty and only the
                        // main line is added for the phase.
                        List<KReaBusinessLibrary.CasDeCharges.Combinaison> listcomb;

                        if (Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.IsEnabled)
                        {
                            listcomb = Project.ActiveProject.ProjectOptions.CombinaisonsDeCharges.GetCombinaisonsDemandeesForPhase(phaseTest.NumeroPhase);
                        }
                        else
                        {
                            listcomb = new List<KReaBusinessLibrary.CasDeCharges.Combinaison>();
                        }

                        ResultatsCombinaisons rescombs = combdec.GetResultatsCombinaisonsForPhase(phaseTest);

                        // Picks screen 1's or screen 2's combination results, depending on whether
                        // this phase belongs to the project's first data set.
                        ResultatsCombinaisonsEcran rescombEcr = phaseTest.ParentPhasage.ParentDonneesProjet.ParentProject.DonneesProjet1 == 
                            phaseTest.ParentPhasage.ParentDonneesProjet ? rescombs.resultatEcran1 : rescombs.resultatEcran2;

                        // The i-th requested combination is paired with the i-th ELU result, so
                        // both lists must be in the same order, and ResultatsELU must have at
                        // least listcomb.Count entries.
                        for (int i = 0; i < listcomb.Count; i++)
                        {
                            synthRes.lignesResultats.Add(GetLigneResultElu(rescombEcr.ResultatsELU[i], phaseTest.NumeroPhase, listcomb[i].Numero));
                        }
                    }
                }
            }

            return synthRes;
        }

        /// <summary>
        /// Resultats pour une synthese cas ELS
        /// </summary>
        static LigneResultatELSSynthese GetLigneResultatElsSynthese(KReaBusinessLibrary.Resultats.LigneResultatSynthese ligneSynthese)
        {
            // Copies the phase and combination numbers unchanged and rounds each measured value
            // before storing it.
            LigneResultatELSSynthese ligneRes = new LigneResultatELSSynthese();

            //synthese
            ligneRes.NumeroPhase = ligneSynthese.NumeroPhase;
            ligneRes.NumeroCombinaison = ligneSynthese.NumeroCombinaison;
            ligneRes.deplacementEnTete = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneSynthese.DeplacementEnTete.Value, 2);
            ligneRes.deplacementMax = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneSynthese.DeplacementMax.Value, 2);
            ligneRes.momentMax = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneSynthese.MomentMax.Value, 2);
            ligneRes.effortTranchantMax = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneSynthese.EffortTranchantMax.Value, 2);
            // The ratio is rounded with precision 3, while the other values use 2.
            ligneRes.rapportButee = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneSynthese.RapportButee.Value, 3);

            // The array is sized from the anchor list, and i tracks the position during the
            // foreach, so the array order is the list's enumeration order.
            ligneRes.effortsAncrages = new double[ligneSynthese.ListEffortsAncrages.Count];

            int i = 0;

            foreach (var listEffortsAncrage in ligneSynthese.ListEffortsAncrages)
            {
                // An entry stores its Effort when one is set; otherwise it falls back to its
                // Moment.
                if (listEffortsAncrage.Value.Effort != null)
                {
                    ligneRes.effortsAncrages[i] = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(listEffortsAncrage.Value.Effort.Value, 2);
                }
                else
                {
                    ligneRes.effortsAncrages[i] = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(listEffortsAncrage.Value.Moment.Value, 2);
                }

                ++i;
            }
            return ligneRes;
        }

        /// <summary>
        /// Converts one Kranz balance line: the situation number plus the reference and
        /// destabilising anchor efforts, both rounded with precision 2.
        /// </summary>
        static LigneResultKranz GetLigneResultKranz(KReaBusinessLibrary.Resultats.LigneVerifBilanKranz ligneRes)
        {
            return new LigneResultKranz
            {
                NumeroSituation = ligneRes.Situation,
                EffortDeReference = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneRes.ValeurCalculEffortAncrageReference.Value, 2),
                EffortDestabilisant = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(ligneRes.ValeurCalculEffortAncrageDestabilisant.Value, 2)
            };
        }

        /// <summary>
        /// Resultats pour une synthese cas ELU
        /// </summary>
        static LigneResultELU GetLigneResultElu(KReaBusinessLibrary.Resultats.ResultatsELU resultatsELU, int numeroPhase, int numeroCombinaison = 0)
        {
            // numeroCombinaison defaults to 0 for a phase's main results, and combination lines
            // pass their own number.
            LigneResultELU ligneRes = new LigneResultELU();

            ligneRes.NumeroPhase = numeroPhase;
            ligneRes.NumeroCombinaison = numeroCombinaison;

            // Any ResultatsELU that is not ResultatsELUMEL is cast to ResultatsELUMISS, and that
            // cast throws InvalidCastException if the object is neither type.
            if (resultatsELU is KReaBusinessLibrary.Resultats.ResultatsELUMEL)
            {
                //ELU MEL
                ligneRes.PointMomentNulZc = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifDefButMEL.PointMomentNul.Value, 2);
                ligneRes.PointPressionNulleZ0 = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifDefButMEL.PointPressionNulle.Value, 2);
                ligneRes.PointTransitionZn = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifDefButMEL.PointTransition.Value, 2);
                ligneRes.ContreButeeNecessaireCtd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifDefButMEL.ContreButeeEquilibreEffortsHorizontaux.Value, 2);
                ligneRes.ContreButeeDisponibleCmd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifDefButMEL.ContreButeeMobilisableZn.Value, 2);

                ligneRes.ResultanteVerticaleTerresPvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifBilanVertMEL.ResultanteVerticalPressionTerres.Value, 2);
                ligneRes.ResultanteVerticaleTirantsTvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifBilanVertMEL.ResultanteVerticalEffortsTirants.Value, 2);
                ligneRes.ResultanteVerticaleForcesFvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifBilanVertMEL.ResultanteVerticalEffortsLineaires.Value, 2);
                ligneRes.ResultanteVerticalePoidsEcranPd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMEL)resultatsELU).VerifBilanVertMEL.PoidsEcran.Value, 2);
            }
            else
            {
                //ELU MISS
                ligneRes.MISSButeeMobilisableBmd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifDefButMISS.ValeurCalculResultanteButeeMobilisable.Value, 2);
                // MEL-only fields are left at their defaults on MISS lines, and the MISS-only
                // fields stay at their defaults on MEL lines.
                ligneRes.MISSButeeMobiliseeBtd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifDefButMISS.ValeurCalculResultanteButeeMobilisee.Value, 2);
                ligneRes.ResultanteVerticaleTerresPvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifBilanVertMISS.ResultanteVerticalPressionTerres.Value, 2);
                ligneRes.ResultanteVerticaleTirantsTvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifBilanVertMISS.ResultanteVerticalEffortsTirants.Value, 2);
                ligneRes.ResultanteVerticaleForcesFvd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifBilanVertMISS.ResultanteVerticalEffortsLineaires.Value, 2);
                ligneRes.ResultanteVerticalePoidsEcranPd = KReaBusinessLibrary.ConvertibleData.DataHelper.ScientificRound(((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifBilanVertMISS.PoidsEcran.Value, 2);
                // Only MISS lines get a Kranz list, with one entry for each Kranz balance line, in
                // its original order.
                ligneRes.lignesResultatsKranz = new List<LigneResultKranz>();

                foreach (KReaBusinessLibrary.Resultats.LigneVerifBilanKranz ligneVerifBilanKranz in ((KReaBusinessLibrary.Resultats.ResultatsELUMISS)resultatsELU).VerifBilanKranz.LignesVerifBilanKranz)
                {
                    ligneRes.lignesResultatsKranz.Add(GetLigneResultKranz(ligneVerifBilanKranz));
                }

            }
            return ligneRes;
        }
    }
}
