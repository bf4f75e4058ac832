using KReaBusinessLibrary.ConvertibleData;
using System;
namespace KReaBusinessLibrary.Resultats
{
    /// <summary>
    /// Envelope row for one level: minimum and maximum of displacement, bending moment and shear,
    /// in characteristic and design values.
    /// </summary>
    public class LigneResultatsEnveloppe
    {
        /// <summary>
        /// Enumération permettant d'accéder aux colonnes de résultats de l'enveloppe.
        /// </summary>
        public enum EnumColonnesResultats
        {
            Niveau,
            ValeurCaracteristiqueDeplacementMin,
            ValeurCaracteristiqueDeplacementMax,
            ValeurCaracteristiqueMomentFlechissantMin,
            ValeurCaracteristiqueMomentFlechissantMax,
            ValeurCaracteristiqueEffortTranchantMin,
            ValeurCaracteristiqueEffortTranchantMax,
            ValeurCalculMomentFlechissantMin,
            ValeurCalculMomentFlechissantMax,
            ValeurCalculEffortTranchantMin,
            ValeurCalculEffortTranchantMax,
        };

        #region Propriétés

        /// <summary>
        /// Niveau du point de calcul.
        /// </summary>
        public Data Niveau
        { get; set; }

        /// <summary>
        /// Valeur caractéristique du déplacement minimum observé.
        /// </summary>
        public Data ValeurCaracteristiqueDeplacementMin
        { get; set; }

        /// <summary>
        /// Valeur caractéristique du déplacement maximum observé.
        /// </summary>
        public Data ValeurCaracteristiqueDeplacementMax
        { get; set; }

        /// <summary>
        /// Valeur caractéristique du moment fléchissant minimum observé.
        /// </summary>
        public Data ValeurCaracteristiqueMomentFlechissantMin
        { get; set; }

        /// <summary>
        /// Valeur caractéristique du moment fléchissant maximum observé.
        /// </summary>
        public Data ValeurCaracteristiqueMomentFlechissantMax
        { get; set; }

        /// <summary>
        /// Valeur caractéristique de l'effort tranchant minimum observé.
        /// </summary>
        public Data ValeurCaracteristiqueEffortTranchantMin
        { get; set; }

        /// <summary>
        /// Valeur caractéristique de l'effort tranchant maximum observé.
        /// </summary>
        public Data ValeurCaracteristiqueEffortTranchantMax
        { get; set; }

        /// <summary>
        /// Valeur de calcul du moment fléchissant minimum observé.
        /// </summary>
        public Data ValeurCalculMomentFlechissantMin
        { get; set; }

        /// <summary>
        /// Valeur de calcul du moment fléchissant maximum observé.
        /// </summary>
        public Data ValeurCalculMomentFlechissantMax
        { get; set; }

        /// <summary>
        /// Valeur de calcul de l'effort tranchant minimum observé.
        /// </summary>
        public Data ValeurCalculEffortTranchantMin
        { get; set; }

        /// <summary>
        /// Valeur de calcul de l'effort tranchant maximum observé.
        /// </summary>
        public Data ValeurCalculEffortTranchantMax
        { get; set; }

        #endregion Propriétés

        #region Constructeurs

        /// <summary>
        /// Constructeur d'une ligne de résultats pour l'enveloppe.
        /// </summary>
        public LigneResultatsEnveloppe()
        {
            //Niveau
            Niveau = DataHelper.GetInitializedData(Niveau, "z", EnumDataType.DistanceCote, false);

            //Résultats des déplacements
            ValeurCaracteristiqueDeplacementMin = DataHelper.GetInitializedData(ValeurCaracteristiqueDeplacementMin, "d", EnumDataType.PetiteDistance, false);
            // Min and max of each pair share one label ("d", "M,k", "V,k", "M,d", "V,d"); only the
            // column key tells which bound it is.
            ValeurCaracteristiqueDeplacementMax = DataHelper.GetInitializedData(ValeurCaracteristiqueDeplacementMax, "d", EnumDataType.PetiteDistance, false);

            ValeurCaracteristiqueMomentFlechissantMin = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissantMin, "M,k", EnumDataType.Moment);
            ValeurCaracteristiqueMomentFlechissantMax = DataHelper.GetInitializedData(ValeurCaracteristiqueMomentFlechissantMax, "M,k", EnumDataType.Moment);

            ValeurCaracteristiqueEffortTranchantMin = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchantMin, "V,k", EnumDataType.Effort);
            ValeurCaracteristiqueEffortTranchantMax = DataHelper.GetInitializedData(ValeurCaracteristiqueEffortTranchantMax, "V,k", EnumDataType.Effort);

            //Résultats ELU
            ValeurCalculMomentFlechissantMin = DataHelper.GetInitializedData(ValeurCalculMomentFlechissantMin, "M,d", EnumDataType.Moment);
            ValeurCalculMomentFlechissantMax = DataHelper.GetInitializedData(ValeurCalculMomentFlechissantMax, "M,d", EnumDataType.Moment);

            ValeurCalculEffortTranchantMin = DataHelper.GetInitializedData(ValeurCalculEffortTranchantMin, "V,d", EnumDataType.Effort);
            ValeurCalculEffortTranchantMax = DataHelper.GetInitializedData(ValeurCalculEffortTranchantMax, "V,d", EnumDataType.Effort);
        }

        #endregion Constructeurs

        #region Méthodes

        /// <summary>
        /// Permet de récupérer la donnée associée à une colonne.
        /// </summary>
        /// <param name="colonne">La colonne</param>
        /// <returns></returns>
        public virtual Data GetDataColonne(EnumColonnesResultats colonne)
        {
            // Unlike the per-level rows, there is no base class to fall back on, so an unknown
            // column throws.
            Data temp;
            switch (colonne)
            {
                case EnumColonnesResultats.Niveau:
                    temp = Niveau;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueDeplacementMin:
                    temp = ValeurCaracteristiqueDeplacementMin;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueDeplacementMax:
                    temp = ValeurCaracteristiqueDeplacementMax;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissantMin:
                    temp = ValeurCaracteristiqueMomentFlechissantMin;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissantMax:
                    temp = ValeurCaracteristiqueMomentFlechissantMax;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortTranchantMin:
                    temp = ValeurCaracteristiqueEffortTranchantMin;
                    break;
                case EnumColonnesResultats.ValeurCaracteristiqueEffortTranchantMax:
                    temp = ValeurCaracteristiqueEffortTranchantMax;
                    break;
                case EnumColonnesResultats.ValeurCalculMomentFlechissantMin:
                    temp = ValeurCalculMomentFlechissantMin;
                    break;
                case EnumColonnesResultats.ValeurCalculMomentFlechissantMax:
                    temp = ValeurCalculMomentFlechissantMax;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortTranchantMin:
                    temp = ValeurCalculEffortTranchantMin;
                    break;
                case EnumColonnesResultats.ValeurCalculEffortTranchantMax:
                    temp = ValeurCalculEffortTranchantMax;
                    break;
                default:
                    // Reached only for an integer cast to the enum that matches no declared
                    // member.
                    throw new ArgumentException(colonne + " : cette colonne n'existe pas.");
            }
            // A new Data is returned, so changing it does not change the envelope row.
            return new Data(temp);
        }

        #endregion Méthodes
    }
}
