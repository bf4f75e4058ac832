/*
 * Describes a Caquot surcharge: a pressure q, with its level read from the project's top soil
 * level on the action's side each time instead of stored. InitInfo sets the action type and a
 * fresh q; both the phase constructor and InitFromDataLineDescriptor call it. CheckIntegrity
 * requires q above zero.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionSurchargeCaquot : KReaAction
    {
        #region private methods
        /// <summary>
        /// Replaces ValeurSurcharge with a new, empty Data, so it must run before a value is read
        /// into it.
        /// </summary>
        void InitInfo()
        {
            TypeAction = EnumActions.SurchargeCaquot;
            ValeurSurcharge = new Data("q", EnumDataType.Pression, false);
        }
        #endregion
        #region public properties
        public Data ValeurSurcharge { get; set; }

        [XmlIgnore]
        public Data Niveau
        {
            // Null when the action has no parent phase; not serialized because it is recomputed on
            // every read.
            get
            {
                Data result = null;
                if (ParentPhase != null)
                {
                    result = ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(CoteApplication, ParentPhase.NumeroPhase, true, true, false);
                }
                return result;
            }
        }

        [XmlIgnore]
        public override int NumeroAction
        {
            get
            {
                return GetNumeroActionInPhasage<ActionSurchargeCaquot>();
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// Leaves ValeurSurcharge null; InitFromDataLineDescriptor creates it.
        /// </summary>
        public ActionSurchargeCaquot()
            : base()
        {
        }
        #endregion

        #region Method overrides
        /// <summary>
        /// No-op: no level or position is stored, so nothing moves with refValue.
        /// </summary>
        public override void Transpose(double refValue)
        {
        }
        #endregion

        #region public methods
        public ActionSurchargeCaquot(Phase parentPhase)
        {
            InitInfo();
            ParentPhase = parentPhase;
        }

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();
            //  'Surcharge
            Data checkedSurcharge = DataHelper.CheckDataFormat(ValeurSurcharge, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(checkedSurcharge))
            {
                ValeurSurcharge.CopyFrom(checkedSurcharge);
                // Zero is rejected too: q = 0 gives SurchargeInfZero.
                if (checkedSurcharge.Value <= 0)
                    AddError(ValeurSurcharge, "SurchargeCaquotPanel.SurchargeInfZero");
            }
            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            return new List<string>()
            {
                string.Format("{0} ", 
                    Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls]),
                string.Format("\t{0} {1}",
                    Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauApplication", GetType().Name.ToString()), LocalizedGroup.Controls],
                    Niveau.DisplayUnitAndValue),
                string.Format("\t{0} {1}",
                    Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurSurcharge", GetType().Name.ToString()), LocalizedGroup.Controls],
                    ValeurSurcharge.DisplayUnitAndValue)
            };
        }

        /// <summary>
        /// The pressure is read from parameter 1 after InitInfo has reset the type and q.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            InitInfo();
            ValeurSurcharge.Value = oLine.ParametreValueConverted(1, EnumDataType.Pression);
        }

        #endregion

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsPhaseInitiale.SurchargeCaquot", LocalizedGroup.Enumerations];
        }
    }
}
