/*
 * Models a berm step in a phase, defined by its base level and its top and foot widths. The
 * phase-aware constructor creates the three values. CheckIntegrity validates their format and
 * ranges, and requires the action just before it in the phase to be an error-free water excavation
 * lying above the berm base. InitFromDataLineDescriptor fills the values from positional
 * parameters, and GetStringToPrint lists them with localized labels.
 */
#region

using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

#endregion

namespace KReaBusinessLibrary.Actions
{
    public class ActionRisberme : KReaAction
    {
        /// <summary>
        ///     Niveau de la base de la risberme en Z (ordonnée)
        /// </summary>
        public Data NiveauBaseRisberme { get; set; }

        /// <summary>
        ///     Largeur de la risberme en toit
        /// </summary>
        public Data LargeurToit { get; set; }

        /// <summary>
        ///     Largeur de la risberme en pied
        /// </summary>
        public Data LargeurPied { get; set; }

        /// <summary>
        /// Numero de l'action dans la phase
        /// </summary>
        [XmlIgnore]
        public override int NumeroAction
        {
            // Computed on each read by GetNumeroActionInPhasage for this action type, and excluded
            // from XML.
            get { return this.GetNumeroActionInPhasage<ActionRisberme>(); }
        }

        /// <summary>
        /// Leaves the three values null; InitFromDataLineDescriptor and CheckIntegrity rely on the
        /// values created by the phase constructor.
        /// </summary>
        public ActionRisberme() { }

        public ActionRisberme(Phase parentPhase)
        {
            ParentPhase = parentPhase;
            TypeAction = EnumActions.Risberme;
            NiveauBaseRisberme = new Data("z", EnumDataType.DistanceCote, false);
            LargeurToit = new Data("a", EnumDataType.DistanceCote, false);
            LargeurPied = new Data("b", EnumDataType.DistanceCote, false);
        }

        #region Structure

        public override void Transpose(double refValue)
        {
            // Only the base level is shifted; the two widths are not changed by refValue.
            NiveauBaseRisberme.Transpose(refValue);
        }

        public override bool CheckIntegrity()
        {
            // Errors are cleared first so each call reports only the current state.
            ErrorMessages.Clear();

            Data lgToit = DataHelper.CheckDataFormat(LargeurToit, ErrorMessages);
            Data lgPied = DataHelper.CheckDataFormat(LargeurPied, ErrorMessages);
            Data niveauBaseRisberme = DataHelper.CheckDataFormat(NiveauBaseRisberme, ErrorMessages);

            // The berm is checked against the action placed just before it in the phase, which has
            // to be a water excavation.
            KReaAction actionPrecedente = ParentPhase.GetActionBefore(this);
            ActionExcavationEau actionEauPrecedente = null;
            if (actionPrecedente != null && actionPrecedente.TypeAction == EnumActions.ExcavationEau)
            {
                actionEauPrecedente = new ActionExcavationEau();
                actionEauPrecedente = (ActionExcavationEau)actionPrecedente;
                // A faulty preceding excavation is reported on the base level.
                if (actionEauPrecedente.HasError)
                {
                    AddError(NiveauBaseRisberme, "RisbermePanel.ErreurExcavationPrecedente");
                }
            }

            if (!lgToit.IsNullOrVoid())
            {
                LargeurToit.CopyFrom(lgToit);
            }
            
            if (!lgPied.IsNullOrVoid())
            { 
                LargeurPied.CopyFrom(lgPied);
            }
            

            // The top width must be strictly smaller than the foot width; a = 3 with b = 3 flags
            // both fields.
            if ((!lgToit.IsNullOrVoid()) && (!lgPied.IsNullOrVoid()) && lgToit.Value >= lgPied.Value)
            {
                AddError(LargeurToit, "RisbermePanel.ASupB");
                AddError(LargeurPied, "RisbermePanel.ASupB");
            }
            // Each width must be strictly positive, so zero is an error.
            if ((!lgToit.IsNullOrVoid()) && lgToit.Value <= 0)
            {
                AddError(LargeurToit, "RisbermePanel.AInfZero");
            }
            if ((!lgPied.IsNullOrVoid()) && lgPied.Value <= 0)
            {
                AddError(LargeurPied, "RisbermePanel.BInfZero");
            }
            if ((!niveauBaseRisberme.IsNullOrVoid()))
            {
                NiveauBaseRisberme.CopyFrom(niveauBaseRisberme);
                // The base must be strictly below the preceding excavation level: with the
                // excavation at -4, a base of -5 passes while -4 fails. Without an error-free
                // preceding excavation, the error is raised whenever the base is valid.
                if (actionEauPrecedente == null || actionEauPrecedente.HasError ||
                    !Project.Point1EstEnDessousDePoint2(niveauBaseRisberme, actionEauPrecedente.NiveauExcavation))
                {
                    AddError(NiveauBaseRisberme, "RisbermePanel.ZhSupZhPrecedent");
                }
            }

            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            var retour = new List<string>();
            retour.Add(string.Format("{0} ", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name), LocalizedGroup.Controls]));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauBaseRisberme", GetType().Name), LocalizedGroup.Controls], NiveauBaseRisberme.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LargeurToit", GetType().Name), LocalizedGroup.Controls], LargeurToit.DisplayUnitAndValue));
            retour.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.LargeurPied", GetType().Name), LocalizedGroup.Controls], LargeurPied.DisplayUnitAndValue));


            return retour;
        }
        #endregion

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // The keyword is not checked. Parameters 2, 3 and 4 give the base level, top width and
            // foot width, and parameter 1 is not read.
            NiveauBaseRisberme.Value = oLine.ParametreValueConverted(2,EnumDataType.DistanceCote);
            LargeurToit.Value = oLine.ParametreValueConverted(3,EnumDataType.DistanceCote);
            LargeurPied.Value = oLine.ParametreValueConverted(4,EnumDataType.DistanceCote);
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsTravaux.Risberme", LocalizedGroup.Enumerations];
        }
    }
}
