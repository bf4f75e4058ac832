using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Assistants
{
    /// <summary>
    /// L'assistant de saisie pour le tableau SelnoZa & AbSi non pesant
    /// </summary>
    public class AssistantSelnozaAbsiNonPesant
    {
        #region Constantes

        /// <summary>
        /// The φ' column runs from 5 to 45 in steps of 5, which gives 9 rows.
        /// </summary>
        private const double PhiPrimeStartValue = 5;
        private const double PhiPrimeEndValue = 45;
        private const double PhiPrimeStep = 5;

        /// <summary>
        /// The Ω column runs from 10 to 180 in steps of 5, which gives 35 rows.
        /// </summary>
        private const double OmegaStartValue = 10;
        private const double OmegaEndValue = 180;
        private const double OmegaStep = 5;

        public const int AlphaTableStartValue = -45;
        public const int AlphaTableStep = 5;
        public const int AlphaTableEndValue = 45;

        public const int DeltaTableStartValue = -45;
        public const int DeltaTableStep = 5;
        public const int DeltaTableEndValue = 45;

        #endregion

        #region Accesseurs
        /// <summary>
        /// Surcharge en obliquité sur le mur amont
        /// </summary>
        public Data ObliquiteChargeQ { get; set; }

        /// <summary>
        /// Obliquité contraintes poussée / butée
        /// </summary>
        public Data ObliquiteContraintesPousseeButee { get; set; }

        /// <summary>
        /// Angle de frottement sol/écran
        /// </summary>
        public Data AngleFrottementSolCalcul { get; set; }

        /// <summary>
        /// Angle de la surface libre sur l'écran
        /// </summary>
        public Data AngleSurfaceLibreEcranCalcul { get; set; }

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur d'une instance de AssistantSelnozaAbsiNonPesant
        /// </summary>
        public AssistantSelnozaAbsiNonPesant()
        {
            this.ObliquiteChargeQ = new Data("α", EnumDataType.Angle, false);
            this.ObliquiteContraintesPousseeButee = new Data("δ", EnumDataType.Angle, false);
            this.AngleFrottementSolCalcul = new Data("φ'", EnumDataType.Angle, false);
            this.AngleSurfaceLibreEcranCalcul = new Data("Ω", EnumDataType.Angle, false);
        }

        #endregion

        #region Méthodes

        /// <summary>
        /// Each Data is copied into the existing instance rather than replaced.
        /// </summary>
        public void CopyFrom(AssistantSelnozaAbsiNonPesant source)
        {
            this.ObliquiteChargeQ.CopyFrom(source.ObliquiteChargeQ);
            this.ObliquiteContraintesPousseeButee.CopyFrom(source.ObliquiteContraintesPousseeButee);
            this.AngleFrottementSolCalcul.CopyFrom(source.AngleFrottementSolCalcul);
            this.AngleSurfaceLibreEcranCalcul.CopyFrom(source.AngleSurfaceLibreEcranCalcul);
        }

        /// <summary>
        /// Retourne les valeurs de la colonne phi'
        /// </summary>
        /// <returns></returns>
        public static double[] GetPhiPrimeDefaultValues()
        {
            List<double> result = new List<double>();
            for (double phi = PhiPrimeStartValue; phi <= PhiPrimeEndValue; phi += PhiPrimeStep)
            {
                result.Add(phi);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Retourne les valeurs de la colonne Omega
        /// </summary>
        /// <returns></returns>
        public static double[] GetOmegaDefaultValues()
        {
            List<double> result = new List<double>();
            for (double omega = OmegaStartValue; omega <= OmegaEndValue; omega += OmegaStep)
            {
                result.Add(omega);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Retourne les valeurs de la colonne delta
        /// </summary>
        /// <returns></returns>
        public static double[] GetDeltaDefaultValues()
        {
            List<double> result = new List<double>();
            // The loop starts at DeltaTableStartValue (-45) and steps by PhiPrimeStep up to
            // PhiPrimeEndValue (45), which gives 19 values.
            for (double delta = DeltaTableStartValue; delta <= PhiPrimeEndValue; delta += PhiPrimeStep)
            {
                result.Add(delta);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Retourne les valeurs de la colonne alpha
        /// </summary>
        /// <returns></returns>
        public static double[] GetAlphaDefaultValues()
        {
            List<double> result = new List<double>();
            // The loop starts at AlphaTableStartValue (-45) and steps by PhiPrimeStep up to
            // PhiPrimeEndValue (45), which gives 19 values.
            for (double alpha = AlphaTableStartValue; alpha <= PhiPrimeEndValue; alpha += PhiPrimeStep)
            {
                result.Add(alpha);
            }
            return result.ToArray();
        }

        #endregion
    }
}
