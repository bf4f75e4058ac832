/*
 * Holds the inputs of the SelnoZa & AbSi passive/active table wizard: the screen angle λ, the soil
 * friction angle φ', and the ratios β/φ' and δ/φ', from which β and δ are derived on read. Static
 * members supply the default row and column headings of the tables; λ and φ' come from start, end
 * and step constants, and the ratio rows come from fixed arrays. setDefautValuesForAutomaticWizard
 * seeds the inputs, CheckIntegrity normalises them and reports into a caller-supplied error list,
 * and GetLineToPrintWizard passes the four inputs to a print line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// L'assistant de saisie pour le tableau SelnoZa & AbSi Butée-Poussée
    /// </summary>
    public class AssistantSelnozaAbsiButeePoussee
    {
        #region Constantes

        /// <summary>
        /// The φ' column runs from 10° to 45° in 5° steps, ends included, which gives 8 values.
        /// </summary>
        public const int PhiTableStartValue = 10;
        public const int PhiTableEndValue = 45;
        public const int PhiTableStep = 5;

        /// <summary>
        /// For the passive (butée) table, λ runs downward from 50° to −90° in steps of −5°, so the
        /// step is negative and the end lies below the start; this gives 29 values.
        /// </summary>
        public const int LambdaTableStartValueButee = 50;
        public const int LambdaTableEndValueButee = -90;
        public const int LambdaTableStepButee = -5;

        /// <summary>
        /// For the active (poussée) table, λ runs from 80° to −80° in steps of −5°, which gives 33
        /// values.
        /// </summary>
        public const int LambdaTableStartValuePoussee = 80;
        public const int LambdaTableEndValuePoussee = -80;
        public const int LambdaTableStepPoussee = -5;

        #endregion

        #region Accesseurs

        /// <summary>
        /// Angle inclinaison écran sur horizontale
        /// </summary>
        public Data AngleEcranVerticale { get; set; }

        /// <summary>
        /// Angle de frottement entre le sol et l'écran
        /// </summary>
        public Data AngleFrottementSol { get; set; }

        /// <summary>
        /// Angle inclinaison surface libre (valeur calcul)
        /// </summary>
        [XmlIgnore]
        public Data InclinaisonSurfaceLibreOA { get { Data result = new Data("β", EnumDataType.Angle, false);
                                                      // β is the ratio β/φ' multiplied by φ' and is
                                                      // recomputed on each read; for example β/φ' = 0.667
                                                      // with φ' = 30° gives β = 20.01°. Value is left
                                                      // unset when either input is missing.
                                                      if (!DataHelper.IsNullOrVoid(RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul) && !DataHelper.IsNullOrVoid(AngleFrottementSol))
                                                      {
                                                          result.Value = RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul.Value * AngleFrottementSol.Value;
                                                      }
                                                      return result; } }
        /// <summary>
        /// Obliquité contraintes butée (valeur calcul)
        /// </summary>
        [XmlIgnore]
        public Data ObliquiteContraintesPousseeButee { get { Data result = new Data("δ", EnumDataType.Angle, false);
                                                             // δ is derived the same way from δ/φ': a ratio of
                                                             // 0.5 with φ' = 30° gives δ = 15°.
                                                             if (!DataHelper.IsNullOrVoid(RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul) && !DataHelper.IsNullOrVoid(AngleFrottementSol))
                                                             {
                                                                 result.Value = RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul.Value * AngleFrottementSol.Value;
                                                             }
                                                             return result; } }

		/// <summary>
        /// Rapport classique inclinaison surface libre O-A / angle de frottement
        /// </summary>
        public Data RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul { get; set; }

        /// <summary>
        /// This is the ratio of the stress obliquity δ to φ'; ObliquiteContraintesPousseeButee
        /// multiplies it by φ'.
        /// </summary>
        public Data RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul { get; set; }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur d'une instance de AssistantSelnozaAbsiButeePoussee
        /// </summary>
        public AssistantSelnozaAbsiButeePoussee()
        {
            // All four inputs are non-mandatory; the angles use the Angle type and the ratios are
            // unitless.
            this.AngleEcranVerticale = new Data("λ", EnumDataType.Angle, false);
            this.AngleFrottementSol = new Data("φ'", EnumDataType.Angle, false);
            this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul = new Data("β/φ'", EnumDataType.SansUnite, false);
            this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul = new Data("δ/φ'", EnumDataType.SansUnite, false);
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Copies the four stored inputs in place; β and δ need no copy because they are derived.
        /// </summary>
        public void CopyFrom(AssistantSelnozaAbsiButeePoussee source)
        {
            this.AngleEcranVerticale.CopyFrom(source.AngleEcranVerticale);
            this.AngleFrottementSol.CopyFrom(source.AngleFrottementSol);
            this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul.CopyFrom(source.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul);
            this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul.CopyFrom(source.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul);
        }

        /// <summary>
        /// Retourne les valeurs de la colonne Lambda au déclenchement de la butée 
        /// </summary>
        /// <returns></returns>
        public static double[] GetLambdaDefaultValuesButee()
        {
            List<double> result = new List<double>();
            // The loop counts down, hence the >= test against the lower end; −90 is included
            // because each value is an exact multiple of 5.
            for (double lambda = LambdaTableStartValueButee; lambda >= LambdaTableEndValueButee; lambda += LambdaTableStepButee)
            {
                result.Add(lambda);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Retourne les valeurs de la colonne Lambda au déclenchement de la poussée
        /// </summary>
        /// <returns></returns>
        public static double[] GetLambdaDefaultValuesPoussee()
        {
            List<double> result = new List<double>();
            // Produces 80, 75, …, −80, with both ends included.
            for (double lambda = LambdaTableStartValuePoussee; lambda >= LambdaTableEndValuePoussee; lambda += LambdaTableStepPoussee)
            {
                result.Add(lambda);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Retourne les valeurs de la colonne Phi'
        /// </summary>
        /// <returns></returns>
        public static double[] GetPhiDefaultValues()
        {
            List<double> result = new List<double>();
            // Produces 10, 15, …, 45, counting upward, so the test is <=.
            for (double phi = PhiTableStartValue; phi <= PhiTableEndValue; phi += PhiTableStep)
            {
                result.Add(phi);
            }
            return result.ToArray();
        }

        /// <summary>
        /// These are the β/φ' rows for the passive table: 15 values symmetric about 0 from −1 to 1,
        /// including the thirds ±0.333 and ±0.667.
        /// </summary>
        public static double[] BetaSurPhiPrimeDefaultValuesButee =
        {
            -1, -0.8, -0.667, -0.6, -0.4, -0.333, -0.2, 0, 0.2, 0.333, 0.4, 0.6, 0.667, 0.8, 1
        };

        /// <summary>
        /// The active table uses 11 β/φ' ratios in steps of 0.2 from −1 to 1.
        /// </summary>
        public static double[] BetaSurPhiPrimeDefaultValuesPoussee =
        {
            -1, -0.8, -0.6, -0.4, -0.2, 0, 0.2, 0.4, 0.6, 0.8, 1
        };

        /// <summary>
        /// These are the δ/φ' rows for the passive table: 8 values from −1 up to 0.667, with
        /// nothing above 0.667.
        /// </summary>
        public static double[] DeltaSurPhiPrimeDefaultValuesButee =
        {
            -1, -0.667, -0.5, -0.333, 0, 0.333, 0.5, 0.667
        };

        /// <summary>
        /// The active δ/φ' rows are the 5 values −1, −0.667, 0, 0.667 and 1.
        /// </summary>
        public static double[] DeltaSurPhiPrimeDefaultValuesPoussee =
        {
            -1, -0.667, 0, 0.667, 1
        };

        /// <summary>
        /// Initialisation des propriété de l'assistant avec les valeurs par défaut archiviées lors du lancement de l'assistant automatique
        /// </summary>
        /// <param name="angleFrottement"></param>
        /// <param name="rapportInclinaisonContrainte"></param>
        public void setDefautValuesForAutomaticWizard(Data angleFrottement, Data rapportInclinaisonContrainte)
        {
            // λ and β/φ' are reset to 0, so the derived β is also 0; φ' and δ/φ' are copied from
            // the arguments into the existing Data objects.
            this.AngleEcranVerticale.Value = 0;
            this.AngleFrottementSol.CopyFrom(angleFrottement);
            this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul.Value = 0;
            this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul.CopyFrom(rapportInclinaisonContrainte);
        }

        /// <summary>
        /// Unlike the other assistants, this method neither clears nor owns the error list.
        /// Messages go to the caller's list, nothing is returned, and no range is tested, only the
        /// format of each of the four inputs.
        /// </summary>
        public void CheckIntegrity(ErrorMessages errorMessages)
        {
            Data tempAngleEcranVerticale = null;
            Data tempRapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul = null;
            Data tempRapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul = null;
            Data tempAngleFrottementSol = null;

            tempAngleEcranVerticale = DataHelper.CheckDataFormat(this.AngleEcranVerticale, errorMessages);
            tempAngleFrottementSol = DataHelper.CheckDataFormat(this.AngleFrottementSol, errorMessages);
            tempRapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul = DataHelper.CheckDataFormat(this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul, errorMessages);
            // All four format checks run before any copy, so messages for every input are gathered
            // even when an earlier check fails.
            tempRapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul = DataHelper.CheckDataFormat(this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul, errorMessages);

            // On met à jour les saisies classiques

            if (!DataHelper.IsNullOrVoid(tempAngleEcranVerticale))
            {
                // An input is replaced only when its checked form is not void; a failed check
                // leaves the stored value as it was.
                this.AngleEcranVerticale.CopyFrom(tempAngleEcranVerticale);
            }

            if (!DataHelper.IsNullOrVoid(tempAngleFrottementSol))
            {
                this.AngleFrottementSol.CopyFrom(tempAngleFrottementSol);
            }

            if (!DataHelper.IsNullOrVoid(tempRapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul))
            {
                this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul.CopyFrom(tempRapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul);
            }

            if (!DataHelper.IsNullOrVoid(tempRapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul))
            {
                this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul.CopyFrom(tempRapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul);
            }
        }

        /// <summary>
        /// The print line gets new Data objects built from the four stored inputs; the derived β
        /// and δ are not passed.
        /// </summary>
        public LineToPrintWizardKA GetLineToPrintWizard()
        {
            return new LineToPrintWizardKA
            {
                Lambda = new Data(this.AngleEcranVerticale),
                Phi = new Data(this.AngleFrottementSol),
                DeltaSurPhi = new Data(this.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul),
                BetaSurPhi = new Data(this.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul)
            };
        }
        #endregion
    }
}
