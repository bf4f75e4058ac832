using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Actions;
using KReaLocalization = KReaBusinessLibrary.Localization;


namespace KReaBusinessLibrary.Actions
{
    /// <summary>
    ///Permet de gérer les options de risberme et de talus
    /// </summary>
	/// <remarks>
	/// Une instance de cette classe ne peut être contenue que par les objets remblai
	/// et excavation.
	/// </remarks>
    public class OptionTalusRisberme : ITransposable
    {
        #region EnumMethodeTalusRisberme
        /// <summary>
        /// Enum of Methode talus ou risberme
        /// </summary>
        public enum EnumMethodeTalusRisberme
        {
            SurchargesEquivalentes = 0,
            MethodeSimplifiee = 1,
            CalculALaRupturePlan = 2,
            CalculALaRuptureArc = 3,
        }
        #endregion

        #region EnumTalusRisberme
        /// <summary>
        /// Enum of talus ou risberme
        /// </summary>
        public enum EnumTalusRisberme
        {
            Talus = 0,
            Risberme = 1,
        }
        #endregion
        /// <summary>
        /// Indique si l'objet est actif ou non.
        /// </summary>
        /// <value>Boolean.</value>
        public Boolean IsActif { get; set; }
        /// <summary>
        /// Indique le type talus ou risberme.
        /// </summary>
        /// <value><see cref="EnumTalusRisberme" />.</value>
        public EnumTalusRisberme TypeTalusRisberme { get; set; }
        /// <summary>
        /// Retourne la méthode de calcul talus/Risberme.
        /// </summary>
        /// <value><see cref="EnumMethodeTalusRisberme" />.</value>
        public EnumMethodeTalusRisberme GetMethodeTalusRisberme(KReaAction parentAction)
        {
            return parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.MethodeTalusRisberme;
        }

        /// <summary>
        /// Gets or sets the z tete.
        /// </summary>
        /// <value>The z tete.</value>
        public Data zTete { get; set; }
        /// <summary>
        /// Gets or sets the z base.
        /// </summary>
        /// <value>The z base.</value>
        public Data zBase { get; set; }
        /// <summary>
        /// Gets or sets the distance tete.
        /// </summary>
        /// <value>The distance tete.</value>
        public Data aDistanceTete { get; set; }
        /// <summary>
        /// Gets or sets the distance base.
        /// </summary>
        /// <value>The distance base.</value>
        public Data bDistanceBase { get; set; }
        /// <summary>
        /// Gets or sets the coef multiplicateur.
        /// </summary>
        /// <value>The coef multiplicateur.</value>
        public Data aeCoefMultiplicateur { get; set; }

        /// <summary>
        /// Gets the angle.
        /// </summary>
        /// <value>The angle.</value>
        [XmlIgnore]
        public Data Angle
        {
            get
            {                
                // The returned angle has no value when the option is inactive or any of the four
                // inputs is empty. Callers must test it with IsNullOrVoid before reading Value.
                Data angle = new Data("a", EnumDataType.Angle, false);
                if ((!IsActif)
                    || (DataHelper.IsNullOrVoid(this.aDistanceTete))
                    || (DataHelper.IsNullOrVoid(this.bDistanceBase))
                    || DataHelper.IsNullOrVoid(this.zTete)
                    || DataHelper.IsNullOrVoid(this.zBase))
                {
                    return angle;
                }
                // Only absolute differences are used, so the order of head and base does not
                // affect the result. Example: a=5, b=2, zTete=10, zBase=7 gives ecart 3 and dif 3,
                // so atan(1) = 45 degrees.
                double ecart = Math.Abs(this.aDistanceTete.Value - this.bDistanceBase.Value);
                double dif = Math.Abs(this.zTete.Value - this.zBase.Value);
                // With equal levels the angle stays without a value. When ecart is 0 and dif > 0,
                // dif / 0 is +Infinity in double arithmetic, and the result is 90 degrees.
                if (dif > 0)
                {
                    angle.Value = Math.Atan(dif / ecart) / Math.PI * 180;
                }
                return angle;
            }
        }
        /// <summary>
        /// Gets or sets the error messages.
        /// </summary>
        /// <value>The error messages.</value>
        [XmlIgnore]
        public ErrorMessages ErrorMessages { get; set; }
        
