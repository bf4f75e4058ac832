/*
 * Imposes a hydraulic gradient between the water level of the previous phase and that of the
 * current phase, joined at two connection levels. The previous-phase level is reached through the
 * excavation-with-water action placed before this one in its phase, while the current level comes
 * straight from the parent phase; both are recomputed on each read. CheckIntegrity validates the
 * two connection levels against the screen and against each other. GetStringToPrint labels the
 * gradient with its rank among all gradient actions of the phasing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions.Obsoletes
{
    /// <summary>
    /// Applique un gradient hydraulique constant autour d'un point de raccord entre la phase actuelle et la précédente
    /// </summary>
    public class ActionGradientHydraulique : KReaAction
    {
        #region public methods
        [XmlIgnore]
        public override int NumeroAction
        {
            // Counted per action type, so this number ignores the other kinds of action in the
            // phasing.
            get { return GetNumeroActionInPhasage<ActionGradientHydraulique>(); }
        }

        public override void Transpose(double refValue)
        {
            throw new NotImplementedException();
        }

        #endregion
        
        #region Properties
        /// <summary>
        /// Both connection levels hold elevations (DistanceCote) and start with no value until set
        /// by InitFromDataLineDescriptor or by input checked in CheckIntegrity.
        /// </summary>
        public Data NiveauPointRaccordPhasePrecedente { get; set; }
        public Data NiveauPointRaccordPhaseActuelle { get; set; }

        /// <summary>
        /// retourne l'action de terrain précédent s'il existe et du type ActionExcavationEau
        /// </summary>
        [XmlIgnore]
        public ActionExcavationEau ActionExcavationEauPhaseN
        {
            get
            {
                // Stays null unless the action before this one is an error-free ExcavationEau, so
                // a missing, invalid or different preceding action disables the previous-phase
                // level.
                ActionExcavationEau result = null;
                KReaAction action = ParentPhase.GetActionBefore(this);

                if (action != null && action.TypeAction == EnumActions.ExcavationEau && !action.HasError)
                {
                    result = (ActionExcavationEau)action;
                }

                return result;
            }
        }

        [XmlIgnore]
        public Data NiveauPhasePrecedente
        {
            get
            {
                // A fresh Data on every read; when there is no usable excavation action it is
                // returned with no value set, which makes it void for callers.
                Data result = new Data("zw", EnumDataType.DistanceCote);

                if (ActionExcavationEauPhaseN != null)
                {
                    // Asks for the level of the phase just before this one, on the excavation
                    // action's side: for phase 3 the project is queried for phase 2.
                    Data niveau = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauNappe(ParentPhase.NumeroPhase - 1,
                        ActionExcavationEauPhaseN.CoteApplication);
                    
                    if (niveau.IsNullOrVoid())
                    {
                        // Falls back to the project-wide phreatic level when the previous phase
                        // defines no level on that side.
                        result.Value = ParentPhase.ParentPhasage.ParentDonneesProjet.NiveauPhreatique.Value;
                    }
                    else
                    {
                        result.Value = niveau.Value;
                    }
                }

                return result;
            }
        }

        [XmlIgnore]
        public Data NiveauPhaseActuelle
        {
            get
            {
                // Uses the side inherited from KReaAction, so a gradient applied to one side only
                // sees that side's water level.
                return ParentPhase.GetNiveauNappe(CoteApplication);
            }
        }

        /// <summary>
        /// Retourne le numéro du gradient pour les titres de panel par exemple
        /// </summary>
        [XmlIgnore]
        public int NumeroGradient
        {
            get
            {
                // Enumerates phases in phasing order, then actions within each phase, keeping only
                // gradient actions.
                var actions = from h in ParentPhase.ParentPhasage.Phases
                              from d in h.Actions
                              where d is ActionGradientHydraulique
                              select d;
                // The numbering is 1-based: with gradients in phase 1 and phase 3, the one in
                // phase 3 gets 2. Returns 0 when this action, matched by Identifiant, is not found
                // in any phase.
                int num = 1;

                foreach (var item in actions)
                {
                    if (item.Identifiant == Identifiant)
                        return num;
                    num++;
                }

                return 0;
            }
        }
        #endregion

        #region Enum
        public enum EnumModeGradient { Potentiels = 0, Pressions }
        #endregion

        #region Constructors
        /// <summary>
        /// Should be private and only used for serialization
        /// </summary>
        public ActionGradientHydraulique() { }

        public ActionGradientHydraulique(Phase parentPhase)
        {
            ParentPhase = parentPhase;

            // The constructor leaves both levels without a value; they must be filled before
            // CheckIntegrity can pass.
            TypeAction = EnumActions.GradientHydraulique;

            NiveauPointRaccordPhasePrecedente = new Data("x(p)", EnumDataType.DistanceCote);
            NiveauPointRaccordPhaseActuelle = new Data("x(a)", EnumDataType.DistanceCote);
        }
        #endregion

        #region Methods
        public override bool CheckIntegrity()
        {
            // Errors are cleared first, so each call reports only the current state.
            ErrorMessages.Clear();

            Data correctData = NiveauPointRaccordPhaseActuelle.CheckDataFormat(ErrorMessages);
            Data correctDataPr = NiveauPointRaccordPhasePrecedente.CheckDataFormat(ErrorMessages);

            // A void or erroneous current-phase water level is reported on the current connection
            // level, because that is the field the user edits.
            if (NiveauPhaseActuelle.IsVoid || NiveauPhaseActuelle.HasErrors)
                AddError(NiveauPointRaccordPhaseActuelle, "GradientHydrauliquePanel.ErreurExcavationPrecedente");

            if (!correctData.IsNullOrVoid())
            {
                // The normalized value replaces the input before the screen check, so the stored
                // level is kept even when that check then fails.
                NiveauPointRaccordPhaseActuelle.CopyFrom(correctData);

                if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(correctData, ParentPhase.NumeroPhase, true, true, null))
                {
                    AddError(NiveauPointRaccordPhaseActuelle, "GradientHydrauliquePanel.XHorsEcran");
                }
            }

            if (!correctDataPr.IsNullOrVoid())
            {
                NiveauPointRaccordPhasePrecedente.CopyFrom(correctDataPr);

                if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(correctDataPr, ParentPhase.NumeroPhase, true, true, null))
                {
                    AddError(NiveauPointRaccordPhasePrecedente, "GradientHydrauliquePanel.XHorsEcran");
                }
            }

            // Runs after both copies so it compares normalized values. For example, 2.0 and 2.0
            // are rejected, which keeps the gradient from being defined over a zero-length span.
            if (!NiveauPointRaccordPhasePrecedente.IsNullOrVoid() && !NiveauPointRaccordPhaseActuelle.IsNullOrVoid()
                && NiveauPointRaccordPhasePrecedente.Value == NiveauPointRaccordPhaseActuelle.Value)
            {
                AddError(NiveauPointRaccordPhaseActuelle, "GradientHydrauliquePanel.XPEgalXA");
            }

            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            // Produces exactly three lines, the title followed by the current then the previous
            // connection level, each tab-indented. The forElu flag has no effect here.
            return new List<string>()
                {
                    string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), 
                        LocalizedGroup.Controls], NumeroGradient),
                    string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauPointRaccordPhaseActuelle", 
                        GetType().Name.ToString()), LocalizedGroup.Controls], NiveauPointRaccordPhaseActuelle.DisplayUnitAndValue),
                    string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauPointRaccordPhasePrecedente",
                        GetType().Name.ToString()), LocalizedGroup.Controls], NiveauPointRaccordPhasePrecedente.DisplayUnitAndValue),
                };
        }

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Parameters 2 and 3 are read with the DistanceCote conversion.
            NiveauPointRaccordPhasePrecedente.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            
            // Values are assigned without format or range checks; CheckIntegrity is what validates
            // them afterwards.
            NiveauPointRaccordPhaseActuelle.Value = oLine.ParametreValueConverted(3, EnumDataType.DistanceCote);
        }

        public override string GetLocalizedActionName()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
