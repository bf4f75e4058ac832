using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Classe représentant les différents paramètres de l'assistant de coeficient de poussée/butée selon Coulomb.
	/// </summary>
	public class AssistantCoulomb : AssistantCoefficientPousseeButee
	{
		/// <summary>
		/// Type du coefficient de poussée/butée selon Coulomb
		/// </summary>
		public enum EnumAssistantCoulombType
		{
			/// <summary>
			/// Butée
			/// </summary>
			Butee,
			/// <summary>
			/// Poussée
			/// </summary>
			Poussee
		}

		/// <summary>
		/// Valeur du type d'assistant par défaut
		/// </summary>
		public const EnumAssistantCoulombType TypePousseeButeeDefaultValue = EnumAssistantCoulombType.Poussee;

		/// <summary>
		/// Valeur de l'angle de frottement du sol en degré
		/// </summary>
		public Data AngleFrottementSol { get; set; }

		/// <summary>
		/// Inclinaison de la surface libre du sol par rapport à l'horizontal
		/// </summary>
		public Data InclinaisonSurfaceLibreRapportHorizontale { get; set; }

		/// <summary>
		/// Angle décrivant l'inclinaison de l'écran par rapport à la verticale (positif dans le sens horaire)
		/// </summary>
		public Data AngleEcranVerticale { get; set; }

		/// <summary>
		/// Rapport d'obliquité des contraintes relatif à l'angle de frottement sol/écran
		/// </summary>
		public Data RapportObliquiteContraintesSurAngleFrottement { get; set; }

		/// <summary>
		/// Type d'assistant sélectionné
		/// </summary>
		public EnumAssistantCoulombType TypePousseeButee { get; set; }

		/// <summary>
		/// Valeur du coefficient de poussée/butée inclinée par rapport à la normale du sol
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Data ValeurInclinee
		{
			get
			{
				//Calcul de la valeur NON corrigée
				Data valeurInclineeNC = new Data("kay/kpy", EnumDataType.SansUnite, false);
				// All four inputs must be filled. The screen angle λ is not tested for errors,
				// unlike β, φ' and δ/φ'.
				if (!DataHelper.IsNullOrVoid(this.InclinaisonSurfaceLibreRapportHorizontale)
					&& !DataHelper.IsNullOrVoid(this.AngleEcranVerticale) && !DataHelper.IsNullOrVoid(this.AngleFrottementSol)
					&& !DataHelper.IsNullOrVoid(this.RapportObliquiteContraintesSurAngleFrottement)
					&& !InclinaisonSurfaceLibreRapportHorizontale.HasErrors && !AngleFrottementSol.HasErrors
					&& !RapportObliquiteContraintesSurAngleFrottement.HasErrors)
				{
					double betaCorr = Tools.DegreesToRadians(this.InclinaisonSurfaceLibreRapportHorizontale.Value);
					double lambdaCorr = Tools.DegreesToRadians(this.AngleEcranVerticale.Value);
					// Stays 0.0 when a denominator is zero, so such inputs give 0 instead of an
					// empty value.
					double resultat = 0.0;

					//Calcul pour une butée
					if (this.TypePousseeButee.Equals(EnumAssistantCoulombType.Butee))
					{
						//Calcul pour une butée
						double carreCosLambdaPhi = System.Math.Pow(System.Math.Cos(lambdaCorr + this.RadPhi), 2);
						// Passive case: signs are reversed from the active case, φ-δ and φ+β, and
						// the bracket below uses 1 minus the root.
						double sinPhiDeltaSinPhiBeta = System.Math.Sin(this.RadPhi - this.Delta) * System.Math.Sin(this.RadPhi + betaCorr);
						double cosDeltaSigmaCosSigmaBeta = System.Math.Cos(lambdaCorr + this.Delta) * System.Math.Cos(lambdaCorr - betaCorr);

						if(cosDeltaSigmaCosSigmaBeta != 0.0)
						{
							// A negative ratio gives NaN from Sqrt; the NaN reaches resultat and
							// leaves the output void through the check below.
							double secondRacine = System.Math.Sqrt((sinPhiDeltaSinPhiBeta / cosDeltaSigmaCosSigmaBeta));

							double carreCosLambda = System.Math.Pow(System.Math.Cos(lambdaCorr), 2);
							double cosDeltaLambda = System.Math.Cos(lambdaCorr + this.Delta);
							double carreUnMoinsDeuxiemeRacine = System.Math.Pow((1 - secondRacine), 2);

							double partieDroite = carreCosLambda * cosDeltaLambda * carreUnMoinsDeuxiemeRacine;

							if (partieDroite != 0.0)
							{
								resultat = carreCosLambdaPhi / partieDroite;
							}
						}
					}
					else
					{
						//Calcul pour une poussée
						double carreCosLambdaPhi = System.Math.Pow(System.Math.Cos(lambdaCorr - this.RadPhi), 2);
						// Example, active case with λ=0, β=0, δ=0, φ'=30°: numerator cos²30°=0.75,
						// root √(sin30·sin30/1)=0.5, result 0.75/(1·1·1.5²)=0.333.
						double sinPhiDeltaSinPhiBeta = System.Math.Sin(this.RadPhi + this.Delta) * System.Math.Sin(this.RadPhi - betaCorr);
						double cosDeltaSigmaCosSigmaBeta = System.Math.Cos(lambdaCorr + this.Delta) * System.Math.Cos(lambdaCorr - betaCorr);

						if(cosDeltaSigmaCosSigmaBeta != 0.0)
						{
							double secondRacine = System.Math.Sqrt((sinPhiDeltaSinPhiBeta / cosDeltaSigmaCosSigmaBeta));

							double carreCosLambda = System.Math.Pow(System.Math.Cos(lambdaCorr), 2);
							double cosDeltaLambda = System.Math.Cos(lambdaCorr + this.Delta);
							double carreUnPlusDeuxiemeRacine = System.Math.Pow((1 + secondRacine), 2);

							double partieDroite = carreCosLambda * cosDeltaLambda * carreUnPlusDeuxiemeRacine;

							if(partieDroite != 0.0)
							{
								resultat = carreCosLambdaPhi / partieDroite;
							}
						}
					}

					//Ajout de la valeur dans le data si le résultat n'est pas NaN, sinon, valeurInclineeNC est vide
					if(!(double.IsNaN(resultat)))
					{
						valeurInclineeNC.Value = resultat;
					}
				}

				return valeurInclineeNC;
			}
		}

		/// <summary>
		/// Valeur du coefficient de poussée/butée horizontalisée
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Data ValeurHorizontale
		{
			get
			{
				//Calcul de la valeur NON corrigée
				Data valeurHorizontaleNc = new Data("kay/kpy", EnumDataType.SansUnite, false);
				if (!DataHelper.IsNullOrVoid(this.ValeurInclinee) && !DataHelper.IsNullOrVoid(this.AngleFrottementSol)
					&& !DataHelper.IsNullOrVoid(this.RapportObliquiteContraintesSurAngleFrottement))
				{
					// Horizontal component: for example 0.333 with δ=0 stays 0.333. ValeurInclinee
					// is computed twice per read.
					valeurHorizontaleNc.Value = this.ValeurInclinee.Value * System.Math.Cos(this.Delta);
				}

				return valeurHorizontaleNc;
			}
		}

		/// <summary>
		/// Conversion de phi en radian
		/// </summary>
		private double RadPhi
		{
			get
			{
				return Tools.DegreesToRadians(this.AngleFrottementSol.Value);
			}
		}

		/// <summary>
		/// delta en radian
		/// </summary>
		private double Delta
		{
			get
			{
				// δ comes from the ratio times φ, for example 0.5 × 30° gives δ = 15°, in radians.
				return this.RapportObliquiteContraintesSurAngleFrottement.Value * this.RadPhi;
			}
		}

		/// <summary>
		/// Constructeur
		/// </summary>
		public AssistantCoulomb()
		{
			AngleFrottementSol							= new Data("φ'", EnumDataType.Angle, false);
			InclinaisonSurfaceLibreRapportHorizontale	= new Data("β", EnumDataType.Angle, false);
			AngleEcranVerticale							= new Data("λ", EnumDataType.Angle, false);
			RapportObliquiteContraintesSurAngleFrottement = new Data("δ/φ'", EnumDataType.SansUnite, false);

			TypePousseeButee = EnumAssistantCoulombType.Poussee;
		}

		/// <summary>
		/// Copie de l'objet
		/// </summary>
		public void CopyFrom(AssistantCoulomb source)
		{
			this.AngleEcranVerticale.CopyFrom(source.AngleEcranVerticale);
			this.AngleFrottementSol.CopyFrom(source.AngleFrottementSol);
			this.InclinaisonSurfaceLibreRapportHorizontale.CopyFrom(source.InclinaisonSurfaceLibreRapportHorizontale);
			this.RapportObliquiteContraintesSurAngleFrottement.CopyFrom(source.RapportObliquiteContraintesSurAngleFrottement);
			TypePousseeButee = source.TypePousseeButee;

			this.ErrorMessages.CopyFrom(source.ErrorMessages);
		}

		/// <summary>
		/// Vérifie l'intégrité des données. Si oui, on met à jour la valeur de la butée passive du sol. Sinon, le message d'erreur est à 
		/// disposition
		/// </summary>
		/// <returns></returns>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();

			Data angleEcranVerticale = DataHelper.CheckDataFormat(AngleEcranVerticale, this.ErrorMessages);
			Data angleFrottementSol = DataHelper.CheckDataFormat(AngleFrottementSol, this.ErrorMessages);
			Data inclinaisonSurfaceLibreRapportHorizontale = DataHelper.CheckDataFormat(InclinaisonSurfaceLibreRapportHorizontale, this.ErrorMessages);
			Data rapportObliquiteContraintesSurAngleFrottement = DataHelper.CheckDataFormat(RapportObliquiteContraintesSurAngleFrottement, this.ErrorMessages);

			//Assignation des champs
			if(!DataHelper.IsNullOrVoid(angleEcranVerticale))
				this.AngleEcranVerticale.CopyFrom(angleEcranVerticale);

			if(!DataHelper.IsNullOrVoid(angleFrottementSol))
				this.AngleFrottementSol.CopyFrom(angleFrottementSol);

			if(!DataHelper.IsNullOrVoid(inclinaisonSurfaceLibreRapportHorizontale))
			{
				this.InclinaisonSurfaceLibreRapportHorizontale.CopyFrom(inclinaisonSurfaceLibreRapportHorizontale);

				//Si angleFrottementSol n'est pas void
				if(!DataHelper.IsNullOrVoid(angleFrottementSol))
				{
					// β must lie within [-φ', φ']; outside that range the root term in the active
					// formula can turn negative.
					if(inclinaisonSurfaceLibreRapportHorizontale.Value > angleFrottementSol.Value 
					|| inclinaisonSurfaceLibreRapportHorizontale.Value < -1 * angleFrottementSol.Value)
					{
						this.AddError(this.InclinaisonSurfaceLibreRapportHorizontale, "CoulombForm.BetaHorsLimite");
					}
				}
			}

			if(!DataHelper.IsNullOrVoid(rapportObliquiteContraintesSurAngleFrottement))
			{
				this.RapportObliquiteContraintesSurAngleFrottement.CopyFrom(rapportObliquiteContraintesSurAngleFrottement);

				// |δ/φ'| ≤ 1, so the wall friction never exceeds the soil friction angle.
				if(rapportObliquiteContraintesSurAngleFrottement.Value < -1 || rapportObliquiteContraintesSurAngleFrottement.Value > 1)
				{
					this.AddError(this.RapportObliquiteContraintesSurAngleFrottement, "CoulombForm.DeltaPhiHorsLimite");
				}
			}

			return !this.HasError;
		}

		/// <summary>
		/// Conversion des paramètres de l'assistant en ligne LLPW pour l'affichage
		/// </summary>
		/// <returns>Le line to print wizard correspondant</returns>
		public LineToPrintWizardCoulomb GetLineToPrintWizard()
		{
			LineToPrintWizardCoulomb wizard = new LineToPrintWizardCoulomb();
			// Copies are made so later edits to the assistant do not change lines already prepared
			// for printing.
			wizard.Phi = new Data(AngleFrottementSol);
			wizard.Beta = new Data(InclinaisonSurfaceLibreRapportHorizontale);
			wizard.Lambda = new Data(AngleEcranVerticale);
			wizard.DeltaSurPhi = new Data(RapportObliquiteContraintesSurAngleFrottement);

			return wizard;
		}
	}
}
