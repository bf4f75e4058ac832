/*
 * Holds the altered soil coefficients for one soil and side: friction angle, cohesion and its
 * increment, the passive coefficients kpγ and kpc, and the ratio δp/φ. CheckIntegrity parses each
 * value, rejects δp/φ outside [-1, 1], and records errors both on the object and on the field.
 * CompareForActionPanel orders entries for display, and GetStringToPrint formats the soil name and
 * passive coefficients for the phase summary.
 */
namespace KReaBusinessLibrary.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    using KReaBusinessLibrary.Assistants;
    using KReaBusinessLibrary.ConvertibleData;
    using KReaBusinessLibrary.DonneesInitiales;

    using static KReaAction;
    using KReaBusinessLibrary;
    using KReaBusinessLibrary.Localization;


    public class CoefficientMELSoilData
    {
        public Soil SolModifie { get; set; }

        public EnumCoteParoi CoteApplication { get; set; }

        public int NumeroSol { get; set; }

        /// <summary>
        /// Returns the soil's name, followed by " - " and the localized side when the soil is
        /// marked isModified. It throws if SolModifie is null.
        /// </summary>
        public string NomSol
        {
            get
            {
                string localizedString = SolModifie.Nom;
                if (SolModifie.isModified)
                {
                    localizedString = String.Format("{0} - {1}",
                        localizedString,
                    Project.Localizer[Enum.GetName(typeof(EnumCoteParoi), CoteApplication), KReaBusinessLibrary.Localization.LocalizedGroup.Enumerations]);
                }
                return localizedString;
            }
        }
        public Data AngleFrottement { get; set; }

        public Data Cohesion { get; set; }
        public Data IncrementCohesion { get; set; }

        public Data CoefficientPousseePassiveHorizontale { get; set; }

        public Data CoefficientButeeAppliqueCohesion { get; set; }

        public Data ObliquiteContrainteButee { get; set; }

        public AssistantKayKpy AssistantKayKpy { get; set; }

        public AssistantKacKpc AssistantKpc { get; set; }

        public ErrorMessages ErrorMessages { get; set; }

        /// <summary>
        /// Reflects only the messages gathered by the latest CheckIntegrity or AddError calls.
        /// </summary>
        public bool HasError
        {
            get { return this.ErrorMessages.HasError; }
        }

        public bool IsUpdatedFromProjectSoils { get; set; }

        /// <summary>
        /// A new entry starts with NumeroSol at -1, no soil and both sides. An AssistantKayKpy is
        /// created, while AssistantKpc is left null.
        /// </summary>
        public CoefficientMELSoilData()
        {
            NumeroSol = -1;
            SolModifie = null;
            CoteApplication = EnumCoteParoi.GaucheEtDroite;

            InitDataMembers();
            AssistantKayKpy = new AssistantKayKpy();
            AssistantKpc = null;
            ErrorMessages = new ErrorMessages();
        }

        private void InitDataMembers()
        {
            CoefficientPousseePassiveHorizontale = DataHelper.GetInitializedData(CoefficientPousseePassiveHorizontale, "kpγ(cb)", EnumDataType.SansUnite, false);
            CoefficientButeeAppliqueCohesion = DataHelper.GetInitializedData(CoefficientButeeAppliqueCohesion, "kpc(cb)", EnumDataType.SansUnite, false);
            ObliquiteContrainteButee = DataHelper.GetInitializedData(ObliquiteContrainteButee, "dp(cb)/φ", EnumDataType.SansUnite, false);
            AngleFrottement = DataHelper.GetInitializedData(AngleFrottement, "phi(cb)", EnumDataType.Angle, false);
            Cohesion = DataHelper.GetInitializedData(Cohesion, "c(cb)", EnumDataType.Cohesion, false);
            IncrementCohesion = DataHelper.GetInitializedData(IncrementCohesion, "dc(cb)", EnumDataType.IncrementCohesion, false);
        }

        /// <summary>
        /// Copies a value only when it parses to something non-empty. Otherwise it clears the raw
        /// input, and no error is added here beyond what CheckDataFormat logged.
        /// </summary>
        private void CheckMandatoryData(Data data)
        {
            Data temp = DataHelper.CheckDataFormat(data, this.ErrorMessages);

            if (!DataHelper.IsNullOrVoid(temp))
            {
                data.CopyFrom(temp);
            }
            else
            {
                data.InputString = null; 
            }
        }

        public bool CheckIntegrity()
        {
            ErrorMessages.Clear();
            InitDataMembers();
            Data tmpbutData = DataHelper.CheckDataFormat(this.ObliquiteContrainteButee, this.ErrorMessages);

            if (!DataHelper.IsNullOrVoid(tmpbutData))
            {
                // The ratio must lie between -1 and 1 inclusive. For example, 0.67 is copied,
                // while -1.2 is flagged and left uncopied.
                if (!(-1 <= tmpbutData.Value && tmpbutData.Value <= 1))
                {
                    this.AddError(this.ObliquiteContrainteButee, "CoefficientMELPanel.DeltaPPhiHorsLimite");
                }
                else
                {
                    this.ObliquiteContrainteButee.CopyFrom(tmpbutData);
                }
            }
            else
            {
                ObliquiteContrainteButee.InputString = null;
            }
            CheckMandatoryData(CoefficientPousseePassiveHorizontale);
            CheckMandatoryData(CoefficientButeeAppliqueCohesion);
            CheckMandatoryData(AngleFrottement);
            CheckMandatoryData(Cohesion);
            CheckMandatoryData(IncrementCohesion);

            return HasError == false;
        }

        /// <summary>
        /// The message goes to both the object's list and the field's own list, so a single failure
        /// shows in both places.
        /// </summary>
        public void AddError(Data data, string message)
        {
            ErrorMessages.Add(message);
            if (data != null)
            {
                data.ErrorMessages.Add(message);
            }
        }

        /// <summary>
        /// Sorts non-null entries before null ones, and soils in backfill (isInRemblai) before the
        /// rest. Ties are then ordered by Soil.CompareSoilDataByNiveauToit. An entry with a null
        /// SolModifie throws.
        /// </summary>
        public static int CompareForActionPanel(CoefficientMELSoilData coeff1, CoefficientMELSoilData coeff2)
        {
            //si les deux sont null -> Equals
            if (coeff1 == null && coeff2 == null)
                return 0;

            //si l'un est null -> celui-ci plus grand
            if (coeff1 == null || coeff2 == null)
                if (coeff1 != null)
                    return -1;
                else
                    return 1;

            //sols en remblai -> tout en haut
            if (coeff1.SolModifie.isInRemblai && !coeff2.SolModifie.isInRemblai)
                return -1;
            if (!coeff1.SolModifie.isInRemblai && coeff2.SolModifie.isInRemblai)
                return 1;

            // Comparaison des sol par niveau toit
            return Soil.CompareSoilDataByNiveauToit(coeff1.SolModifie, coeff2.SolModifie);
        }

        public List<string> GetStringToPrint(bool inline)
        {
            List<string> lst = new List<string>();

            // Inline output drops the trailing CRLF and uses one tab, while block output adds CRLF
            // and two tabs. The δp/φ line always uses two tabs.
            string lineFormat = inline ? "{0} {1}" : "{0} {1}\r\n";
            int nbtab = inline ? 1 : 2;

            lst.Add(String.Format("{0}\r\n", NomSol).addTab(1));
            // Print CB
            lst.Add(String.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ObliquiteContrainteButee", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], ObliquiteContrainteButee.DisplayUnitAndValue).addTab(2));
            lst.Add(String.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.CoefficientPousseePassiveHorizontale", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], CoefficientPousseePassiveHorizontale.DisplayUnitAndValue).addTab(nbtab));
            lst.Add(String.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.CoefficientButeeAppliqueCohesion", GetType().Name.ToString()), KReaBusinessLibrary.Localization.LocalizedGroup.Controls], CoefficientButeeAppliqueCohesion.DisplayUnitAndValue).addTab(nbtab));

            return lst;
        }
    }
}
