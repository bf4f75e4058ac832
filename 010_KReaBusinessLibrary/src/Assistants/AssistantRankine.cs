/*
 * Computes the horizontal Rankine active and passive earth-pressure coefficients Kaγ and Kpγ from
 * the soil friction angle φ and the slope inclination β, both held in degrees. The two coefficient
 * properties are recomputed on every read and are not serialized. CheckIntegrity normalises the
 * two angles and reports any β outside the range −φ to φ. GetLineToPrintWizard passes both angles
 * to a print line.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public class AssistantRankine : AssistantCoefficientPousseeButee
    {
        #region Accessors

        /// <summary>
        /// L'angle de frottement du sol
        /// </summary>
        public Data AngleFrottement { get; set; }

        /// <summary>
        /// L'inclinaison du talus
        /// </summary>
        public Data InclinaisonTalus { get; set; }

        /// <summary>
        /// Le coefficient de poussée active horizontale Kaγ (Kaγ horizontal)
        /// </summary>
		[XmlIgnore]
        public Data CoefficientPousseeActiveHorizontale
        {
            // Returns a fresh unitless Data whose Value is set only when both angles are present,
            // φ ≥ β and the denominator is non-zero. For β = 0 and φ = 30°, cos²β − cos²φ = 1 −
            // 0.75, the root is 0.5 and Kaγ = (1 − 0.5) / (1 + 0.5) · 1 = 1/3.
            get
            {
                Data result = new Data("kaγ", EnumDataType.SansUnite, false);
                if (!DataHelper.IsNullOrVoid(InclinaisonTalus)
                    && !DataHelper.IsNullOrVoid(AngleFrottement)
                    && AngleFrottement.Value >= InclinaisonTalus.Value)
                {
                    //Kaγ=(cosβ-⎷(cos²β-cos²φ))/(cosβ+⎷(cos²β-cos²φ))*cosβ
                    double beta = KReaBusinessLibrary.Tools.DegreesToRadians(InclinaisonTalus.Value);
                    // Both angles are converted to radians because Math.Cos expects radians.
                    double phi = KReaBusinessLibrary.Tools.DegreesToRadians(AngleFrottement.Value);
                    double numerateur = Math.Cos(beta) - Math.Sqrt(Math.Pow(Math.Cos(beta), 2) - Math.Pow(Math.Cos(phi), 2));
                    double denominateur = Math.Cos(beta) + Math.Sqrt(Math.Pow(Math.Cos(beta), 2) - Math.Pow(Math.Cos(phi), 2));
                    if (denominateur != 0)
                    {
                        result.Value = numerateur / denominateur * Math.Cos(beta);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Le coefficient de poussée passive horizontale Kpγ (Kpγ horizontal)
        /// </summary>
		[XmlIgnore]
        public Data CoefficientPousseePassiveHorizontale
        {
            get
            {
                Data result = new Data("kpγ", EnumDataType.SansUnite, false);
                if (!DataHelper.IsNullOrVoid(InclinaisonTalus)
                    && !DataHelper.IsNullOrVoid(AngleFrottement)
                    && AngleFrottement.Value >= InclinaisonTalus.Value)
                {
                    //Kpγ=(cosβ+⎷(cos²β-cos²φ))/(cosβ-⎷(cos²β-cos²φ))*cosβ
                    double beta = KReaBusinessLibrary.Tools.DegreesToRadians(InclinaisonTalus.Value);
                    double phi = KReaBusinessLibrary.Tools.DegreesToRadians(AngleFrottement.Value);
                    // These are the same terms as for Kaγ with the signs swapped, so with cosβ = 1
                    // Kpγ is the reciprocal of Kaγ: β = 0 and φ = 30° give (1 + 0.5) / (1 − 0.5) =
                    // 3.
                    double numerateur = Math.Cos(beta) + Math.Sqrt(Math.Pow(Math.Cos(beta), 2) - Math.Pow(Math.Cos(phi), 2));
                    double denominateur = Math.Cos(beta) - Math.Sqrt(Math.Pow(Math.Cos(beta), 2) - Math.Pow(Math.Cos(phi), 2));
                    // The denominator reaches zero when φ is 90°, because the root then equals
                    // cosβ; Value is left unset in that case.
                    if (denominateur != 0)
                    {
                        result.Value = numerateur / denominateur * Math.Cos(beta);
                    }
                }
                return result;
            }
        }

        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur d'une instance de AssistantRankine
        /// </summary>
        public AssistantRankine()
        {
            // Both angles are created non-mandatory, in the Angle data type, and named with the
            // symbols used on the print line.
            this.AngleFrottement = new Data("φ", EnumDataType.Angle, false);
            this.InclinaisonTalus = new Data("β", EnumDataType.Angle, false);
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Copies the two angles and the error messages in place, so the target keeps its own Data
        /// objects.
        /// </summary>
        public void CopyFrom(AssistantRankine source)
        {
            this.AngleFrottement.CopyFrom(source.AngleFrottement);
            this.InclinaisonTalus.CopyFrom(source.InclinaisonTalus);
            this.ErrorMessages.CopyFrom(source.ErrorMessages);
        }

        /// <summary>
        /// Vérifie l'intégrité des données sauvegardées dans l'assistant
        /// </summary>
        public override bool CheckIntegrity()
        {
            this.ErrorMessages.Clear();
            Data tempAngleFrottement = null;
            Data tempInclinaisonTalus = null;
            // Both angles are format-checked before either is copied back, so messages from both
            // inputs are collected in one pass.
            tempAngleFrottement = DataHelper.CheckDataFormat(this.AngleFrottement, this.ErrorMessages);
            tempInclinaisonTalus = DataHelper.CheckDataFormat(this.InclinaisonTalus, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(tempAngleFrottement))
            {
                this.AngleFrottement.CopyFrom(tempAngleFrottement);
            }
            if (!DataHelper.IsNullOrVoid(tempInclinaisonTalus))
            {
                this.InclinaisonTalus.CopyFrom(tempInclinaisonTalus);
            }

            // The range test runs only when both checked values exist, and the error is attached
            // to β even when φ is the input to change.
            if (!DataHelper.IsNullOrVoid(tempAngleFrottement)
                && !DataHelper.IsNullOrVoid(tempInclinaisonTalus))
            {
                // β must lie between −φ and φ: with φ = 30°, β = 35° or β = −35° is reported,
                // while β = −20° is accepted.
                if (tempAngleFrottement.Value < tempInclinaisonTalus.Value
                    || -1 * tempAngleFrottement.Value > tempInclinaisonTalus.Value)
                {
                    this.AddError(this.InclinaisonTalus, "RankineForm.BetaHorsLimite");
                }
            }

            return !this.HasError;
        }

        public LineToPrintWizardRankine GetLineToPrintWizard()
        {
            return new LineToPrintWizardRankine
            {
                Phi = new Data(this.AngleFrottement),
                Beta = new Data(this.InclinaisonTalus)
            };
        }

        #endregion
    }
}
