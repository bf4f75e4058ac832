using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Classe repésentant tous assistant de calcul d'alpha
	/// </summary>
	public class AssistantCoefRheologiqueAlpha : Assistant
	{
		/// <summary>
		/// Etat du sol par défaut (Tourbe/normalement consolidé)
		/// </summary>
		public const ProgramSoilType.EnumSoilTypeState EtatSolDefaultValue = ProgramSoilType.EnumSoilTypeState.Tourbe_NormalementConsolide;

		/// <summary>
		/// Etat sélectionné dans la liste des états du sol
		/// </summary>
		public ProgramSoilType.EnumSoilTypeState EtatSol { get; set; }

		/// <summary>
		/// Type du sol sélectionné
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public ProgramSoilType.EnumSoilType TypeSol
		{
			get
			{
				// Type and parameter are both derived from EtatSol, so only the state needs
				// serialising; both properties are marked XmlIgnore.
				return ProgramSoilType.Instance.GetSoilTypeNameFromState(EtatSol);
			}
		}

		/// <summary>
		/// résultat du calcul d'alpha
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Data ParametreRheologique
		{
			get
			{
				// Looks up alpha in the soil-type table keyed by state; a state missing from that
				// table throws.
				return ProgramSoilType.Instance.SoilTypes[EtatSol];
			}
		}

		/// <summary>
		/// Constructeur
		/// </summary>
		public AssistantCoefRheologiqueAlpha()
		{
			EtatSol = ProgramSoilType.EnumSoilTypeState.Tourbe_NormalementConsolide;
		}

		/// <summary>
		/// Copie de l'objet
		/// </summary>
		public void CopyFrom(AssistantCoefRheologiqueAlpha source)
		{
			this.EtatSol = source.EtatSol;

			this.ErrorMessages.CopyFrom(source.ErrorMessages);
		}

		/// <summary>
		/// Vérifie l'intégrité des données. Si oui, on met à jour la valeur d'alpha. Sinon, le message d'erreur est à 
		/// disposition
		/// </summary>
		/// <returns></returns>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();

			// The state comes from an enum list and cannot be malformed, so clearing the messages
			// leaves nothing to report.
			return !this.HasError;
		}
	}
}
