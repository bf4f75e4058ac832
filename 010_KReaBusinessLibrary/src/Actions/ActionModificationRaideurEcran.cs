/*
 * Holds a change of retaining-wall (screen) stiffness that applies between two levels: a new EI, a
 * new self-weight and, for a cylindrical enclosure, a new cylindrical rigidity and radius. When
 * the program is KRea, the levels and self-weight are the values stored in the action. For any
 * other program they are read from the project's screen properties every time the getter runs.
 * CheckIntegrity first rebuilds the Data members. Under PelviRen it derives EI from a percentage.
 * It then formats each input, copies the formatted value back and records an error for each rule
 * broken. The result is used for printing, for loading from a data line and for the localized
 * action name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.Actions;
using KReaBusinessLibrary.Assistants.Paroi;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Numbered within the phasage by its own type, like the other actions; the cylindrical fields
    /// only take part when the project's screen is a cylindrical enclosure.
    /// </summary>
    public class ActionModificationRaideurEcran : KReaAction
    {
        /// <summary>
        /// Backing fields returned only when the program is KRea; in other programs the setters
        /// still write here but the getters ignore these values.
        /// </summary>
        private Data niveauInferieur;
        private Data niveauSuperieur;
        private Data poidsPropre;

        [XmlIgnore]
        public override int NumeroAction
        {
            // Computed from the action's place in the phasage and marked XmlIgnore, so it is never
            // serialized.
            get { return GetNumeroActionInPhasage<ActionModificationRaideurEcran>(); }
        }

        public Data NiveauSuperieur
        {
            get
            {
                // Outside KRea each read builds a new Data from the screen head level, so changes
                // made to the returned object are not kept on the action.
                if (Configuration.ProgramName == Configuration.EnumProgram.KRea)
                    return niveauSuperieur;
                return new Data(ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.CoteTeteEcran);
            }
            set { niveauSuperieur = value; }
        }

        public Data NiveauInferieur
        {
            get
            {
                if (Configuration.ProgramName == Configuration.EnumProgram.KRea)
                    return niveauInferieur;
                // Outside KRea the lower level is the screen foot level returned by
                // GetNiveauPiedEcran, rebuilt on every read.
                return new Data(ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran());
            }
            set { niveauInferieur = value; }
        }

        /// <summary>
        /// Read only under PelviRen, where CheckIntegrity turns it into NouveauProduitInertie.
        /// </summary>
        public Data PourcentageModification { get; set; }

        public Data NouveauProduitInertie { get; set; }

        public Data NouveauPoidsPropre
        {
            get
            {
                if (Configuration.ProgramName == Configuration.EnumProgram.KRea)
                    return poidsPropre;
                // Outside KRea the self-weight is the surface weight of the first screen section,
                // so Sections must hold at least one entry.
                return
                    new Data(
                        ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.Sections[0].PoidsSurfaciqueSection);
            }
            set { poidsPropre = value; }
        }

        public Data NouvelleRigiditeCylindrique { get; set; }

        public Data NouveauRayon { get; set; }

        [XmlIgnore]
        public bool EnceinteCylindrique { get { return ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique; } }

        public AssistantParoi AssistantParoi { get; set; }

        /// <summary>
        /// Parameterless constructor for XML deserialization; it leaves ParentPhase unset, and the
        /// members that go through ParentPhase need it assigned before use.
        /// </summary>
        public ActionModificationRaideurEcran() { }

        public ActionModificationRaideurEcran(Phase parentPhase)
        {
            ParentPhase = parentPhase;
            TypeAction = EnumActions.ModificationRaideurEcran;
            InitDataMembers();
            // A non-cylindrical screen gets radius 1, since its radius is never validated or
            // printed.
            if (!parentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique)
            {
                NouveauRayon.Value = 1;
            }

            AssistantParoi = new AssistantParoi();
        }

        /// <summary>
        /// Gives each Data member its symbol, data type and flag. It runs from the constructor and
        /// again at the start of each CheckIntegrity, so validation always finds the members in
        /// place.
        /// </summary>
        private void InitDataMembers()
        {
            NiveauSuperieur = DataHelper.GetInitializedData(NiveauSuperieur, "z0", EnumDataType.DistanceCote, false);
            NiveauInferieur = DataHelper.GetInitializedData(NiveauInferieur, "zf", EnumDataType.DistanceCote, false);
            NouveauProduitInertie = DataHelper.GetInitializedData(NouveauProduitInertie, "EI", EnumDataType.ProduitInertie, true);
            NouvelleRigiditeCylindrique = DataHelper.GetInitializedData(NouvelleRigiditeCylindrique, "Rc", EnumDataType.RigiditeCylindrique, false);
            NouveauPoidsPropre = DataHelper.GetInitializedData(NouveauPoidsPropre, "W", EnumDataType.PoidsSurfacique, true);
            NouveauRayon = DataHelper.GetInitializedData(NouveauRayon, "R", EnumDataType.DistanceCote, false);
            PourcentageModification = DataHelper.GetInitializedData(PourcentageModification, "pEI", EnumDataType.SansUnite2Decimales, false);
        }

        /// <summary>
        /// Translate all value depending of a coordinate
        /// </summary>
        /// <param name="refValue">referential value</param>
        public override void Transpose(double refValue)
        {
            // Only the two levels are coordinates; EI, weight, rigidity, radius and percentage are
            // not shifted.
            NiveauSuperieur.Transpose(refValue);
            NiveauInferieur.Transpose(refValue);
        }

        /// <summary>
        /// Self-weight must be present and not negative, so zero passes. An empty or unparsable
        /// value gives the mandatory-field error and skips the sign check.
        /// </summary>
        private void CheckIntegrityPP()
        {
            Data formatedPP = DataHelper.CheckDataFormat(NouveauPoidsPropre, ErrorMessages);
            if (!DataHelper.IsNullOrVoid(formatedPP))
            {
                NouveauPoidsPropre.CopyFrom(formatedPP);

                if (formatedPP.Value < 0)
                    AddError(NouveauPoidsPropre, "ModificationRaideurEcranPanel.PPInfZero");
            }
            else
            {
                AddError(NouveauPoidsPropre, "CommonErrors.ErreurChampObligatoire");
            }
        }

        public override bool CheckIntegrity()
        {
            // Errors are cleared before anything else, so HasError at the end reflects only this
            // pass.
            ErrorMessages.Clear();
            InitDataMembers();

            CheckIntegrityPP();

            // In PelviRen the EI is derived rather than typed. It equals betaD times the first
            // section's EI times the percentage divided by 100. For example, betaD 0.8, section EI
            // 50000 and 90 % give 0.8 × 50000 × 90 / 100 = 36000.
            if (Configuration.ProgramName == Configuration.EnumProgram.PelviRen)
            {
                var formatedPourcentageModification = DataHelper.CheckDataFormat(PourcentageModification, ErrorMessages);
                if (!DataHelper.IsNullOrVoid(formatedPourcentageModification))
                {
                    PourcentageModification.CopyFrom(formatedPourcentageModification);
                    // The betaD factor stays 1 unless the screen applies the betaD modification.
                    // In that case the screen's BetaD is used, replaced by the coefficient of the
                    // last left-side betaD action found for this phase number.
                    double resultValueBetaD = 1;
                    if (ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.AppliquerModificationFacteurBetaD)
                    {
                        resultValueBetaD = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.BetaD.Value;
                        var betaDAction = ParentPhase.ParentPhasage.ParentDonneesProjet.GetLastActionDutype<ActionModificationFacteurBetaD>(EnumActions.ModificationFacteurBetaD, EnumCoteParoi.Gauche, ParentPhase.NumeroPhase);
                        if (betaDAction != null)
                        {
                            resultValueBetaD = betaDAction.CoefficientBetaD.Value;
                        }
                    }
                    double resultBaseValue = resultValueBetaD * ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.Sections[0].ProduitInertieSection.Value;
                    // The derived EI overwrites any typed value and then goes through the same
                    // format and sign check as a typed EI.
                    NouveauProduitInertie.Value = (resultBaseValue * PourcentageModification.Value) / 100;
                }
            }

            // All three values are formatted before any is copied back, so format errors for each
            // of them are collected in one pass.
            var formatedNouveauProduitInertie = DataHelper.CheckDataFormat(NouveauProduitInertie, ErrorMessages);
            var formatedNiveauSup = DataHelper.CheckDataFormat(NiveauSuperieur, ErrorMessages);
            var formatedNiveauInf = DataHelper.CheckDataFormat(NiveauInferieur, ErrorMessages);

            if (!DataHelper.IsNullOrVoid(formatedNouveauProduitInertie))
            {
                NouveauProduitInertie.CopyFrom(formatedNouveauProduitInertie);

                // EI must be strictly positive; zero or below is rejected, unlike self-weight and
                // rigidity, which accept zero.
                if (formatedNouveauProduitInertie.Value <= 0)

                    AddError(NouveauProduitInertie, "ModificationRaideurEcranPanel.EiInfZero");
            }

            if (!DataHelper.IsNullOrVoid(formatedNiveauSup))
            {
                NiveauSuperieur.CopyFrom(formatedNiveauSup);
                // The upper level is tested against the screen with the flag pair (true, false),
                // the lower one with (false, true), and both pass this action.
                if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(formatedNiveauSup, ParentPhase.NumeroPhase, true, false, this))
                {
                    AddError(NiveauSuperieur, "ModificationRaideurEcranPanel.Z1HorsEcran");
                }
            }

            if (!DataHelper.IsNullOrVoid(formatedNiveauInf))
            {
                NiveauInferieur.CopyFrom(formatedNiveauInf);
                // The order check runs only when both levels parsed. For example, lower 5 and
                // upper 2 give the error if Point1EstAuDessusDePoint2 reports 5 above 2.
                if (!DataHelper.IsNullOrVoid(formatedNiveauSup) && Project.Point1EstAuDessusDePoint2(formatedNiveauInf, formatedNiveauSup))
                {
                    AddError(NiveauInferieur, "ModificationRaideurEcranPanel.Z2SupZ1");
                }

                if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(formatedNiveauInf, ParentPhase.NumeroPhase, false, true, this))
                {
                    AddError(NiveauInferieur, "ModificationRaideurEcranPanel.Z2HorsEcran");
                }
            }

            // Rigidity and radius are checked only for a cylindrical enclosure. Rigidity may be
            // zero, but the radius must be above zero.
            if (EnceinteCylindrique)
            {
                var formatedRigiditeCylindrique = DataHelper.CheckDataFormat(NouvelleRigiditeCylindrique, ErrorMessages);

                if (!DataHelper.IsNullOrVoid(formatedRigiditeCylindrique))
                {
                    NouvelleRigiditeCylindrique.CopyFrom(formatedRigiditeCylindrique);
                    if (formatedRigiditeCylindrique.Value < 0)

                        AddError(NouvelleRigiditeCylindrique, "ModificationRaideurEcranPanel.RcInfZero");
                }


                var formatedNouveauRayon = DataHelper.CheckDataFormat(NouveauRayon, ErrorMessages);

                if (!DataHelper.IsNullOrVoid(formatedNouveauRayon))
                {
                    NouveauRayon.CopyFrom(formatedNouveauRayon);
                    if (formatedNouveauRayon.Value <= 0)

                        AddError(NouveauRayon, "ModificationRaideurEcranPanel.RInfZero");
                }
            }
            else
            {
                // A non-cylindrical screen always ends with zero cylindrical rigidity, whatever
                // was entered.
                NouvelleRigiditeCylindrique.Value = 0;
            }

            // Returns the opposite of HasError after all the checks above.
            return !HasError;
        }

        /// <summary>
        /// Builds the printed lines: a title, then tab-indented label and value pairs with labels
        /// taken from the Controls group under keys built from the type name.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            List<string> stringToPrintList = new List<string>();

            stringToPrintList.Add(string.Format("{0}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name), LocalizedGroup.Controls]));
            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauSuperieur", GetType().Name), LocalizedGroup.Controls], NiveauSuperieur.DisplayUnitAndValue));
            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauInferieur", GetType().Name), LocalizedGroup.Controls], NiveauInferieur.DisplayUnitAndValue));
            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NouveauProduitInertie", GetType().Name), LocalizedGroup.Controls], NouveauProduitInertie.DisplayUnitAndValue));

            // Whether self-weight is printed depends on the project's ELU-checks option, not on
            // the forElu argument.
            if (ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU)
                stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NouveauPoidsPropre", GetType().Name), LocalizedGroup.Controls], NouveauPoidsPropre.DisplayUnitAndValue));

            // Rigidity and radius lines are added only when the screen is a cylindrical enclosure.
            if (!ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique) return stringToPrintList;

            stringToPrintList.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EnceinteCylindrique", GetType().Name), LocalizedGroup.Controls], Project.Localizer[string.Format("CommonMessages.{0}", EnceinteCylindrique ? "Oui" : "Non"), LocalizedGroup.Messages]));

            if (EnceinteCylindrique) stringToPrintList.Add(string.Format("\t{0} {1}",
                    Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NouvelleRigiditeCylindrique", GetType().Name), LocalizedGroup.Controls], NouvelleRigiditeCylindrique.DisplayUnitAndValue));

            if (EnceinteCylindrique) stringToPrintList.Add(string.Format("\t{0} {1}",
                    Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NouveauRayon", GetType().Name), LocalizedGroup.Controls], NouveauRayon.DisplayUnitAndValue));

            return stringToPrintList;
        }

        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            // Reads the data-line parameters 1 to 4 as EI, upper level, lower level and
            // cylindrical rigidity; self-weight, radius and percentage are not taken from the
            // line.
            NouveauProduitInertie.Value = oLine.ParametreValueConverted(1, EnumDataType.ProduitInertie);
            NiveauSuperieur.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
            NiveauInferieur.Value = oLine.ParametreValueConverted(3, EnumDataType.DistanceCote);
            NouvelleRigiditeCylindrique.Value = oLine.ParametreValueConverted(4, EnumDataType.RigiditeCylindrique);
        }

        public override string GetLocalizedActionName()
        {
            // KRea shows the stiffness-modification label; every other program shows the
            // corrosion-assistant label.
            var locStringKey = Configuration.ProgramName == Configuration.EnumProgram.KRea ? "EnumComboActionsStructureEcran.ModificationRaideurEcran" : "EnumComboActionsStructureEcran.AssistantCorrosion";
            return Project.Localizer[locStringKey, LocalizedGroup.Enumerations];
        }
    }
}