		/// <summary>
		/// Initializes a new instance of the <see cref="OptionTalusRisberme"/> class.
		/// </summary>
        public OptionTalusRisberme()
        {
			this.InitAction();
        }
		/// <summary>
		/// Verifie l'intégrité de l'option.
		/// </summary>
		/// <param name="parentAction">The parent action.</param>
		/// <returns><c>True</c> si l'intégrité de l'option est Respectée et False dans le cas contraire.
		/// </returns>
        public Boolean CheckIntegrity(KReaAction parentAction)
        {
            // Errors are cleared first so repeated checks do not pile up messages. A null parent
            // returns false without adding any message.
            this.ErrorMessages.Clear();
			if (parentAction == null)
			{
				return false;
			}

            // An inactive option skips every test and is reported valid.
            if (IsActif)
            {
                #region Tests hors action
                Data zMin;
                Data zMax;
                // Only excavation and fill actions provide bounds. For any other type, zMin and
                // zMax stay without values, and both levels get zHorsAction.
                this.getMinMaxFromParentAction(parentAction, out zMin, out zMax);

                if (!DataHelper.IsNullOrVoid(zMin) && !DataHelper.IsNullOrVoid(zMax))
                {
                    //check des valeurs de niveaux
                    CheckIntegrityNiveaux(this.zBase, zMax, zMin);

                    // The ground level is taken from the previous phase (NumeroPhase - 1) on the
                    // side of the parent action. The last flag is true only for Talus.
                    Data coteParoi = parentAction.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(parentAction.CoteApplication, parentAction.ParentPhase.NumeroPhase - 1, true, true, (this.TypeTalusRisberme == EnumTalusRisberme.Talus));
                    // zTete is capped by the higher of zMax and that ground level (their envelope), so it is
                    // out of range only when it is above both.
                    Data topLimit = Project.Point1EstAuDessusDePoint2(zMax, coteParoi) ? zMax : coteParoi;
                    CheckIntegrityNiveaux(this.zTete, topLimit, zMin);
                }
                else
                {
                    this.AddError(zTete, "OptionTalusRisberme.zHorsAction");
                    this.AddError(zBase, "OptionTalusRisberme.zHorsAction");
                }
                #endregion

                #region Tests hors action
                // zBase must be strictly below zTete. The error is placed on zTete for a Risberme
                // and on zBase for a Talus.
                if (!DataHelper.IsNullOrVoid(this.zTete)
                    && !DataHelper.IsNullOrVoid(this.zBase)
                    && Project.Point1EstAuDessusOuMemeNiveauQuePoint2(this.zBase, this.zTete))
                {
                    if (this.TypeTalusRisberme == EnumTalusRisberme.Risberme)
                    {
                        this.AddError(this.zTete, "OptionTalusRisberme.zTeteSensDefinition");
                    }
                    else
                    {
                        this.AddError(this.zBase, "OptionTalusRisberme.zBaseSensDefinition");
                    }
                }

                this.CheckIntegrityDistance(this.aDistanceTete);

                this.CheckIntegrityDistance(this.bDistanceBase);

                // The distances run in opposite directions for the two kinds. Talus needs a > b,
                // Risberme needs b > a, and equal values fail for both.
                if (DataHelper.IsNullOrVoid(this.aDistanceTete) == false && DataHelper.IsNullOrVoid(this.bDistanceBase) == false)
                {
                    if (this.TypeTalusRisberme == EnumTalusRisberme.Talus)
                    {
                        if (this.aDistanceTete.Value <= this.bDistanceBase.Value)
                        {
                            this.AddError(this.aDistanceTete, "OptionTalusRisberme.aInfb");
                            this.AddError(this.bDistanceBase, "OptionTalusRisberme.aInfb");
                        }
                    }
                    else
                    {
                        if (this.bDistanceBase.Value <= this.aDistanceTete.Value)
                        {
                            this.AddError(this.aDistanceTete, "OptionTalusRisberme.bInfa");
                            this.AddError(this.bDistanceBase, "OptionTalusRisberme.bInfa");
                        }
                    }
                }
                #endregion

                #region AEL
                // αe is only format-checked. No range is enforced, and the normalized value is
                // copied back into the field.
                Data dataAutre = DataHelper.CheckDataFormat(this.aeCoefMultiplicateur, this.ErrorMessages);
                if (!DataHelper.IsNullOrVoid(dataAutre))
                {
                    this.aeCoefMultiplicateur.CopyFrom(dataAutre);
                }
                #endregion
            }

            return !this.ErrorMessages.HasError;
        }
        /// <summary>
        /// Renvoie les lignes de l'option propres à l'édition du titrage
        /// </summary>
        /// <returns>Tableau de string représentant les lignes de l'action.</returns>
        internal List<string> GetStringToPrint()
        {
            // An inactive option returns an empty list, not null. An active one always yields four
            // lines: the kind, head level and distance, base level and distance, then αe.
            List<string> buffer = new List<string>();
            if (this.IsActif)
            {
                buffer.Add(String.Format("\t{0}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), Enum.GetName(typeof(OptionTalusRisberme.EnumTalusRisberme), this.TypeTalusRisberme)), KReaLocalization.LocalizedGroup.Controls]));
                buffer.Add(String.Format("\t{0} {1}\t{2} {3}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.zTete", this.GetType().Name.ToString()), KReaLocalization.LocalizedGroup.Controls], this.zTete.DisplayUnitAndValue, Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.aDistanceTete", this.GetType().Name.ToString()), KReaLocalization.LocalizedGroup.Controls], this.aDistanceTete.DisplayUnitAndValue));
                buffer.Add(String.Format("\t{0} {1}\t{2} {3}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.zBase", this.GetType().Name.ToString()), KReaLocalization.LocalizedGroup.Controls], this.zBase.DisplayUnitAndValue, Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.bDistanceBase", this.GetType().Name.ToString()), KReaLocalization.LocalizedGroup.Controls], this.bDistanceBase.DisplayUnitAndValue));
                buffer.Add(String.Format("\t{0} {1}", Project.Localizer[String.Format("KreaPrintSynthPhas.{0}.aeCoefMultiplicateur", this.GetType().Name.ToString()), KReaLocalization.LocalizedGroup.Controls], this.aeCoefMultiplicateur.DisplayUnitAndValue));
            }
            return buffer;
        }

        /// <summary>
        /// Checks if this instance has error.
        /// </summary>
        /// <returns>true if has error otherwise false</returns>
        public bool HasError
        {
            get { return ErrorMessages.HasError; }
        }
        /// <summary>
        /// Add the error to the entity and to the data if it is not null
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="message">The message.</param>
        public void AddError(Data data, String message)
        {
            ErrorMessages.Add( message);
            if (data != null)
            {
                data.ErrorMessages.Add(message);
            }
        }
        /// <summary>
        /// Gets the min max from parent action.
        /// </summary>
        /// <param name="parentAction">The parent action.</param>
        /// <param name="zMin">The z min.</param>
        /// <param name="zMax">The z max.</param>
        private void getMinMaxFromParentAction(KReaAction parentAction, out Data zMin, out Data zMax)
        {
            // These placeholders have no value and are always replaced by the excavation or fill
            // branch. For any other action type they stay empty.
            zMin = new Data("zMax", EnumDataType.DistanceCote, false);
            zMax = new Data("zMax", EnumDataType.DistanceCote, false);
            switch (parentAction.TypeAction)
            {
                case KReaAction.EnumActions.ExcavationEau:
                    this.getMinMaxFromExcavation((ActionExcavationEau)parentAction, out zMin, out zMax);
                    break;
                case KReaAction.EnumActions.Remblaiement:
                    this.getMinMaxFromRemblaiement((ActionRemblaiement)parentAction, out zMin, out zMax);
                    break;
            }
        }

        /// <summary>
        /// Gets the min max from excavation.
        /// </summary>
        /// <param name="excavation">The excavation.</param>
        /// <param name="zMin">The z min.</param>
        /// <param name="zMax">The z max.</param>
        private void getMinMaxFromExcavation(ActionExcavationEau excavation, out Data zMin, out Data zMax)
        {
            // For an excavation, the bottom is the excavation level and the top is the ground
            // level of the previous phase. When that level is missing, the top falls back to the
            // excavation level, so the allowed range shrinks to zero height.
            zMin = new Data("zMin", excavation.NiveauExcavation.Value, EnumDataType.DistanceCote, false);
            Data z = excavation.ParentPhase.ParentPhasage.ParentDonneesProjet.GetNiveauSolToit(excavation.CoteApplication, excavation.ParentPhase.NumeroPhase - 1, true, true, false);
            if (!DataHelper.IsNullOrVoid(z))
            {
                zMax = new Data("zMax", z.Value, EnumDataType.DistanceCote, false);
            }
            else
            {
                zMax = new Data("zMax", excavation.NiveauExcavation.Value, EnumDataType.DistanceCote, false);
            }
        }
		/// <summary>
		/// Gets the min max from remblaiement.
		/// </summary>
		/// <param name="remblai">The remblai.</param>
		/// <param name="zMin">The z min.</param>
		/// <param name="zMax">The z max.</param>
        private void getMinMaxFromRemblaiement(ActionRemblaiement remblai, out Data zMin, out Data zMax)
        {
            // For a fill, the range runs from the fill base up to the top of the fill soil layer.
            zMax = new Data("zMax", remblai.SolRemblai.NiveauToitCouche.Value
                , EnumDataType.DistanceCote, false);
            zMin = new Data("zMin", remblai.NiveauBaseRemblai.Value
                , EnumDataType.DistanceCote, false);
        }
		/// <summary>
		/// Checks the integrity niveaux.
		/// </summary>
		/// <param name="zToCheck">The z to check.</param>
		/// <param name="zTopMax">The z top max.</param>
		/// <param name="ZBotMax">The Z bot max.</param>
        private void CheckIntegrityNiveaux(Data zToCheck, Data zTopMax, Data ZBotMax)
        {
            // The checked value is copied back only when it parses. A level outside the range gets
            // zHorsAction below the minimum and zHorsSol above the maximum, and both can be added.
            Data data = DataHelper.CheckDataFormat(zToCheck, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(data))
            {
                zToCheck.CopyFrom(data);
                if (Project.Point1EstEnDessousDePoint2(zToCheck, ZBotMax))
                {
                    this.AddError(zToCheck, "OptionTalusRisberme.zHorsAction");
                }

                if (Project.Point1EstAuDessusDePoint2(zToCheck, zTopMax))
                {
                    this.AddError(zToCheck, "OptionTalusRisberme.zHorsSol");
                }
            }
        }
		/// <summary>
		/// Checks the integrity distance.
		/// </summary>
		/// <param name="dToCheck">The d to check.</param>
        private void CheckIntegrityDistance(Data dToCheck)
        {
            Data data = DataHelper.CheckDataFormat(dToCheck, this.ErrorMessages);
            if (!DataHelper.IsNullOrVoid(data))
            {
                dToCheck.CopyFrom(data);
                // A distance must be strictly positive, so zero is rejected.
                if (dToCheck.Value <= 0)
                {
                    this.AddError(dToCheck, "OptionTalusRisberme.dInfZero");
                }
            }
        }

        /// <summary>
        /// Inits the action.
        /// </summary>
        private void InitAction()
        {
            // By default the option is inactive and of Risberme kind. αe starts at 1.0, and the
            // four geometric fields start without a value.
            this.IsActif = false;
            this.TypeTalusRisberme = EnumTalusRisberme.Risberme;
            this.zBase = new Data("zb", EnumDataType.DistanceCote, false);
            this.zTete = new Data("zb", EnumDataType.DistanceCote, false);
            this.aDistanceTete = new Data("zb", EnumDataType.DistanceCote, false);
            this.bDistanceBase = new Data("zb", EnumDataType.DistanceCote, false);
            this.aeCoefMultiplicateur = new Data("αe", 1.0, EnumDataType.SansUnite, false);
            ErrorMessages = new ErrorMessages();
        }
        /// <summary>
        /// Transposes the specified ref value.
        /// </summary>
        /// <param name="refValue">The ref value.</param>
        public void Transpose(double refValue)
        {
            // Only the two levels are transposed. The horizontal distances and αe do not depend on
            // the reference level.
            this.zBase.Transpose(refValue);
            this.zTete.Transpose(refValue);
        }
    }
}
