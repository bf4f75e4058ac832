/*
 * Models a Caquot surcharge on one side of the wall during one phase: a pressure q at a level z,
 * with a permanent or variable nature. The phase-bound constructor sets the identity defaults and
 * seeds z from the ground or roof level of that side. CheckIntegrity reparses z and q, keeps z
 * between the wall foot and the ground level, and checks the target of any non-activating entry.
 * GetStringToPrint builds localized summary lines, and InitFromDataLineDescriptor loads q from an
 * imported data line.
 */
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionSurchargeCaquotPhasage
        : ActionDesactivableCombinable, IActionSurcharge
    {
        /// <summary>
        /// Shared by the phase constructor and the data-line import, so both of them reset the side
        /// to Gauche and clear IsAutomaticallyGenerated.
        /// </summary>
        private void InitInfo()
        {
            TypeAction = KReaAction.EnumActions.SurchargeCaquotPhasage;
            CoteApplication = KReaAction.EnumCoteParoi.Gauche;
            IsAutomaticallyGenerated = false;
            InitDataMembers();
        }

        /// <summary>
        /// Also runs at the start of CheckIntegrity, so z and q are rebuilt before any check reads
        /// them, even on objects made through the parameterless constructor.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauApplication = DataHelper.GetInitializedData(this.NiveauApplication, "z", EnumDataType.DistanceCote, false);
            ValeurSurcharge = DataHelper.GetInitializedData(this.ValeurSurcharge, "q", EnumDataType.Pression, true);
        }

        /// <summary>
        /// Only the level z is transposed; q keeps its value.
        /// </summary>
        public override void Transpose(double refValue)
        {
            this.NiveauApplication.Transpose(refValue);
        }

        /// <summary>
        /// Needs ParentPhase and CoteApplication to be set first; z keeps its previous value when
        /// the ground or roof level is null or void.
        /// </summary>
        public void InitValues()
        {
            Data nivActuel = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, false);
            if (!DataHelper.IsNullOrVoid(nivActuel))
            {
                NiveauApplication.CopyFrom(nivActuel);
            }
        }

        #region Fields

        public Data NiveauApplication { get; set; }
        public Data ValeurSurcharge { get; set; }

        public KReaAction.EnumNatureChargePermanenteVariable NatureSurchargePermanenteVariable { get; set; }

        /// <summary>
        /// Computed and not serialized: an activating entry gets its own rank among Caquot actions
        /// in the phasage, other entries reuse their target's number, and an entry with no target
        /// reports 0.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    return this.GetNumeroActionInPhasage<ActionSurchargeCaquotPhasage>();
                }
                else if (ActionCible != null)
                {
                    return ActionCible.NumeroAction;
                }
                return 0;
            }
        }

        /// <summary>
        /// Read by CheckIntegrity only under PelviRen, to take the side and q from the preceding
        /// excavation or backfill action.
        /// </summary>
        public bool IsAutomaticallyGenerated { get; set; }
        #endregion
        #region Constructor

        public ActionSurchargeCaquotPhasage()
            : base()
        {
        }

        /// <summary>
        /// InitInfo must set the side before InitValues reads it, and ParentPhase must be assigned
        /// before InitValues walks up to the project data.
        /// </summary>
        public ActionSurchargeCaquotPhasage(Phase parentPhase)
            : base()
        {
            InitInfo();
            this.ParentPhase = parentPhase;
            // Activée par défaut
            this.TypeActivation = KReaAction.EnumActiverDesactiver.Activer;
            this.NatureSurchargePermanenteVariable = KReaAction.EnumNatureChargePermanenteVariable.Permanente;
            InitValues();
        }

        #endregion
        #region Methods
        /// <summary>
        /// Always true after phase 0. In phase 0 it starts false and becomes true only when exactly
        /// one other Caquot action remains after this one is removed, and that action has the same
        /// q, the same z and the same nature on the opposite side. With none, or with two or more
        /// others, it stays false.
        /// </summary>
        public bool CheckInitial()
        {
            bool ok = true;
            // Si phase 1 et une charge caquot est déjà définie avec des valeurs identitques, mais paroi différente
            // et qu'on est pas en mode modification, c'est qu'on a oublié de sélectionner la bonne case, 
            // on a pas de place à ce niveau pour un message.
            // Phase 1
            if (this.ParentPhase.NumeroPhase == 0)
            {
                ok = false;
                // on recherche les autres charges caquot
                List<KReaAction> lstCaquot = this.ParentPhase.ParentPhasage.GetAllActionsOfType(KReaAction.EnumActions.SurchargeCaquotPhasage, 0, true);
                // certaines peuvent être génériques, dont l'action courante : on élimine :
                lstCaquot.Remove(this);
                if (lstCaquot.Count > 0 && lstCaquot.Count == 1)
                {
                    ActionSurchargeCaquotPhasage autreCaquot = (ActionSurchargeCaquotPhasage)lstCaquot[0];
                    ok = autreCaquot.ValeurSurcharge.Value == this.ValeurSurcharge.Value
                        && autreCaquot.NiveauApplication.Value == this.NiveauApplication.Value
                        && autreCaquot.NatureSurchargePermanenteVariable == this.NatureSurchargePermanenteVariable
                        && autreCaquot.CoteApplication != this.CoteApplication;
                }
            }
            return ok;
        }


        /// <summary>
        /// Returns true only when no error was added. Activer and Modifier entries both get q
        /// reparsed. An Activer entry also has z parsed and bound-checked, while a Modifier entry
        /// copies z and its side from the target.
        /// </summary>
        public override bool CheckIntegrity()
        {
            InitDataMembers();
            ErrorMessages.Clear();

            // Check non doublon
            if (!CheckInitial())
            {
                AddError(null, "SurchargeCaquotPanel.DeuxCotePhaseInitiale");
            }

            if (this.TypeActivation == KReaAction.EnumActiverDesactiver.Activer || this.TypeActivation == KReaAction.EnumActiverDesactiver.Modifier)
            {
                Data dParsed;
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    if (NiveauApplication == null)
                    {
                        NiveauApplication = new Data("z", EnumDataType.DistanceCote, false);
                    }

                    // CheckDataFormat adds any format error to ErrorMessages; when it yields
                    // nothing usable, the bound checks below are skipped.
                    dParsed = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);
                    if (!DataHelper.IsNullOrVoid(dParsed))
                    {
                        NiveauApplication.CopyFrom(dParsed);

                        // Cas PelviRen
                        if (this.IsAutomaticallyGenerated && Configuration.ProgramName == Configuration.EnumProgram.PelviRen
                            && ParentPhase.Actions.IndexOf(this) > 0
                            && (ParentPhase.Actions[ParentPhase.Actions.IndexOf(this) - 1].TypeAction == KReaAction.EnumActions.ExcavationEau
                                || ParentPhase.Actions[ParentPhase.Actions.IndexOf(this) - 1].TypeAction == KReaAction.EnumActions.Remblaiement))
                        {
                            // The side comes from the action just before this one in the phase
                            // list, and q from the last Caquot action on that side before this
                            // one.
                            CoteApplication = ParentPhase.Actions[ParentPhase.Actions.IndexOf(this) - 1].CoteApplication;
                            KReaAction act = ParentPhase.ParentPhasage.GetDerniereAction(KReaAction.EnumActions.SurchargeCaquotPhasage, CoteApplication,
                                ParentPhase.NumeroPhase, this);
                            if (act != null) ValeurSurcharge.CopyFrom(((ActionSurchargeCaquotPhasage)act).ValeurSurcharge);
                        }

                        // No debordement
                        Data dNivSolToit = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, true);
                        // In PelviRen the level always follows the ground level, which overrides
                        // what was typed. The bound checks below still test the parsed value
                        // (dParsed), not the overridden level.
                        if (Configuration.ProgramName == Configuration.EnumProgram.PelviRen)
                        {
                            NiveauApplication.CopyFrom(dNivSolToit);
                        }

                        Data dNivPiedEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran();
                        // The parsed z fails when it is not above the wall foot, and again when it
                        // is above the ground or roof level of its side.
                        if (!Project.Point1EstAuDessusDePoint2(dParsed, dNivPiedEcran))
                        {
                            AddError(NiveauApplication, "SurchargeBoussinesqPanel.ZInfCotePiedEcran");
                        }

                        if (Project.Point1EstAuDessusDePoint2(dParsed, dNivSolToit))
                        {
                            AddError(NiveauApplication, "SurchargeBoussinesqPanel.ZSupCoucheSol");
                        }
                    }
                }
                else if (ActionCible != null)
                {
                    if (NiveauApplication == null)
                    {
                        NiveauApplication = new Data("z", EnumDataType.DistanceCote, false);
                    }
                    // A Modifier entry cannot change geometry, so its z and side always come from
                    // the target, which the cast requires to be a Caquot action.
                    NiveauApplication.CopyFrom(((ActionSurchargeCaquotPhasage)ActionCible).NiveauApplication);
                    CoteApplication = ((ActionSurchargeCaquotPhasage)ActionCible).CoteApplication;
                }

                dParsed = DataHelper.CheckDataFormat(ValeurSurcharge, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(dParsed))
                {
                    ValeurSurcharge.CopyFrom(dParsed);
                }

                // No talus-risberme
                if (Configuration.ProgramName == Configuration.EnumProgram.PelviRen)
                {
                    // Under PelviRen, the surcharge is refused when the last talus/berm option for
                    // this phase and side is active.
                    OptionTalusRisberme option = ParentPhase.ParentPhasage.GetDerniereOptionTalusRisberme(ParentPhase.NumeroPhase, CoteApplication);
                    if (option != null && option.IsActif)
                    {
                        AddError(ValeurSurcharge, "SurchargeCaquotPanel.NonCompatibleAvecTalusRisberme");
                    }
                }

                // Nature du surcharge perm / var
                if (ParentPhase.NumeroPhase > 0 && TypeActivation == KReaAction.EnumActiverDesactiver.Activer
                    && !Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
                {
                    // Only activating entries after phase 0 reach this check.
                    AddError(null, "CommonErrors.AucuneSelection");
                }
            }
            if (TypeActivation != KReaAction.EnumActiverDesactiver.Activer)
            {
                // Comboboxde sélection de charge - erreur si rien
                List<KReaAction> lstActionsPrecedentes = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(TypeAction, ParentPhase, ParentPhase.ParentPhasage, true, this);
                // A stored target that is not among the earlier active actions of this type is
                // cleared, which then raises the missing-selection error.
                if (ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(lstActionsPrecedentes, ActionCible.Identifiant))
                {
                    // action rechargée depuis le projet ne nous concerne pas
                    ActionCible = null;
                }
                if (ActionCible == null)
                {
                    AddError(null, "ButonPanel.AucuneSelection");
                }
            }
            return !HasError;
        }

        /// <summary>
        /// Prints the same lines for every activation type: a header with the side, then z and q,
        /// and the nature only when forElu is true. Keys come from the runtime type name, for
        /// example "KreaPrintSynthPhas.ActionSurchargeCaquotPhasage.Gauche" for the left side.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0} {1}",
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), CoteApplication), LocalizedGroup.Controls]));
            lines.Add(string.Format("\t{0} {1}",
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                NiveauApplication.DisplayUnitAndValue));
            lines.Add(string.Format("\t{0} {1}",
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                ValeurSurcharge.DisplayUnitAndValue));
            if (forElu)
            {
                lines.Add(string.Format("\t{0} {1}",
                    Project.Localizer["KreaPrintSynthPhas.Action.Nature", LocalizedGroup.Controls],
                    NatureSurchargePermanenteVariable.LocalizedString()));
            }
            return lines;
        }

        /// <summary>
        /// Sets only q, from parameter 1; z, the nature and ParentPhase are left untouched, and
        /// InitInfo resets the side to Gauche.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            InitInfo();
            ValeurSurcharge.Value = oLine.ParametreValueConverted(1, EnumDataType.Pression);
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsChargementsForcesMoments.SurchargeCaquot", LocalizedGroup.Enumerations];
        }

        #endregion
    }
}
