/*
 * Holds the Kranz calculation options for a phase: a zero-shear point zD placed automatically or
 * at a typed level, and a non-negative over-excavation on each side. The calculation method is not
 * stored here but read from the project options, and sealing is always counted. CheckIntegrity
 * checks zD only when it is manual. It recreates missing over-excavation values at zero before
 * checking their sign.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    public class ActionOptionKranz : KReaAction
    {
        [XmlIgnore]
        public override int NumeroAction { get { return GetNumeroActionInPhasage<ActionOptionKranz>(); } }

        /// <summary>
        /// When true, PointEffortTanchantNul is neither validated nor printed.
        /// </summary>
        public bool IsPositionZdAutomatique { get; set; }

        [XmlIgnore]
        public bool PriseEnCompteScellement
        {
            // Fixed at true and not serialized.
            get { return true; }
        }

        public Data PointEffortTanchantNul { get; set; }

        public Data SurExcavationDroite { get; set; }

        public Data SurExcavationGauche { get; set; }

        /// <summary>
        /// Read through to the project options every time, so it always matches the project
        /// setting.
        /// </summary>
        [XmlIgnore]
        public EnumMethodeCalculKranz MethodeCalcul
        {
            get
            {
                return ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.MethodeCalculKranz;
            }

        }

        public ActionOptionKranz() { }

        public ActionOptionKranz(Phase parentPhase)
        {
            ParentPhase = parentPhase;
            TypeAction = EnumActions.OptionsKranz;
            IsPositionZdAutomatique = true;
            // zD starts without a value; each over-excavation starts at 0.
            PointEffortTanchantNul = new Data("zD", EnumDataType.DistanceCote, false);
            SurExcavationDroite = new Data("δa,d", 0d, EnumDataType.DistanceCote, false);
            SurExcavationGauche = new Data("δa,g", 0d, EnumDataType.DistanceCote, false);
        }

        /// <summary>
        /// Swaps the left and right over-excavations after the base inversion, so 0.2 left and 0.5
        /// right become 0.5 left and 0.2 right.
        /// </summary>
        public override void InverseAction()
        {
            base.InverseAction();
            var storeSurExcavationGauche = SurExcavationGauche.Value;
            SurExcavationGauche.Value = SurExcavationDroite.Value;
            SurExcavationDroite.Value = storeSurExcavationGauche;
        }

        /// <summary>
        /// Translate all value depending of a coordinate
        /// </summary>
        /// <param name="refValue">referential value</param>
        public override void Transpose(double refValue)
        {
            // Only zD is a coordinate; over-excavations are lengths and are not shifted.
            PointEffortTanchantNul.Transpose(refValue);
        }

        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            // A manual zD that is empty or unparsable gets only the format errors; the on-screen
            // check needs a formatted value.
            if (!IsPositionZdAutomatique)
            {
                var formatedPointEffortTanchantNul = DataHelper.CheckDataFormat(PointEffortTanchantNul, ErrorMessages);

                if (!DataHelper.IsNullOrVoid(formatedPointEffortTanchantNul))
                {
                    PointEffortTanchantNul.CopyFrom(formatedPointEffortTanchantNul);

                    if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(PointEffortTanchantNul, ParentPhase.NumeroPhase, true, true, null))
                    {
                        AddError(PointEffortTanchantNul, "CommonErrors.HorsEcran");
                    }
                }
            }

            // An over-excavation left null, for example by a deserialized action that lacks it, is
            // rebuilt at 0 so the checks below always have a value.
            if (SurExcavationDroite == null)
            {
                SurExcavationDroite = new Data("δa,d", 0d, EnumDataType.DistanceCote, false);
            }
            if (SurExcavationGauche == null)
            {
                SurExcavationGauche = new Data("δa,g", 0d, EnumDataType.DistanceCote, false);
            }

            var formatedSurExcavationGauche = DataHelper.CheckDataFormat(SurExcavationGauche, ErrorMessages);
            var formatedSurExcavationDroite = DataHelper.CheckDataFormat(SurExcavationDroite, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(formatedSurExcavationGauche))
            {
                SurExcavationGauche.CopyFrom(formatedSurExcavationGauche);

                // Zero over-excavation is allowed; only negative values are errors.
                if (formatedSurExcavationGauche.Value < 0)
                {
                    AddError(SurExcavationGauche, "AssistantCoefReactionForm.DataSuperieurZero");
                }
            }

            if (!DataHelper.IsNullOrVoid(formatedSurExcavationDroite))
            {
                SurExcavationDroite.CopyFrom(formatedSurExcavationDroite);

                if (formatedSurExcavationDroite.Value < 0)
                {
                    AddError(SurExcavationDroite, "AssistantCoefReactionForm.DataSuperieurZero");
                }
            }
            return !HasError;
        }

        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringToPrintList = new List<string>();

            stringToPrintList.Add(string.Format("{0} ", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name), LocalizedGroup.Controls]));
            stringToPrintList.Add(Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.SurExcavation", GetType().Name), LocalizedGroup.Controls]);
            stringToPrintList.Add(string.Format("\t{0} {1}\t{2} {3}",
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.SurExcavationGauche", GetType().Name), LocalizedGroup.Controls], SurExcavationGauche.DisplayUnitAndValue,
                Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.SurExcavationDroite", GetType().Name), LocalizedGroup.Controls], SurExcavationDroite.DisplayUnitAndValue));

            // The position label key ends with the bool formatted as text, so the automatic and
            // manual cases use separate localized strings.
            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PointEffortPosition", GetType().Name), LocalizedGroup.Controls], Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PointEffortPositionAuto.{1}", GetType().Name, IsPositionZdAutomatique), LocalizedGroup.Controls]));
            if (!IsPositionZdAutomatique) stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PointEffortTanchantNul", GetType().Name), LocalizedGroup.Controls], PointEffortTanchantNul.DisplayUnitAndValue));
            return stringToPrintList;
        }

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // The text "9999" in parameter 1 selects the automatic position; any other text is
            // converted as the zD level.
            if (oLine.Parametres(1) == "9999")
            {
                IsPositionZdAutomatique = true;
            }
            else
            {
                IsPositionZdAutomatique = false;
                PointEffortTanchantNul.Value = oLine.ParametreValueConverted(1, EnumDataType.DistanceCote);
            }
        }

        public override string GetLocalizedActionName()
        {
            return Project.Localizer["EnumComboActionsDivers.OptionKranz", LocalizedGroup.Enumerations];
        }

        /// <summary>
        /// Available methods; the choice is read through MethodeCalcul from the project options.
        /// </summary>
        public enum EnumMethodeCalculKranz
        {
            /// <summary>
            /// calcul par bishop
            /// </summary>
            Bishop,
            /// <summary>
            /// calcul standard en cercle de Rupture
            /// </summary>
            CalculRupture,
            /// <summary>
            /// calcul Kranz pour structures multi-profils avec un seul cercle extrados et des cercles intrados dans chaque profil de coupe
            /// </summary>
            CalculRuptureMultiSpirale
        }
    }
}
