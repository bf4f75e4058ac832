using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using System.Collections.Generic;

namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    /// Caractéristiques sismiques associées à un sol
    /// </summary>
    public class SeismeSoilData
    {
        // Séisme => modification des champs du sol
        public Soil SolModifie { get; set; }

        /// <summary>
        /// Defaults to both sides; the side name is added to NomSol only when the soil is modified.
        /// </summary>
        public KReaAction.EnumCoteParoi CoteApplication { get; set; }

        public int NumeroSol { get; set; }

        /// <summary>
        /// Empty when no soil is linked; otherwise the soil name, followed by " - " and the
        /// localized side when the soil is modified.
        /// </summary>
        public string NomSol
        {
            get
            {
                if (SolModifie == null)
                    return string.Empty;

                string nomSol = SolModifie.Nom;

                if (this.SolModifie.isModified)
                    nomSol = string.Format("{0} - {1}", nomSol, Project.Localizer[Enum.GetName(typeof(KReaAction.EnumCoteParoi),
                        CoteApplication), LocalizedGroup.Enumerations]);

                return nomSol;
            }
        }

        public EnumOuvertFerme ComportementGauche { get; set; }

        public EnumOuvertFerme ComportementDroite { get; set; }

        /// <summary>
        /// Poids volumique humide du sol alimenté par l'action Seisme
        /// </summary>
        public Data PoidsVolumiqueHumide { get; set; }

        /// <summary>
        /// Poids volumique sec du sol alimenté par l'action Seisme
        /// </summary>
        public Data PoidsVolumiqueDejauge { get; set; }

        public ErrorMessages ErrorMessages { get; set; }

        public bool HasError
        {
            get { return ErrorMessages.HasError; }
        }

        // Séisme => permet de savoir si le sol sismique sa sauvegarde au format interne à Srea a déjà été updaté depuis la page article Sol (char, caractéristiques, ...)
        public bool IsUpdatedFromProjectSoils { get; set; }

        /// <summary>
        /// NumeroSol -1 marks no linked soil yet.
        /// </summary>
        public SeismeSoilData()
        {
            NumeroSol = -1;
            SolModifie = null;
            CoteApplication = KReaAction.EnumCoteParoi.GaucheEtDroite;

            PoidsVolumiqueHumide = new Data("γ", EnumDataType.PoidsVolumique);
            PoidsVolumiqueDejauge = new Data("γd", EnumDataType.PoidsVolumique);

            ErrorMessages = new ErrorMessages();
        }

        /// <summary>
        /// Both unit weights are required; each is checked even if the first fails, so all errors
        /// are gathered before returning.
        /// </summary>
        public bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            Data correctDataPVH = PoidsVolumiqueHumide.CheckDataFormat(ErrorMessages);
            Data correctDataPVSJ = PoidsVolumiqueDejauge.CheckDataFormat(ErrorMessages);

            if (!correctDataPVH.IsNullOrVoid())
            {
                PoidsVolumiqueHumide.CopyFrom(correctDataPVH);
            }
            else
            {
                PoidsVolumiqueHumide.InputString = null;
                // Passing null adds the message to this object's list only, not to the field.
                AddError(null, "CommonErrors.ErreurChampObligatoire");
            }

            if (!correctDataPVSJ.IsNullOrVoid())
            {

                PoidsVolumiqueDejauge.CopyFrom(correctDataPVSJ);
            }
            else
            {
                PoidsVolumiqueDejauge.InputString = null;
                AddError(null, "CommonErrors.ErreurChampObligatoire");
            }

            return !HasError;
        }

        /// <summary>
        /// The message always goes to this object's list and is also attached to the field when one
        /// is given.
        /// </summary>
        public void AddError(Data data, string message)
        {
            ErrorMessages.Add(message);

            if (data != null)
                data.ErrorMessages.Add(message);
        }

        /// <summary>
        /// Permet de comparer les sols et de les classer en sols en remblai puis en sols en place
        /// </summary>
        /// <param name="sol1"></param>
        /// <param name="sol2"></param>
        /// <returns></returns>
        public static int CompareForActionPanel(SeismeSoilData sol1, SeismeSoilData sol2)
        {
            if (sol1 == null && sol2 == null)
                return 0;

            if ((sol1 == null && sol2 != null) || (sol1 != null && sol2 == null))
                return (sol1 != null) ? -1 : 1;

            // Sol 1 en remblai et pas sol 2 donc on met sol 1 avant
            if (sol1.SolModifie.isInRemblai && !sol2.SolModifie.isInRemblai)
                return -1;

            // Sol 2 en remblai et pas sol 1 donc on met sol 2 avant
            if (!sol1.SolModifie.isInRemblai && sol2.SolModifie.isInRemblai)
                return 1;

            return Soil.CompareSoilDataByNiveauToit(sol1.SolModifie, sol2.SolModifie);
        }

        /// <summary>
        /// Préparation des chaines à imprimer
        /// </summary>
        /// <returns></returns>
        public List<string> GetStringToPrint(bool inline)
        {
            var arrayToPrint = new List<string>();

            string lineFormat = inline ? "{0} {1}" : "{0} {1}\r\n";

            int taby = inline ? 1 : 2;

            arrayToPrint.Add(string.Format("{0}\r\n", NomSol).addTab(1));

            arrayToPrint.Add(string.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PoidsVolumiqueHumide",
                GetType().Name.ToString()), LocalizedGroup.Controls], PoidsVolumiqueHumide.DisplayUnitAndValue)
                .addTab(taby));

            arrayToPrint.Add(string.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PoidsVolumiqueDejauge",
                GetType().Name.ToString()), LocalizedGroup.Controls], PoidsVolumiqueDejauge.DisplayUnitAndValue)
                .addTab(taby));

            arrayToPrint.Add(string.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ComportementGauche",
                GetType().Name.ToString()), LocalizedGroup.Controls], Project.Localizer[Enum.GetName(typeof(EnumOuvertFerme),
                ComportementGauche), LocalizedGroup.Enumerations]).addTab(taby));

            arrayToPrint.Add(string.Format(lineFormat, Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ComportementDroite",
                GetType().Name.ToString()), LocalizedGroup.Controls], Project.Localizer[Enum.GetName(typeof(EnumOuvertFerme),
                ComportementDroite), LocalizedGroup.Enumerations]).addTab(taby));

            return arrayToPrint;
        }

        #region Enum
        public enum EnumOuvertFerme { Ferme = 0, Ouvert }
        #endregion
    }
}
