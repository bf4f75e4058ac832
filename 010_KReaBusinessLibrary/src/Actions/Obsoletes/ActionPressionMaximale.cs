/*
 * Obsolete phase action imposing a maximum pressure Pmax. The constructor builds the Data before
 * attaching the parent phase, and CheckIntegrity validates the value. InitFromDataLineDescriptor
 * reads Pmax from a phasing line.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions.Obsoletes
{
    public class ActionPressionMaximale : KReaAction
    {
        public Data PressionMax { get; set; }

        /// <summary>
        /// Parameterless constructor leaves PressionMax null, so the other members must not be used
        /// before deserialization fills it.
        /// </summary>
        public ActionPressionMaximale() { }

        public ActionPressionMaximale(Phase parentPhase)
        {
            IniData();

            ParentPhase = parentPhase;
        }

        #region public member
        [XmlIgnore]
        public override int NumeroAction
        {
            get { return GetNumeroActionInPhasage<ActionPressionMaximale>(); }
        }

        public override void Transpose(double refValue)
        {
            throw new NotImplementedException();
        }

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            // Format errors from CheckDataFormat are added directly to this action's
            // ErrorMessages.
            Data correctData = PressionMax.CheckDataFormat(ErrorMessages);

            if (!correctData.IsNullOrVoid())
            {
                PressionMax.CopyFrom(correctData);

                // Zero is rejected as well as negatives: Pmax = 0 fails, while Pmax = 0.1 passes.
                // A void value skips this test and adds no error here.
                if (correctData.Value <= 0)
                {
                    AddError(PressionMax, "PressionMaxPanel.PmaxInfZero");
                }
            }

            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            return new List<string>()
                {
                    string.Format("{0}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), 
                        LocalizedGroup.Controls]),
                    string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PressionMax",
                        GetType().Name.ToString()), LocalizedGroup.Controls], PressionMax.DisplayUnitAndValue),
                };
        }

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Parameter 1 of the line is converted as a pressure.
            PressionMax.Value = oLine.ParametreValueConverted(1, EnumDataType.Pression);
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsPhaseInitiale.PressionMaximale", LocalizedGroup.Enumerations];
        }
        #endregion

        #region private methods
        private void IniData()
        {
            PressionMax = new Data("Pmax", EnumDataType.Pression, true);

            TypeAction = EnumActions.PressionMaximale;
        }
        #endregion
    }
}
