/*
 * Keeps the ordered list of phases of a project and answers queries over the actions those phases
 * contain: the actions of one type from the first phase up to a given phase, the latest action of
 * a type on a wall side, and whether another action deactivates or modifies a given one.
 * GetActionsFromInitialPhaseToPhase is the core query, and the activation and selected-phase
 * helpers are thin wrappers over it. UpdateResultatsEnveloppes splits the phases into ranges and
 * appends one envelope result per range to the ELS or ELU list. Integrity checks, automatic-action
 * updates, inversion and transposition are passed down to every phase in list order.
 * ParentDonneesProjet is excluded from XML serialization, yet the water-level and selected-phase
 * queries reach through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.ConvertibleData;

using KReaBusinessLibrary.Resultats;

namespace KReaBusinessLibrary
{
    public class Phasage : ITransposable
    {
        //**************************************
        //***  populated bu deserialize        *
        #region populated bu deserialize

        [System.Xml.Serialization.XmlIgnore]
        public DonneesProjet ParentDonneesProjet { get; set; } 

        #endregion
        //**************************************

        public List<Phase> Phases { get; set; }

        //able to fill the envelop table

        public List<ResultatsEnveloppe> ResultatsEnveloppesELS { get; set; }
        /// <summary>
        /// UpdateResultatsEnveloppes only ever appends to these two lists, and nothing in this
        /// class clears them.
        /// </summary>
        public List<ResultatsEnveloppe> ResultatsEnveloppesELU { get; set; }

        public ErrorMessages ErrorMessages { get; set; }

        
        /// <summary>
        /// Every collection starts out empty rather than null, so loops over Phases or the envelope
        /// lists need no null checks.
        /// </summary>
        private Phasage()
            : base()
        {
            ResultatsEnveloppesELS = new List<ResultatsEnveloppe>();
            ResultatsEnveloppesELU = new List<ResultatsEnveloppe>();
            ErrorMessages = new ErrorMessages();
            Phases = new List<Phase>();
        }

        #region write operation


        /// <summary>
        /// Chains to the private constructor for the empty lists, then links back to the owning
        /// project data that GetNiveauNappe and GetActionsActivesAtSelectedPhase read through.
        /// </summary>
        public Phasage(DonneesProjet donneesProjet)
            : this()
        {
            ParentDonneesProjet = donneesProjet;
        }


        /// <summary> 
        /// cette methode est utilisée lors de la création d'un nouveau sous-projet ,aux endroits où la phase "source" n'existe pas encore
        /// nous init. au minimum la phase Source
        /// </summary>
        /// 
        public void InitSource()
        {
            // A phase is added only when the list is empty, so repeated calls still leave a single
            // source phase; the new Phase receives this phasage as its constructor argument.
            if (Phases.Count == 0)
            {
                Phase s = new Phase(this);
                Phases.Add(s);
            }
        }

        /// <summary>
        /// phaseIndexEnd is an index into the list after the removal: moving index 1 to 3 in
        /// [A,B,C,D] first gives [A,C,D] and then [A,C,D,B].
        /// </summary>
        public void MovePhase(int phaseIndexStart, int phaseIndexEnd)
        {
            Phase p = Phases[phaseIndexStart];
            Phases.RemoveAt(phaseIndexStart);
            Phases.Insert(phaseIndexEnd, p);
        }


        #endregion


        #region proto actions


        /// <summary>
        /// The phasage stores no water levels itself and asks the parent project data for them.
        /// </summary>
        internal Data GetNiveauNappe(int numeroPhase, KReaAction.EnumCoteParoi duCote)
        {
            return ParentDonneesProjet.GetNiveauNappe(numeroPhase, duCote);
        }

        /// <summary>
        /// -1 selects the last phase, so there must be at least one phase. Phase errors are kept
        /// and deactivated targets are not filtered out, but Desactiver actions themselves never
        /// appear in the result, because they are only recorded as targets.
        /// </summary>
        public List<KReaAction> GetAllActionsOfType(KReaAction.EnumActions typeAction, int jusquALaPhase = -1, bool onlyActivation = false)
        {
            if (jusquALaPhase == -1)
            {
                jusquALaPhase = Phases.Count - 1;
            }
            return GetActionsFromInitialPhaseToPhase(typeAction, Phases[jusquALaPhase], this, true, true, false, null, onlyActivation);
        }

        /// <summary>
        /// delete all actions of the given type in every phase
        /// </summary>
        /// <param name="typeAction"></param>
        public void DeleteAllActionsOfType(KReaAction.EnumActions typeAction)
        {
            KReaAction candidateAction = null;
            for (int iPhase = 0; iPhase < Phases.Count; iPhase++)
            {
                // Walking backwards means removing an action never shifts the index of an action
                // that has not been visited yet.
                for (int iAction = Phases[iPhase].Actions.Count - 1; iAction >= 0; iAction--)
                {
                    candidateAction = Phases[iPhase].Actions[iAction];
                    if (candidateAction.TypeAction.Equals(typeAction))
                    {
                        Phases[iPhase].Actions.Remove(candidateAction);
                    }
                }
            }
        }

        /// <summary>
        /// Linear search over every phase in order; the first action with a matching Identifiant is
        /// returned, and null if none matches.
        /// </summary>
        public KReaAction GetActionInPhasageByGUID(Guid identifiant)
        {
            foreach (Phase phase in Phases)
            {
                foreach (KReaAction action in phase.Actions)
                {
                    if (action.Identifiant == identifiant)
                    {
                        return action;
                    }
                }
            }
            return null;

        }


        /// <summary>
        /// Phases are matched on Identifiant, not on position; null when no phase matches.
        /// </summary>
        public Phase GetPhaseInPhasageByGUID(Guid identifiant)
        {
            foreach (Phase phase in Phases)
            {
                if (phase.Identifiant == identifiant)
                {
                    return phase;
                }
            }
            return null;

        }


        // Prend en compte les actions désactivées !
        public List<KReaAction> GetActionsFromInitialPhaseToPhase(KReaAction.EnumActions typeAction, Phase atPhase, Phasage inPhasage,
                                            bool atPhaseIncluse = true, bool withHasError = true, bool onlyActionsActives = true, KReaAction atCurrentAction = null, bool onlyActivation = false)
        {
            ActionDesactivable ad;
            // renvoie la liste des actions du type indiqué de la phase 0 à la phase souhaitée
            List<KReaAction> returnedList = new List<KReaAction>();
            // Collects the targets of Desactiver and Modifier actions; their targets are later
            // removed from the result when onlyActionsActives is set.
            List<KReaAction> desactiveActionsList = new List<KReaAction>();

            // The stop phase is found by comparing NumeroPhase, not list position or reference; if
            // no phase has that number, every phase is scanned.
            for (int iPhase = 0; iPhase < inPhasage.Phases.Count; iPhase++)
            {
                // When the stop phase is excluded, the loop breaks before reading it; otherwise
                // the check at the bottom breaks after reading it.
                if (!atPhaseIncluse)
                {
                    if (inPhasage.Phases[iPhase].NumeroPhase == atPhase.NumeroPhase)
                    {
                        break;
                    }
                }
                foreach (KReaAction action in inPhasage.Phases[iPhase].GetListeDesActionsDuType(typeAction, atCurrentAction))
                {

                    // This break leaves only the current phase's action loop; later phases up to
                    // atPhase are still read.
                    if (atCurrentAction != null && action.Identifiant == atCurrentAction.Identifiant)
                    {
                        break;
                    }

                    if (withHasError || !action.HasError)
                    {
                        // Ordinary actions are always kept. A deactivatable action is kept when it
                        // activates; Desactiver and Modifier record their target, and only
                        // Modifier is kept too. With onlyActivation set, Modifier actions are
                        // skipped entirely.
                        if (!(action is ActionDesactivable))
                        {
                            returnedList.Add(action);
                        }
                        else
                        {
                            ad = (ActionDesactivable)action;
                            if (ad.TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                                returnedList.Add(ad);

                            else if (!onlyActivation || ad.TypeActivation == KReaAction.EnumActiverDesactiver.Desactiver)
                            {
                                desactiveActionsList.Add(ad.ActionCible);

                                if (ad.TypeActivation == KReaAction.EnumActiverDesactiver.Modifier)
                                    returnedList.Add(ad);

                            }
                        }
                    }
                }
                if (inPhasage.Phases[iPhase].NumeroPhase == atPhase.NumeroPhase)
                {
                    break;
                }
            }

            // Si on ne souhaite voir que les actions qui activer ou désactiver, in s'arrête ici:
            if (onlyActivation && !onlyActionsActives)
                return returnedList;

            // Elimine de la liste les actions désactivées:
            List<KReaAction> returnedListWithoutInactivesActions = new List<KReaAction>();
            // Example: anchor A in phase 0 and a Modifier M targeting A in phase 2. Up to phase 2
            // with onlyActionsActives, the result is [M], since A is in desactiveActionsList; up
            // to phase 1 it is [A]. Membership is tested with List.Contains.
            foreach (KReaAction action in returnedList)
            {
                if (onlyActionsActives)
                {
                    if (!desactiveActionsList.Contains(action))
                    {
                        returnedListWithoutInactivesActions.Add(action);
                    }
                }
                else
                {
                    returnedListWithoutInactivesActions.Add(action);
                }
            }
            return returnedListWithoutInactivesActions;
        }
        /// <summary>
        /// Only phases from index iPhase to the end are touched, and only where CanSetEcranConsole
        /// allows it; an iPhase past the end changes nothing.
        /// </summary>
        public void ResetCantileverFrom(int iPhase)
        {
            for (int j = iPhase; j < Phases.Count; j++)
            {
                if (Phases[j].CanSetEcranConsole)
                {
                    Phases[j].EcranConsole = true;
                }
            }
        }

        

        /// <summary>
        /// Keeps actions that have errors but drops deactivated or modified targets; by default the
        /// actions of atPhase itself are excluded.
        /// </summary>
        public List<KReaAction> GetActionsActivesAtPhase(KReaAction.EnumActions typeAction, Phase atPhase, Phasage inPhasage, bool phaseIncluse = false,  KReaAction atCurrentAction = null)
        {
            return GetActionsFromInitialPhaseToPhase(typeAction, atPhase, inPhasage, phaseIncluse, true, true, atCurrentAction);
        }

        public List<KReaAction> GetActionsActivesAtSelectedPhase(KReaAction.EnumActions typeAction, bool phaseIncluse = false,  KReaAction atCurrentAction = null)
        {
            // SelectedPhaseIndex is used directly as a list index, so ParentDonneesProjet and its
            // ParentProject must be set and the index must be in range.
            Phase selectedPhase = Phases[this.ParentDonneesProjet.ParentProject.SelectedPhaseIndex];
            return GetActionsActivesAtPhase(typeAction, selectedPhase, this, phaseIncluse,  atCurrentAction);
        }

        #endregion

        #region more specific functions

        /// <summary>
        /// si la dernière actionExcavation est à une phase *postérieure* à der, alors le talus est celui indiqué par der (null par défaut)
        /// sinon, c'est le talus  de l'action excavation
        /// 
        /// </summary>
        /// <param name="numPhase"></param>
        /// <param name="duCote"></param> 
        /// <returns></returns>

        public OptionTalusRisberme GetDerniereOptionTalusRisberme(int numPhase, KReaAction.EnumCoteParoi duCote)
        {
            ActionRemblaiement der = (ActionRemblaiement)GetDerniereAction(KReaAction.EnumActions.Remblaiement, duCote, numPhase);
            ActionExcavationEau derE = (ActionExcavationEau)GetDerniereAction(KReaAction.EnumActions.ExcavationEau, duCote, numPhase);

            OptionTalusRisberme optionTalusRisberme = null;

            if (derE != null)
            {
                if (der != null)
                {
                    // The later phase wins; when the phase numbers are equal, the excavation's
                    // option is used. For example, a fill and an excavation both in phase 3 give
                    // derE's option.
                    optionTalusRisberme = der.ParentPhase.NumeroPhase > derE.ParentPhase.NumeroPhase ? der.optionTalusRisberme : derE.optionTalusRisberme;
                }
                else
                {
                    optionTalusRisberme = derE.optionTalusRisberme;
                }
            }
            else
            {
                // Même si l'excavation a été désactivée (ou modifiée) c'est l'option de talus de la dernière action remblaiement qui fonctionne
                if (der != null)
                {
                    optionTalusRisberme = der.optionTalusRisberme;
                }
            }

            return optionTalusRisberme;
        }

        /// <summary>
        /// aLaPhase is a list index. Phases are scanned from that index down to 0, and each phase's
        /// actions from last to first. A side matches when it is equal, when the action applies to
        /// both sides, or when the query asks for both sides.
        /// </summary>
        public KReaAction GetDerniereAction(KReaAction.EnumActions typeAction, KReaAction.EnumCoteParoi coteParoi, int aLaPhase, KReaAction actionCourante = null)
        {
            bool bTrouve = false; // La dernière excavation a été trouvée ?
            bool bStart = false; // On va atteindre la phase de actionCourante ?

            int i = aLaPhase;
            KReaAction rBestMatch = null;

            KReaAction cand = null ;

            // Without actionCourante the scan stops at the first hit, the last matching action of
            // the phase. With actionCourante, bTrouve is checked only between phases.
            while (!bTrouve && i >= 0)
            {
                for (int j = Phases[i].Actions.Count - 1; j >= 0; j--)
                {
                    cand = Phases[i].Actions[j];

                    if (cand.TypeAction == typeAction && !bStart)
                    {
                        if (cand.CoteApplication == coteParoi ||
                            cand.CoteApplication == KReaAction.EnumCoteParoi.GaucheEtDroite ||
                            coteParoi == KReaAction.EnumCoteParoi.GaucheEtDroite)
                        {
                            // Example with actionCourante C: phase [X1, C, X2] returns X2 as soon
                            // as C is met. Phase [X1, C] sets bStart at C, so X1 is skipped. If
                            // the phase below is [Y1, Y2], Y2 and then Y1 overwrite rBestMatch,
                            // and Y1 is returned.
                            if (actionCourante != null)
                            {
                                if (cand.Identifiant == actionCourante.Identifiant)
                                {
                                    if (rBestMatch != null)
                                    {
                                        return rBestMatch;
                                    }
                                    else
                                    {
                                        bStart = true;
                                    }
                                }
                                else
                                {
                                    rBestMatch = cand;
                                    bTrouve = true;
                                }
                            }
                            else
                            {
                                rBestMatch = cand;
                                bTrouve = true;
                                break;
                            }
                        }
                    }
                }
                i--;
                // bStart is reset for each phase, so the skip after actionCourante applies only
                // inside the phase where it was found.
                bStart = false;
            }
            return rBestMatch;
        }

        /// <summary>
        /// Each phase is asked in turn and the first positive answer ends the search; with no
        /// phases the result is false.
        /// </summary>
        public bool ExisteAction(KReaAction.EnumActions typeAction)
        {
            foreach (Phase phase in Phases)
            {
                if (phase.ExisteAction(typeAction))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckIfActionIsDesactiveOrModify(KReaAction action)
        {
            // On ne peut pas désactiver une action qui n'est pas désactivable !!!
            if (!(action is ActionDesactivable))
                return false;

            ActionDesactivable ad = null;
            // Every phase is searched, including phases after the action's own, and TypeActivation
            // is not checked: any deactivatable action whose target has the same Identifiant
            // counts.
            foreach (Phase phase in Phases)
            {
                foreach(KReaAction act in phase.Actions)
                {
                    if (act is ActionDesactivable)
                    {
                        ad = act as ActionDesactivable;
                        if (ad.ActionCible != null && ad.ActionCible.Identifiant == action.Identifiant)
                            return true;
                    }
                }
            }
            return false;
        }

        #endregion


        #region Envelope calculation

        /// <summary>
        /// Copies the Enveloppe flag by position, not by identifier, so the other phasage needs at
        /// least as many phases as this one.
        /// </summary>
        public void ImportAskedEnv(Phasage phasage)
        {
            for (int i = 0; i < Phases.Count; i++)
            {
                Phases[i].Enveloppe = phasage.Phases[i].Enveloppe;
            }
        }

        /// <returns>true si les résats d'origines aussi bien que les résultats complémentaires passent le test d'integrité</returns>
        public bool CheckIntegrity()
        {
            // The flag is not short-circuited, so each phase's CheckIntegrity runs even after an
            // earlier phase has failed.
            bool retour = true;
            foreach (Phase phase in Phases)
            {
                if (!phase.CheckIntegrity())
                    retour = false;
            }


            return retour;
        }

        /// <summary>
        /// mettre toutes les actions automatiques à jour
        /// </summary>
        public void UpdateActionsAutomatiques()
        {
            foreach (Phase phase in Phases)
            {
                phase.UpdateActionsAutomatiques();
            }
        }

        /// <summary>
        /// Phase 0 is never part of an envelope; ranges start at phase 1. A middle phase with
        /// results and the Enveloppe flag closes a range, and the last phase closes the final range
        /// whatever its flag. With 6 phases and the flag on phase 3, the ranges are [1,3] and
        /// [4,5]. With 5 phases and the flag on phase 3, they are [1,3] and [4,4]. With 2 or fewer
        /// phases, nothing is built.
        /// </summary>
        public void UpdateResultatsEnveloppes(EnumTypeVerification ELUELS)
        {

            if (Phases.Count > 2)
            {
                Phase phaseDebut = Phases[1];

                // The boolean argument is true for ELU and false for ELS. If phase 1 has no
                // results, no envelope is built at all.
                if (phaseDebut.HasResults(ELUELS == EnumTypeVerification.ELU))
                {
                    ResultatsEnveloppe resultatEnveloppe;
                    for (int i = 2; i < Phases.Count - 1; i++)
                    {
                        //Si on a une enveloppe ou la phase de fin d'enveloppe, et une enveloppe, l'enveloppe de [phaseDebut, Phases[i]]
                        if (Phases[i].HasResults(ELUELS == EnumTypeVerification.ELU) && Phases[i].Enveloppe)
                        {
                            resultatEnveloppe = new ResultatsEnveloppe(phaseDebut, Phases[i]);
                            resultatEnveloppe.InitFromResultats(this, ELUELS);

                            if (i + 1 < Phases.Count)
                            {
                                phaseDebut = Phases[i + 1];
                            }
                            if (ELUELS == EnumTypeVerification.ELS)
                            {
                                ResultatsEnveloppesELS.Add(resultatEnveloppe);
                            }
                            else
                            {
                                ResultatsEnveloppesELU.Add(resultatEnveloppe);
                            }
                        }
                    }

                    // Dernier enveloppe !!!
                    if (Phases[Phases.Count - 1].HasResults(ELUELS == EnumTypeVerification.ELU))
                    {
                        resultatEnveloppe = new ResultatsEnveloppe(phaseDebut, Phases[Phases.Count - 1]);
                        resultatEnveloppe.InitFromResultats(this, ELUELS);
                        if (ELUELS == EnumTypeVerification.ELS)
                        {
                            ResultatsEnveloppesELS.Add(resultatEnveloppe);
                        }
                        else
                        {
                            ResultatsEnveloppesELU.Add(resultatEnveloppe);
                        }
                    }
                }
            }
        }

        public void ResetCoefficientsMEL()
        {
           // mise à jour des actions coeffs * avec la derniere valeur de valeurCoeffGlobalX
           // remise à 1 des  actions "Globales"
            List<KReaAction> listeCoefficientsMEL = GetAllActionsOfType(KReaAction.EnumActions.CoefficientMEL);
            if (listeCoefficientsMEL == null)
            {
                return;
            }
            foreach (ActionCoefficientMEL action in listeCoefficientsMEL)
            {
                action.GlobalInit();
            }
        }

        /// <summary>
        /// Counts across all phases. With onlyActivation set, only Desactiver actions are left out,
        /// so Activer, Modifier and Desactiver give 2 instead of 3.
        /// </summary>
        public int CountActionAncrageLiaison(bool onlyActivation)
        {
            int count = 0;
            foreach (Phase phase in Phases)
            {
                foreach (ActionAncrageLiaison action in phase.GetListeDesActionsDuType(KReaAction.EnumActions.AncrageLiaison))
                {
                    if (!(onlyActivation && action.TypeActivation == KReaAction.EnumActiverDesactiver.Desactiver))
                        count++;
                }
            }
            return count;
        }

        #endregion



        /// <summary>
        /// Inversion is done by each phase in list order; the phasage itself keeps no side-specific
        /// state.
        /// </summary>
        internal void InverseAction()
        {
            foreach (Phase phase in Phases)
            {
                phase.InverseAction();
            }
        }

        /// <summary>
        /// Implements ITransposable by passing the same reference value to each phase in list
        /// order.
        /// </summary>
        public void Transpose(double refValue)
        {
            foreach (Phase phase in Phases)
            {
                phase.Transpose(refValue);
            }
        }
    }
}
