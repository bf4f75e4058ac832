using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.DonneesInitiales;

namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Classe rassemblant tous les assistants possibles pour le coefficient de reaction
	/// </summary>
	public class AssistantCoefficientReaction : Assistant
	{
		/// <summary>
		/// Les différents type d'assistants
		/// </summary>
		public enum EnumAssistantCoefficientReaction
		{
			/// <summary>
			/// Méthode Pressiometrique (Balay)
			/// </summary>
			Balay,

			/// <summary>
			/// Corrélation (Schmitt)
			/// </summary>
			Schmitt,

			/// <summary>
			/// Calcul en fonction de la tension horizontale max (Chadeisson)
			/// </summary>
			Chadeisson
		}

		/// <summary>
		/// L'assistant sélectionné par défaut
		/// </summary>
		public const EnumAssistantCoefficientReaction AssistantSelectionneDefaultValue = EnumAssistantCoefficientReaction.Schmitt;

		/// <summary>
		/// Copie du sol sélectionné lors de la création de l'assistant
		/// </summary>
		private Soil _SelectedSoil;

		/// <summary>
		/// L'assistant sélectionné
		/// </summary>
		public EnumAssistantCoefficientReaction AssistantSelectionne { get; set; }

		/// <summary>
		/// L'assistant de Balay
		/// </summary>
		public AssistantBalay AssistantBalay { get; set; }

		/// <summary>
		/// L'assistant de Schmitt
		/// </summary>
		public AssistantSchmitt AssistantSchmitt { get; set; }

		/// <summary>
		/// L'assistant de Chadeisson
		/// </summary>
		public AssistantChadeisson AssistantChadeisson { get; set; }

		/// <summary>
		/// La valeur du paramètre kh
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Data CoefficientReaction
		{
			get
			{
				// Starts void on every read; it takes a value only when the selected sub-assistant
				// exists, so a null sub-assistant yields an empty kh instead of a null reference.
				Data kh = new Data("kh", EnumDataType.CoefficientReaction, true);

				// Only the selected method contributes; the other two assistants keep their own
				// values but are ignored here.
				switch (AssistantSelectionne)
				{
					case EnumAssistantCoefficientReaction.Balay:
						if (AssistantBalay != null)
							kh.Value = AssistantBalay.CoefficientReaction.Value;
						break;
					case EnumAssistantCoefficientReaction.Schmitt:
						if (AssistantSchmitt != null)
							kh.Value = AssistantSchmitt.CoefficientReaction.Value;
						break;
					case EnumAssistantCoefficientReaction.Chadeisson:
						if (AssistantChadeisson != null)
							kh.Value = AssistantChadeisson.CoefficientReaction.Value;
						break;
					default:
						break;
				}

				return kh;
			}
		}

		/// <summary>
		/// Constructeur
		/// </summary>
		public AssistantCoefficientReaction()
		{
			// Both constructors build all three sub-assistants so that switching the selected
			// method never meets a null sub-assistant.
			_SelectedSoil = new Soil();

			this.AssistantBalay = new AssistantBalay();
			this.AssistantChadeisson = new AssistantChadeisson();
			this.AssistantSchmitt = new AssistantSchmitt();

			this.AssistantSelectionne = EnumAssistantCoefficientReaction.Schmitt;
		}
		/// <summary>
		/// Constructeur
		/// </summary>
		public AssistantCoefficientReaction(Soil selectedSoil = null)
		{
			// The soil is always a fresh copy, never the caller's instance, so edits made in the
			// assistant do not reach the selected soil directly.
			_SelectedSoil = new Soil();

			this.AssistantBalay = new AssistantBalay();
			this.AssistantChadeisson = new AssistantChadeisson();
			this.AssistantSchmitt = new AssistantSchmitt();

			if (selectedSoil != null)
			{
				_SelectedSoil.CopyFrom(selectedSoil, true, true);
				// Only the Chadeisson assistant takes defaults from the soil; Balay and Schmitt
				// start from their own defaults.
				AssistantChadeisson.UpdateDefaultValuesFromSoil(selectedSoil);
			}

			
			this.AssistantSelectionne = EnumAssistantCoefficientReaction.Schmitt;
		}

		/// <summary>
		/// Indique s'il s'agit de la valeur kh renseignée par l'assistant. Ne sert que pour gérer l'affichage du label d'information
		/// </summary>
		/// <param name="dataKH">la valeur de kh à comparer (typiquement, la valeur issue du sol)</param>
		public bool IsFromThisAssistant(Data dataKH)
		{
			// An empty kh from the soil never counts as coming from the assistant, even when the
			// assistant value is also empty.
			if (dataKH.IsVoid)
				return false;

			switch (AssistantSelectionne)
			{
				case EnumAssistantCoefficientReaction.Balay:
					// Unlike the CoefficientReaction getter, these branches do not test for null,
					// so a null sub-assistant (possible after CopyFrom) throws here.
					if (AssistantBalay.CoefficientReaction.IsVoid)
						return false;
					// The comparison uses the formatted display strings, so two values that round
					// to the same display count as equal.
					return AssistantBalay.CoefficientReaction.DisplayValue == dataKH.DisplayValue;

				case EnumAssistantCoefficientReaction.Schmitt:
					if (AssistantSchmitt.CoefficientReaction.IsVoid)
						return false;
					return AssistantSchmitt.CoefficientReaction.DisplayValue == dataKH.DisplayValue;

				case EnumAssistantCoefficientReaction.Chadeisson:
					if (AssistantChadeisson.CoefficientReaction.IsVoid)
						return false;
					return AssistantChadeisson.CoefficientReaction.DisplayValue == dataKH.DisplayValue;

				default:
					return false;
			}
		}

		/// <summary>
		/// Copie de l'objet
		/// </summary>
		public void CopyFrom(AssistantCoefficientReaction source)
		{
			// A null sub-assistant in the source stays null in the copy; otherwise a new instance
			// is built so the two objects share no sub-assistant.
			if (source.AssistantBalay != null)
			{
				this.AssistantBalay = new AssistantBalay();
				this.AssistantBalay.CopyFrom(source.AssistantBalay);
			}
			else
				this.AssistantBalay = null;

			if (source.AssistantChadeisson != null)
			{
				this.AssistantChadeisson = new AssistantChadeisson();
				this.AssistantChadeisson.CopyFrom(source.AssistantChadeisson);
			}
			else
				this.AssistantChadeisson = null;

			if (source.AssistantSchmitt != null)
			{
				this.AssistantSchmitt = new AssistantSchmitt();
				this.AssistantSchmitt.CopyFrom(source.AssistantSchmitt);
			}
			else
				this.AssistantSchmitt = null;

			this.AssistantSelectionne = source.AssistantSelectionne;

			this.ErrorMessages.CopyFrom(source.ErrorMessages);
		}

		/// <summary>
		/// Vérifie l'intégrité des données. Si oui, on met à jour le KH du sol. Sinon, le message d'erreur est à 
		/// disposition
		/// </summary>
		/// <returns></returns>
		public override bool CheckIntegrity()
		{
			// Messages are cleared first so HasError reflects only this check and not an earlier
			// one.
			ErrorMessages.Clear();

			// Nouveau calcul
			Data mdp = null;
			Data crh = null;
			Data pd = null;
			Data pim = null;
			Data angleFrottement = null;
			Data cohesion = null;

			// Only the fields of the selected method are checked; errors in the other two
			// assistants never block validation.
			switch (AssistantSelectionne)
			{
				case EnumAssistantCoefficientReaction.Balay:
					if (AssistantBalay != null)
					{
						mdp = DataHelper.CheckDataFormat(AssistantBalay.ModuleDeformationPressiometriqueCouche, ErrorMessages);
						crh = DataHelper.CheckDataFormat(AssistantBalay.CoefficientRheologiqueCouche, ErrorMessages);
						pd = DataHelper.CheckDataFormat(AssistantBalay.ParametreDimensionnel, ErrorMessages);

						// A field is overwritten only with a parsed non-void value; when parsing
						// fails, the user's entry stays in place and the error stays in
						// ErrorMessages.
						if (!DataHelper.IsNullOrVoid(mdp))
							AssistantBalay.ModuleDeformationPressiometriqueCouche.CopyFrom(mdp);

						if (!DataHelper.IsNullOrVoid(crh))
							AssistantBalay.CoefficientRheologiqueCouche.CopyFrom(crh);

						if (!DataHelper.IsNullOrVoid(pd))
							AssistantBalay.ParametreDimensionnel.CopyFrom(pd);
					}
					break;
				case EnumAssistantCoefficientReaction.Schmitt:
					if (AssistantSchmitt != null)
					{
						mdp = DataHelper.CheckDataFormat(AssistantSchmitt.ModuleDeformationPressiometriqueCouche, ErrorMessages);
						crh = DataHelper.CheckDataFormat(AssistantSchmitt.CoefficientRheologiqueCouche, ErrorMessages);
						pim = DataHelper.CheckDataFormat(AssistantSchmitt.ProduitInertieMoyenEcran, ErrorMessages);

						if (!DataHelper.IsNullOrVoid(mdp))
							AssistantSchmitt.ModuleDeformationPressiometriqueCouche.CopyFrom(mdp);

						if (!DataHelper.IsNullOrVoid(crh))
							AssistantSchmitt.CoefficientRheologiqueCouche.CopyFrom(crh);

						if (!DataHelper.IsNullOrVoid(pim))
							AssistantSchmitt.ProduitInertieMoyenEcran.CopyFrom(pim);
					}
					break;
				case EnumAssistantCoefficientReaction.Chadeisson:
					if (AssistantChadeisson != null)
					{
						angleFrottement = DataHelper.CheckDataFormat(AssistantChadeisson.AngleFrottement, ErrorMessages);
						cohesion = DataHelper.CheckDataFormat(AssistantChadeisson.Cohesion, ErrorMessages);

						if (!DataHelper.IsNullOrVoid(angleFrottement))
							AssistantChadeisson.AngleFrottement.CopyFrom(angleFrottement);

						if (!DataHelper.IsNullOrVoid(cohesion))
							AssistantChadeisson.Cohesion.CopyFrom(cohesion);
					}
					break;
				default:
					break;
			}

			return !this.HasError;
		}

		/// <summary>
		/// Conversion du coefficient de réaction de l'assistant en ligne LLPW pour l'affichage
		/// </summary>
		/// <returns>Le line to print wizard correspondant</returns>
		public LineToPrintWizard GetLineToPrintWizard(string libelle, string nomSol)
		{
			LineToPrintWizardSols wizardToReturn = null;

			switch (AssistantSelectionne)
			{
				case EnumAssistantCoefficientReaction.Balay:
					// These calls are not guarded against a null sub-assistant, unlike the
					// CoefficientReaction getter.
					wizardToReturn = AssistantBalay.GetLineToPrintWizard();
					break;
				case EnumAssistantCoefficientReaction.Schmitt:
					wizardToReturn = AssistantSchmitt.GetLineToPrintWizard();
					break;
				case EnumAssistantCoefficientReaction.Chadeisson:
					wizardToReturn = AssistantChadeisson.GetLineToPrintWizard();
					break;
				default:
					break;
			}

			// The action label and layer name are shared by all three methods, so they are set
			// here instead of in each sub-assistant.
			if(wizardToReturn != null)
			{
				//On initialise les différents champs communs à tous les assistants
				wizardToReturn.Action = libelle;
				wizardToReturn.NomCouche = nomSol;
			}

			return wizardToReturn;
		}

	}
}
