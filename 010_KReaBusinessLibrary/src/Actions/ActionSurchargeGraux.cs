/*
 * Models a Graux surcharge on one side of the wall during one phase: a pressure q with level z,
 * distance x, width L, two dimensionless coefficients αa and αb, and a permanent or variable
 * nature. The phase-bound constructor sets the defaults, creates the Data members and seeds z from
 * the ground or roof level. CheckIntegrity reparses every field, keeps z between the wall foot and
 * the ground level inside the definition body, and requires x and L to be positive. A Modifier
 * entry inherits all geometry from its target and changes only q, which is also all that
 * GetStringToPrint shows for it. InitFromDataLineDescriptor maps an imported line onto the fields
 * and takes the side from the sign of x.
 */
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionSurchargeGraux
        : ActionDesactivableCombinable, IActionSurcharge
    {
        #region Fields
        public Data NiveauApplication { get; set; }
        public Data DistanceEcran { get; set; }
        public Data LargeurApplication { get; set; }
        public Data ValeurSurcharge { get; set; }
        public Data AngleConstantFormuleTangente { get; set; }
        public Data ProportionnaliteTangenteAngleFrottement { get; set; }

        public KReaAction.EnumNatureChargePermanenteVariable NatureSurcharge { get; set; }

        /// <summary>
        /// Computed and not serialized: an activating entry gets its own rank among Graux actions,
        /// other entries reuse their target's number, and an entry with no target reports 0.
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    return this.GetNumeroActionInPhasage<ActionSurchargeGraux>();
                }
                else if (ActionCible != null)
                {
                    return ActionCible.NumeroAction;
                }
                return 0;
            }
        }

        #endregion

        #region Ctor
        public ActionSurchargeGraux()
            : base()
        {
        }

        /// <summary>
        /// InitDataMembers must run before InitValues, because InitValues copies into
        /// NiveauApplication, and ParentPhase must be set before both.
        /// </summary>
        public ActionSurchargeGraux(Phase parentPhase)
            : base()
        {
            this.ParentPhase = parentPhase;
            TypeAction = KReaAction.EnumActions.SurchargeGraux;
            // Activée par défaut
            this.TypeActivation = KReaAction.EnumActiverDesactiver.Activer;
            CoteApplication = KReaAction.EnumCoteParoi.Gauche;
            NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Permanente;
            InitDataMembers();
            InitValues();
        }

        #endregion

        /// <summary>
        /// Also called at the start of CheckIntegrity, so all six members are rebuilt before
        /// parsing, even on objects made through the parameterless constructor.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauApplication = DataHelper.GetInitializedData(this.NiveauApplication, "z", EnumDataType.DistanceCote, false);
            DistanceEcran = DataHelper.GetInitializedData(this.DistanceEcran, "x", EnumDataType.DistanceCote, false);
            LargeurApplication = DataHelper.GetInitializedData(this.LargeurApplication, "L", EnumDataType.DistanceCote, false);
            ValeurSurcharge = DataHelper.GetInitializedData(this.ValeurSurcharge, "q", EnumDataType.Pression, true);
            AngleConstantFormuleTangente = DataHelper.GetInitializedData(this.AngleConstantFormuleTangente, "αa", EnumDataType.SansUnite2Decimales, false);
            ProportionnaliteTangenteAngleFrottement = DataHelper.GetInitializedData(this.ProportionnaliteTangenteAngleFrottement, "αb", EnumDataType.SansUnite2Decimales, false);
        }

        /// <summary>
        /// Only z is transposed; x, L, q, αa and αb keep their values.
        /// </summary>
        public override void Transpose(double refValue)
        {
            this.NiveauApplication.Transpose(refValue);
        }

        /// <summary>
        /// Reads the ground or roof level for the current side and phase; z is left unchanged when
        /// that level is null or void.
        /// </summary>
        public void InitValues()
        {
            Data nivActuel = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, false);
            if (!DataHelper.IsNullOrVoid(nivActuel))
            {
                NiveauApplication.CopyFrom(nivActuel);
            }
        }


        /// <summary>
        /// Returns true only when no error was added. Activer entries parse and range-check every
        /// field, Modifier entries copy their geometry from the target, and both reparse q. Every
        /// non-activating entry must point to an action that is still active earlier in the
        /// phasage.
        /// </summary>
        public override bool CheckIntegrity()
        {
            InitDataMembers();
            ErrorMessages.Clear();

            if (this.TypeActivation == KReaAction.EnumActiverDesactiver.Activer || this.TypeActivation == KReaAction.EnumActiverDesactiver.Modifier)
            {
                Data dNiveauPiedEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran();

                Data dParsed;
                if (TypeActivation == KReaAction.EnumActiverDesactiver.Activer)
                {
                    // All five fields are parsed before any range check, so every format error is
                    // collected in one pass; a field that fails to parse skips its own checks.
                    Data dAsParsed = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);
                    Data dXParsed = DataHelper.CheckDataFormat(DistanceEcran, ErrorMessages);
                    Data dLParsed = DataHelper.CheckDataFormat(LargeurApplication, ErrorMessages);
                    Data dAaParsed = DataHelper.CheckDataFormat(AngleConstantFormuleTangente, ErrorMessages);
                    Data dAbParsed = DataHelper.CheckDataFormat(ProportionnaliteTangenteAngleFrottement, ErrorMessages);

                    if (!DataHelper.IsNullOrVoid(dAsParsed))
                    {
                        NiveauApplication.CopyFrom(dAsParsed);
                        // z fails when it is not above the wall foot, when it lies outside the
                        // definition body, and when it is above the ground or roof level of its
                        // side.
                        if (!Project.Point1EstAuDessusDePoint2(dAsParsed, dNiveauPiedEcran))
                        {
                            AddError(NiveauApplication, "SurchargeGrauxPanel.ZInfCotePiedEcran");
                        }

                        // Niveau dans Prcorps de définition
                        string erreurDansLeCorpDeDefinition;
                        // CheckNiveau returns its own message key through the out parameter, and
                        // that key is added as is.
                        if (!ProprietesEcran.CheckNiveau(dAsParsed, out erreurDansLeCorpDeDefinition))
                        {
                            AddError(NiveauApplication, erreurDansLeCorpDeDefinition);
                        }

                        // No debordement
                        Data dNivSolToit = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, true);
                        if (Project.Point1EstAuDessusDePoint2(dAsParsed, dNivSolToit))
                        {
                            AddError(NiveauApplication, "SurchargeBoussinesqPanel.ZSupCoucheSol");
                        }
                    }
                    if (!DataHelper.IsNullOrVoid(dXParsed))
                    {
                        DistanceEcran.CopyFrom(dXParsed);
                        // Zero counts as invalid, so x = 0 and x = -1.5 both add XInfZero; the
                        // same rule applies to L below.
                        if (dXParsed.Value <= 0)
                        {
                            AddError(DistanceEcran, "SurchargeGrauxPanel.XInfZero");
                        }
                    }
                    if (!DataHelper.IsNullOrVoid(dLParsed))
                    {
                        LargeurApplication.CopyFrom(dLParsed);
                        if (dLParsed.Value <= 0)
                        {
                            AddError(LargeurApplication, "SurchargeGrauxPanel.LInfZero");
                        }
                    }
                    // αa and αb get a format check only, with no range check.
                    if (!DataHelper.IsNullOrVoid(dAaParsed))
                    {
                        AngleConstantFormuleTangente.CopyFrom(dAaParsed);
                    }
                    if (!DataHelper.IsNullOrVoid(dAbParsed))
                    {
                        ProportionnaliteTangenteAngleFrottement.CopyFrom(dAbParsed);
                    }

                    // Nature du surcharge perm / var
                    if (ParentPhase.NumeroPhase > 0
                        && !Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
                    {
                        // Only checked after phase 0, and with a different message key from the
                        // one the Caquot surcharge uses.
                        AddError(null, "CommonErrors.AucuneSelectionFamille");
                    }
                }

                else if (ActionCible != null)
                {
                    // The side and every geometric field come from the target, which the casts
                    // require to be a Graux action.
                    CoteApplication = ActionCible.CoteApplication;
                    NiveauApplication.CopyFrom(((ActionSurchargeGraux)ActionCible).NiveauApplication);
                    DistanceEcran.CopyFrom(((ActionSurchargeGraux)ActionCible).DistanceEcran);
                    LargeurApplication.CopyFrom(((ActionSurchargeGraux)ActionCible).LargeurApplication);
                    AngleConstantFormuleTangente.CopyFrom(((ActionSurchargeGraux)ActionCible).AngleConstantFormuleTangente);
                    ProportionnaliteTangenteAngleFrottement.CopyFrom(((ActionSurchargeGraux)ActionCible).ProportionnaliteTangenteAngleFrottement);
                }
                // q is reparsed for both Activer and Modifier entries, so it is the only value a
                // modification changes.
                dParsed = DataHelper.CheckDataFormat(ValeurSurcharge, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(dParsed))
                {
                    ValeurSurcharge.CopyFrom(dParsed);
                }
            }
            if (TypeActivation != KReaAction.EnumActiverDesactiver.Activer)
            {
                // Comboboxde sélection de charge - erreur si rien
                List<KReaAction> lstActionsPrecedentes = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(TypeAction, ParentPhase, ParentPhase.ParentPhasage, true, this);
                // A stored target that is not among the earlier active Graux actions is cleared,
                // which then raises the missing-selection error.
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
        /// The output depends on the activation type: Activer prints the side and every field, plus
        /// the nature when forElu is true; Desactiver prints only the action number; Modifier
        /// prints the side and the new q.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> lines = new List<string>();
            switch (TypeActivation)
            {
                case KReaAction.EnumActiverDesactiver.Activer:
                    lines.Add(string.Format("{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), CoteApplication), LocalizedGroup.Controls]));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        NiveauApplication.DisplayUnitAndValue));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.DistanceEcran", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        DistanceEcran.DisplayUnitAndValue));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LargeurApplication", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        LargeurApplication.DisplayUnitAndValue));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.AngleConstantFormuleTangente", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        AngleConstantFormuleTangente.DisplayUnitAndValue));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ProportionnaliteTangenteAngleFrottement", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        ProportionnaliteTangenteAngleFrottement.DisplayUnitAndValue));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        ValeurSurcharge.DisplayUnitAndValue));
                    if (forElu)
                    {
                        lines.Add(string.Format("\t{0} {1}",
                            Project.Localizer["KreaPrintSynthPhas.Action.Nature", LocalizedGroup.Controls],
                            NatureSurcharge.LocalizedString()));
                    }
                    break;
                case KReaAction.EnumActiverDesactiver.Desactiver:
                    // NumeroAction here is the target's number, so the line names the deactivated
                    // action.
                    lines.Add(string.Format("{0} n°{1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), KReaAction.EnumActiverDesactiver.Desactiver), LocalizedGroup.Controls],
                        NumeroAction));
                    break;
                case KReaAction.EnumActiverDesactiver.Modifier:
                    lines.Add(string.Format("{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), CoteApplication), LocalizedGroup.Controls]));
                    lines.Add(string.Format("\t{0} {1}",
                        Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", this.GetType().Name.ToString()), LocalizedGroup.Controls],
                        ValeurSurcharge.DisplayUnitAndValue));
                    break;
            }
            return lines;
        }

        /// <summary>
        /// Parameter indices map as 2 to q, 3 to x, 4 to L, 5 to z, 6 to αa, 7 to αb and 9 to the
        /// nature. The Data members must already exist, because this method does not create them.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            NiveauApplication.Value = oLine.ParametreValueConverted(5, EnumDataType.DistanceCote);
            DistanceEcran.Value = oLine.ParametreValueConverted(3, EnumDataType.DistanceCote);
            // The sign of x carries the side: x = -2.5 gives Gauche with a stored x of 2.5, while
            // 2.5 or 0 gives Droite.
            if (DistanceEcran.Value < 0)
            {
                CoteApplication = KReaAction.EnumCoteParoi.Gauche;
                DistanceEcran.Value = -DistanceEcran.Value;
            }
            else
            {
                CoteApplication = KReaAction.EnumCoteParoi.Droite;
            }
            LargeurApplication.Value = oLine.ParametreValueConverted(4, EnumDataType.DistanceCote);
            ValeurSurcharge.Value = oLine.ParametreValueConverted(2, EnumDataType.Pression);
            AngleConstantFormuleTangente.Value = oLine.ParametreValueConverted(6, EnumDataType.Angle);
            ProportionnaliteTangenteAngleFrottement.Value = oLine.ParametreValueConverted(7, EnumDataType.Angle);
            // 0 means Permanente, and any other integer means Variable.
            if (Convert.ToInt32(oLine.Parametres(9)) == 0)
            {
                NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Permanente;
            }
            else
            {
                NatureSurcharge = KReaAction.EnumNatureChargePermanenteVariable.Variable;
            }
        }


        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsChargementsForcesMoments.SurchargeGraux", LocalizedGroup.Enumerations];
        }
    }
}
