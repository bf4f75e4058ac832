using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions.Obsoletes
{
    /// <summary>
    /// Action permettant de déplacer les valeur calculées d'une phase. Applique un terrain déplacé par rapport au terrain d'origine
    /// </summary>
    public class ActionDeplacement : KReaAction
    {
        #region public methods
        [XmlIgnore]
        public override int NumeroAction
        {
            get { return GetNumeroActionInPhasage<ActionDeplacement>(); }
        }

        public override void Transpose(double refValue)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Properties
        public KReaBusinessLibrary.ConvertibleData.Data Niveau { get; set; }
        public KReaBusinessLibrary.ConvertibleData.Data Deplacement { get; set; }
        public KReaBusinessLibrary.ConvertibleData.Data IdDeplacement { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Should be private and only used for serialization
        /// </summary>
        public ActionDeplacement() { }

        public ActionDeplacement(Phase parentPhase)
        {
            ParentPhase = parentPhase;

            Niveau = new Data("z", EnumDataType.DistanceCote);
            Deplacement = new Data("d", EnumDataType.PetiteDistance);
            IdDeplacement = new Data("id", EnumDataType.Entier);

            TypeAction = EnumActions.Deplacement;
        }

        public ActionDeplacement(Phase parentPhase, double niveau, double deplacement, int idDeplacement)
            : this(parentPhase)
        {
            Niveau.Value = niveau;
            Deplacement.Value = deplacement;
            IdDeplacement.Value = idDeplacement;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Vérifie l'intégrité du déplacement.
        /// Aucune vérification est faite car au chargement du projet si le résultat calculé n'existe plus ou que
        /// le déplacement est trop grand, on ne peut plus rien modifier avec l'IHM et par exemple changer la phase concernée.
        /// </summary>
        /// <returns></returns>
        public override bool CheckIntegrity()
        {
            ErrorMessages.Clear();

            return !HasError;
        }

        /// <summary>
        /// Prints nothing, whatever forElu is.
        /// </summary>
        public override List<string> GetStringToPrint(bool forElu)
        {
            return new List<string>();
        }

        /// <summary>
        /// Throws; this action cannot be read from a settings line.
        /// </summary>
        public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
        {
            throw new NotImplementedException();
        }

        public override string GetLocalizedActionName()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
