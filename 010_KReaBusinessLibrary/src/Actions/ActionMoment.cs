/*
 * Holds a point moment applied to the wall at a level, with its load nature (permanent or
 * variable, favourable or unfavourable) used for ELU printing. An Activer action owns its level
 * and value. A Modifier or Desactiver action points through ActionCible to an earlier moment, and
 * CheckIntegrity clears that target if the target is no longer active in this phase.
 * InitFromDataLineDescriptor resets the action to an activation with defaults before reading the
 * line's parameters.
 */
using System;
using System.Collections.Generic;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Activation type decides which fields are the action's own and which come from its target.
    /// </summary>
    public class ActionMoment : ActionDesactivableCombinable
    {
        public Data NiveauApplication { get; set; }

        public Data ValeurMoment { get; set; }

        public override int NumeroAction
        {
            get
            {
                // Only an activation gets its own number; Modifier and Desactiver reuse the
                // target's number, or 0 when there is no target.
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return GetNumeroActionInPhasage<ActionMoment>();
                }

                return ActionCible != null ? ActionCible.NumeroAction : 0;
            }
        }

        public EnumNatureChargePermanenteVariable NatureSurchargePermanenteVariable { get; set; }

        public EnumNatureChargeFavorableDefavorable NatureSurchargeFavorableDefavorable { get; set; }

        public object NatureSurchargeFavorableDefavorableStrForTablePrint
        {
            // A variable load has no favourable or unfavourable nature, so its table cell shows
            // "-".
            get { return NatureSurchargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable ? "-" : NatureSurchargeFavorableDefavorable.LocalizedString(); }
        }

        /// <summary>
        /// Parameterless constructor for XML deserialization; ParentPhase and the Data members are
        /// left unset.
        /// </summary>
        public ActionMoment() { }

        public ActionMoment(Phase parentPhase)
        {
            ParentPhase = parentPhase;
            InitInfos();
        }

        /// <summary>
        /// Mirrors the load to the other side of the wall and negates the moment, so a 50 on the
        /// left becomes -50 on the right. A side that is neither Gauche nor Droite keeps its side,
        /// but the sign is still flipped.
        /// </summary>
        public override void InverseAction()
        {
            switch (CoteApplication)
            {
                case EnumCoteParoi.Gauche:
                    CoteApplication = EnumCoteParoi.Droite;
                    break;
                case EnumCoteParoi.Droite:
                    CoteApplication = EnumCoteParoi.Gauche;
                    break;
            }
            ValeurMoment.Value = -ValeurMoment.Value;
        }

        public override void Transpose(double refValue)
        {
            NiveauApplication.Transpose(refValue);
        }

        /// <summary>
        /// Defaults a new moment to an activation of a permanent, unfavourable load.
        /// </summary>
        private void InitInfos()
        {
            TypeActivation = EnumActiverDesactiver.Activer;
            TypeAction = EnumActions.Moment;

            NatureSurchargePermanenteVariable = EnumNatureChargePermanenteVariable.Permanente;
            NatureSurchargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Defavorable;

            InitDataMembers();
        }

        private void InitDataMembers()
        {
            NiveauApplication = DataHelper.GetInitializedData(NiveauApplication, "z", EnumDataType.DistanceCote, false);
            ValeurMoment = DataHelper.GetInitializedData(ValeurMoment, "M", EnumDataType.Moment, true);
        }

        /// <summary>
        /// Data members are rebuilt before errors are cleared, the reverse of the stiffness
        /// action's order.
        /// </summary>
        public override bool CheckIntegrity()
        {
            InitDataMembers();
            ErrorMessages.Clear();

            if (TypeActivation != EnumActiverDesactiver.Desactiver)
            {

                // Only an activation validates its own level against the screen. From the second
                // phase on, its combination families must also pass Combinaison's check.
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    var resNiveau = DataHelper.CheckDataFormat(NiveauApplication, ErrorMessages);
                    if (!DataHelper.IsNullOrVoid(resNiveau))
                    {
                        NiveauApplication.CopyFrom(resNiveau);
                        if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(resNiveau, ParentPhase.NumeroPhase, true, true, null))
                        {
                            AddError(NiveauApplication, "ApplicationMomentPanel.ZHorsEcran");
                        }
                    }

                    if (ParentPhase.NumeroPhase > 0 && !Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
                    {
                        AddError(null, "CommonErrors.AucuneSelectionFamille");
                    }
                }
                else if (ActionCible != null)
                {
                    // A modification takes its level from the targeted moment and casts the target
                    // to ActionMoment, so the target must be one.
                    NiveauApplication.CopyFrom(((ActionMoment)ActionCible).NiveauApplication);
                }

                // A variable load is always stored as unfavourable, overriding any favourable
                // choice.
                if (NatureSurchargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
                {
                    NatureSurchargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
                }
                // The moment value is only format-checked; any sign is accepted, since
                // InverseAction relies on negative values.
                var resMoment = DataHelper.CheckDataFormat(ValeurMoment, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(resMoment))
                {
                    ValeurMoment.CopyFrom(resMoment);
                }
            }

            // Any non-activation must point to a moment still active in this phase, looked up by
            // identifier. Otherwise the target is cleared and a missing-selection error is added.
            if (TypeActivation != EnumActiverDesactiver.Activer)
            {
                var matchingActions = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.Moment, ParentPhase, ParentPhase.ParentPhasage, true, this);

                //Vérifier que l'action est toujours dispo dans cette phase
                if (ActionCible != null && !SearchActionInListDesactivableByGuid(matchingActions, ActionCible.Identifiant))
                {
                    ActionCible = null;
                }

                if (ActionCible == null)
                {
                    AddError(null, "ApplicationMomentPanel.AucuneSelection");
                }
            }


            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringToPrintList = new List<string>();

            // The title key includes the activation type, and the number comes from NumeroAction.
            stringToPrintList.Add(string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name, TypeActivation), LocalizedGroup.Controls], NumeroAction));

            switch (TypeActivation)
            {
                case EnumActiverDesactiver.Activer:
                    stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name), LocalizedGroup.Controls], NiveauApplication.DisplayUnitAndValue));
                    stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurMoment", GetType().Name), LocalizedGroup.Controls], ValeurMoment.DisplayUnitAndValue));

                    // The nature line is printed only for ELU output; a variable load shows only
                    // its permanent/variable label.
                    if (forElu)
                    {
                        if (NatureSurchargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
                        {
                            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name), LocalizedGroup.Controls], NatureSurchargePermanenteVariable.LocalizedString()));
                        }
                        else
                        {
                            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name), LocalizedGroup.Controls], NatureSurchargePermanenteVariable.LocalizedString() + " - " + NatureSurchargeFavorableDefavorable.LocalizedString()));
                        }
                    }

                    break;
                // A modification prints only the new value; a deactivation prints only the title.
                case EnumActiverDesactiver.Modifier:
                    stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurMoment", GetType().Name), LocalizedGroup.Controls], ValeurMoment.DisplayUnitAndValue));
                    break;
            }

            return stringToPrintList;
        }

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Resets to an activation with default nature before reading, so any earlier state is
            // discarded.
            InitInfos();

            NiveauApplication.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            ValeurMoment.Value = oLine.ParametreValueConverted(3, EnumDataType.Moment);
            // Parameter 4 equal to 0 means unfavourable, and any other integer means favourable.
            // Text that is not an integer makes Convert.ToInt32 throw.
            NatureSurchargeFavorableDefavorable = Convert.ToInt32(oLine.Parametres(4)) == 0 ? EnumNatureChargeFavorableDefavorable.Defavorable : EnumNatureChargeFavorableDefavorable.Favorable;
            // Parameter 5 equal to 0 means permanent, and any other integer means variable.
            // Parameters 4 and 5 set to 1 give favourable and variable, and the next
            // CheckIntegrity turns that into unfavourable.
            NatureSurchargePermanenteVariable = Convert.ToInt32(oLine.Parametres(5)) == 0 ? EnumNatureChargePermanenteVariable.Permanente : EnumNatureChargePermanenteVariable.Variable;
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsChargementsForcesMoments.Moment", LocalizedGroup.Enumerations];
        }
    }
}
