using System.Xml.Serialization;
using System.Collections.Generic;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Assistants.Paroi;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Actions
{
	public class ActionRehausseEcran : KReaAction
	{
		#region Constants
		//Valeur par defaut des champs
		private const double RAYON_DEFAULT_VALUE = 1;
		private const double RIGIDITECYLINDRIQUE_DEFAULT_VALUE = 0;
		#endregion

		#region Subclasses
		/// <summary>
		/// Enumeration of Ecran's geometry modifications
		/// </summary>
		public enum EnumTypeModifGeometrieEcran
		{
			/// <summary>
			/// Rehausse: changes top of wall if topping-up >0
			/// </summary>
			Rehausse,
			/// <summary>
			/// Desactivation: changes a wall's top and bottom if >0
			/// </summary>
			Desactivation,
			/// <summary>
			/// Approfondissement: changes bottom of wall if deepening >0
			/// </summary>
			Approfondissement
		}
		#endregion

		#region Variables de classe
		/// <summary>
		/// Type ajout rehausse phasage. 
		/// </summary>
		public EnumTypeModifGeometrieEcran TypeModif;
		#endregion

		#region Properties
		/// <summary>
		/// Niveau tete (top level) for the extension
		/// </summary>
		public Data NouveauNiveauTeteEcran { get; set; }

		/// <summary>
		/// ProduitInertie saved back if the data section is unchecked
		/// </summary>
		public Data ProduitInertieRehausse { get; set; }

		/// <summary>
		/// RigiditeCylindrique saved back if the data section is unchecked
		/// </summary>
		public Data RigiditeCylindriqueRehausse { get; set; }

		[XmlIgnore]
		public override int NumeroAction
		{
			get
			{
				return this.GetNumeroActionInPhasage<ActionRehausseEcran>();
			}
		}

		/// <summary>
		/// Niveau tete (top level) for the extension
		/// </summary>
		public Data NiveauTeteSection { get; set; }

		/// <summary>
		/// Niveau pied (base level) for the extension
		/// </summary>
		public Data NiveauBaseSection { get; set; }

		/// <summary>
		/// ProduitInertie for the extension
		/// </summary>
		public Data ProduitInertieSection { get; set; }

		/// <summary>
		/// PoidsPropre pour la rehausse
		/// </summary>
		public Data PoidsPropreSection { get; set; }

		/// <summary>
		/// Is the Ecran cylindrical?
		/// </summary>
		[XmlIgnore]
		public bool EnceinteCylindrique
		{
			get { return ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique; }
		}

		/// <summary>
		/// RigiditeCylindrique
		/// </summary>
		public Data RigiditeCylindriqueSection { get; set; }

		/// <summary>
		/// Rayon
		/// </summary>
		public Data Rayon { get; set; }

		/// <summary>
		/// The assistant for creating walls
		/// </summary>
		public AssistantParoi AssistantParoi { get; set; }
		#endregion

		#region Data Checks
		/// <summary>
		/// Check at least EI entered
		/// </summary>
		private void CheckIntegrityEI()
		{
			// A deactivated stretch carries no stiffness. EI is cleared instead of validated, so a
			// value left from a previous type is not kept.
			if (TypeModif == EnumTypeModifGeometrieEcran.Desactivation)
			{
				ProduitInertieSection.CopyFrom(null);
				return;
			}

			//On verifie que le data section est correctement rempli
			Data EI = DataHelper.CheckDataFormat(ProduitInertieSection, ErrorMessages);

			//On affiche les erreurs pour le data section
			if (!DataHelper.IsNullOrVoid(EI))
			{
				ProduitInertieSection.CopyFrom(EI);
				// EI must be strictly positive, because a zero bending stiffness is rejected.
				// Self-weight, Rc and R only reject negative values, so zero is allowed for them.
				if (EI.Value <= 0)
				{
					AddError(ProduitInertieSection, "RehausseEcranPanel.EiInfZero");
				}
			}
		}

		/// <summary>
		/// Check at least PoidsPropre entered
		/// </summary>
		private void CheckIntegrityPP()
		{
			//On verifie que le data section est correctement rempli
			var PP = DataHelper.CheckDataFormat(PoidsPropreSection, ErrorMessages);

			//On affiche les erreurs pour le data section
			if (!DataHelper.IsNullOrVoid(PP))
			{
				PoidsPropreSection.CopyFrom(PP);
				if (PP.Value < 0)
				{
					AddError(PoidsPropreSection, "RehausseEcranPanel.PPInfZero");
				}
			}
		}

		/// <summary>
		/// Check Z0 if entered
		/// </summary>
		private void CheckIntegrityZ0()
		{
			if (TypeModif == EnumTypeModifGeometrieEcran.Approfondissement)
			{
				// For a deepening, the new section hangs below the current bottom of the wall. Its
				// top is therefore not entered by the user; it is taken from the bottom as it
				// stands at this phase, including earlier deepenings.
				NiveauTeteSection.Value = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetBottomWallValueIncludingApprofondissement(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this).Value;
			}
			else
			{
				//On verifie que le data section est correctement rempli
				var Z0 = DataHelper.CheckDataFormat(NiveauTeteSection, ErrorMessages);
				if (TypeModif == EnumTypeModifGeometrieEcran.Rehausse)
				{
					//On affiche les erreurs pour le data section
					if (!DataHelper.IsNullOrVoid(Z0))
					{
						NiveauTeteSection.CopyFrom(Z0);

						//Z0 doit être après le sommet de l'ecran
						Data SommetTeteEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetTopWallValueIncludingRehausses(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this);

						// An unknown wall top is also an error, because then the new top cannot be
						// shown to lie above it. The new top must be strictly above the current
						// top. For example, with the top at 0.0 m, a new top of 2.0 m passes and
						// 0.0 m fails.
						if (DataHelper.IsNullOrVoid(SommetTeteEcran) || !Project.Point1EstAuDessusDePoint2(Z0, SommetTeteEcran))
						{
							AddError(NiveauTeteSection, "RehausseEcranPanel.Z0InfTeteEcran");
						}

						string sError;
						if (!ProprietesEcran.CheckNiveau(Z0, out sError))
						{
							AddError(NiveauTeteSection, sError);
						}
					}
				}
				else
				{
					if (!DataHelper.IsNullOrVoid(Z0))
					{
						NiveauTeteSection.CopyFrom(Z0);
						// For a deactivation, both bounds must fall on the existing wall at this
						// phase. This action is passed in so the wall's extent can be computed for
						// this step.
						if (!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(Z0, ParentPhase.NumeroPhase, true, true, this))
						{
							AddError(NiveauTeteSection, "RehausseEcranPanel.Z0HorsEcran");
						}
					}
				}
			}
		}

		/// <summary>
		/// Check Zf if entered
		/// </summary>
		private void CheckIntegrityZf()
		{
			if (TypeModif == EnumTypeModifGeometrieEcran.Rehausse)
			{
				// For a raising, the base of the new section is the current top of the wall,
				// including earlier raisings. The user does not enter it.
				NiveauBaseSection.Value = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetTopWallValueIncludingRehausses(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this).Value;
			}
			else
			{
				//On verifie que le data section est correctement rempli
				var Zf = DataHelper.CheckDataFormat(NiveauBaseSection, ErrorMessages);
				if (TypeModif == EnumTypeModifGeometrieEcran.Approfondissement)
				{
					//On affiche les erreurs pour le data section
					if (!DataHelper.IsNullOrVoid(Zf))
					{
						NiveauBaseSection.CopyFrom(Zf);

						//Zf doit être sous la base de l'ecran
						Data SommetTeteEcran = ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetBottomWallValueIncludingApprofondissement(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this);

						// The new base must be strictly below the current bottom of the wall. The
						// variable name refers to the top, but it holds the bottom value.
						if (DataHelper.IsNullOrVoid(SommetTeteEcran) || !Project.Point1EstEnDessousDePoint2(Zf, SommetTeteEcran))
						{
							AddError(NiveauBaseSection, "RehausseEcranPanel.ZfInfBaseEcran");
						}

						string sError;
						if (!ProprietesEcran.CheckNiveau(Zf, out sError))
						{
							AddError(NiveauBaseSection, sError);
						}
					}
				}
				else
				{
					if (!DataHelper.IsNullOrVoid(Zf))
					{
						NiveauBaseSection.CopyFrom(Zf);
						if(!ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(Zf, ParentPhase.NumeroPhase, true,true, this))
						{
							AddError(NiveauBaseSection, "RehausseEcranPanel.ZfHorsEcran");	
						}
					}
				}
				
			}
		}

		/// <summary>
		/// Check Rc if entered, will be 0 if not entered
		/// </summary>
		private void CheckIntegrityRc()
		{
			// Rc only applies to a cylindrical enclosure with a section that is still active. In
			// any other case it is cleared, so the report and later steps see no value.
			if (!EnceinteCylindrique || (TypeModif == EnumTypeModifGeometrieEcran.Desactivation))
			{
				RigiditeCylindriqueSection.CopyFrom(null);
				return;
			}

			//On verifie que le data section est correctement rempli
			var Rc = DataHelper.CheckDataFormat(RigiditeCylindriqueSection, ErrorMessages);

			//On affiche les erreurs pour le data section
			if (!DataHelper.IsNullOrVoid(Rc))
			{
				RigiditeCylindriqueSection.CopyFrom(Rc);
				if (Rc.Value < 0)
				{
					AddError(RigiditeCylindriqueSection, "RehausseEcranPanel.RcInfZero");
				}
			}
		}

		/// <summary>
		/// Check R if entered, will be 0 if not entered
		/// </summary>
		private void CheckIntegrityR()
		{
			// The radius follows the same rule as Rc: it is cleared unless the enclosure is
			// cylindrical and the step is not a deactivation.
			if (!EnceinteCylindrique || (TypeModif == EnumTypeModifGeometrieEcran.Desactivation))
			{
				Rayon.CopyFrom(null);
				return;
			}

			//On verifie que le data section est correctement rempli
			var R = DataHelper.CheckDataFormat(Rayon, ErrorMessages);

			//On affiche les erreurs pour le data section
			if (!DataHelper.IsNullOrVoid(R))
			{
				Rayon.CopyFrom(R);
				if (R.Value < 0)
				{
					AddError(Rayon, "RehausseEcranPanel.RInfZero");
				}
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Constructor for XmlSerializer, should not be used for other purposes
		/// </summary>
		public ActionRehausseEcran() : base() { }
		/// <summary>
		/// Use this constructor to create a new step in a phase. Defaults are applied after
		/// InitDataMembers, because before that call the Data objects do not exist yet.
		/// </summary>
		public ActionRehausseEcran(Phase parentPhase)
			: base()
		{
			ParentPhase = parentPhase;
			TypeAction = EnumActions.RehausseEcran;
			AssistantParoi = new AssistantParoi();

			InitDataMembers();

			// Rc defaults to 0 and R defaults to 1. These values only stand until CheckIntegrity
			// runs, which clears them for walls that are not cylindrical.
			RigiditeCylindriqueSection.Value = RIGIDITECYLINDRIQUE_DEFAULT_VALUE;
			Rayon.Value = RAYON_DEFAULT_VALUE;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Initialize data members
		/// </summary>
		private void InitDataMembers()
		{
			NiveauTeteSection = DataHelper.GetInitializedData(NiveauTeteSection, "z0", EnumDataType.DistanceCote, false);
			NiveauBaseSection = DataHelper.GetInitializedData(NiveauBaseSection, "zf", EnumDataType.DistanceCote, false);
			Rayon = DataHelper.GetInitializedData(Rayon, "R", EnumDataType.DistanceCote, false);
			ProduitInertieSection = DataHelper.GetInitializedData(ProduitInertieSection, "EI", EnumDataType.ProduitInertie, true);
			PoidsPropreSection = DataHelper.GetInitializedData(PoidsPropreSection, "W", EnumDataType.PoidsSurfacique, true);
			RigiditeCylindriqueSection = DataHelper.GetInitializedData(RigiditeCylindriqueSection, "Rc", EnumDataType.RigiditeCylindrique, false);
		}

		/// <summary>
		/// Transpose the action by the given value
		/// </summary>
		/// <param name="refValue">Value to use for transposition of actions</param>
		public override void Transpose(double refValue)
		{
			// Only levels move when the project is shifted vertically. EI, weight, Rc and R are
			// not elevations, so they are left unchanged.
			NiveauTeteSection.Transpose(refValue);
			NiveauBaseSection.Transpose(refValue);
		}

		/// <summary>
		/// Checks the integrity of the data of this action
		/// </summary>
		/// <returns>Wether or not the data in this action is correct</returns>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();

			// InitDataMembers runs again here because an instance built by XmlSerializer goes
			// through the parameterless constructor only, so its fields may still be null. Every
			// CheckIntegrity method below reads them.
			InitDataMembers();

			// In external mode deepening is not offered, so a stored Approfondissement step is
			// checked and saved as a Rehausse step. The switch happens before the checks so each
			// of them branches on the new type.
			if (Configuration.ModeInterneExterne == Configuration.EnumInterne.Externe && TypeModif == EnumTypeModifGeometrieEcran.Approfondissement)
			{
				TypeModif = EnumTypeModifGeometrieEcran.Rehausse;
			}

			CheckIntegrityEI();
			CheckIntegrityPP();
			// Zf is checked before Z0 on purpose. For Rehausse, CheckIntegrityZf sets the base of
			// the new section to the current top of the wall. CheckIntegrityZ0 then checks the new
			// top against that same top, and the equality test below compares the two.
			CheckIntegrityZf();
			CheckIntegrityRc();
			CheckIntegrityR();
			CheckIntegrityZ0();

			// The null-or-void test covers the case where both levels are unset. Two empty values
			// would compare equal and raise a false Z0ZfIdentiques error.
			if (NiveauTeteSection.Value == NiveauBaseSection.Value && !DataHelper.IsNullOrVoid(NiveauBaseSection))
			{
				AddError(NiveauTeteSection, "RehausseEcranPanel.Z0ZfIdentiques");
				AddError(NiveauBaseSection, "RehausseEcranPanel.Z0ZfIdentiques");
			}

			//Check if user resurfaces a fuly deleted wall
			if (TypeModif == EnumTypeModifGeometrieEcran.Desactivation &&
				NiveauTeteSection.Value == ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.CoteTeteEcran.Value &&
				NiveauBaseSection.Value == ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetNiveauPiedEcran().Value)
			{
				AddError(NiveauTeteSection, "RehausseEcranPanel.DesactivationEcranEntier");
				AddError(NiveauBaseSection, "RehausseEcranPanel.DesactivationEcranEntier");
			}

			return !HasError;
		}

		public EnumTypeModifGeometrieEcran GetTypeDesactivation()
		{
			// The == compares Data references, not values, unless Data overloads the operator. The
			// method returns Rehausse when either bound coincides with the current wall end, and
			// Desactivation otherwise.
			if (NiveauTeteSection == ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetTopWallValueIncludingRehausses(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this))
			{
				return EnumTypeModifGeometrieEcran.Rehausse;
			}
			if (NiveauBaseSection == ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.GetBottomWallValueIncludingApprofondissement(ParentPhase.ParentPhasage, ParentPhase.NumeroPhase, this))
			{
				return EnumTypeModifGeometrieEcran.Rehausse;
			}
			return EnumTypeModifGeometrieEcran.Desactivation;
		}

		public override List<string> GetStringToPrint(bool forElu)
		{
			List<string> res = new List<string>();

			// The heading key combines the class name and the modification type. Each enum member
			// therefore needs its own localized entry under KreaPrintSynthPhas.
			res.Add(string.Format("{0}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", this.GetType().Name.ToString(), TypeModif.ToString()), Localization.LocalizedGroup.Controls]));

			switch (TypeModif)
			{
				case EnumTypeModifGeometrieEcran.Approfondissement:
					res.Add(string.Format("\t{0} {1}", 
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauBaseSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls], 
						NiveauBaseSection.DisplayUnitAndValue));
					break;
				case EnumTypeModifGeometrieEcran.Desactivation:
					res.Add(string.Format("\t{0} {1}",
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauTeteSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
						NiveauTeteSection.DisplayUnitAndValue));
					res.Add(string.Format("\t{0} {1}", 
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauBaseSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls], 
						NiveauBaseSection.DisplayUnitAndValue));
					break;
				case EnumTypeModifGeometrieEcran.Rehausse:
					res.Add(string.Format("\t{0} {1}",
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauTeteSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
						NiveauTeteSection.DisplayUnitAndValue));
					break;
			}


			// A deactivated stretch reports no stiffness, weight or cylinder data, which matches
			// the values cleared in the checks.
			if (TypeModif != EnumTypeModifGeometrieEcran.Desactivation)
			{
				res.Add(string.Format("\t{0} {1}", 
					Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ProduitInertieSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls], 
					ProduitInertieSection.DisplayUnitAndValue));

				//ELU
				if (ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject.ProjectOptions.EffectuerVerificationsELU)
				{
					res.Add(string.Format("\t{0} {1}", 
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.PoidsPropreSection", GetType().Name.ToString()), Localization.LocalizedGroup.Controls], 
						PoidsPropreSection.DisplayUnitAndValue));
				}

				//Is enceinte cylindrique?
				if (ParentPhase.ParentPhasage.ParentDonneesProjet.ProprietesEcran.EnceinteCylindrique)
				{
					res.Add(string.Format("\t{0} {1}",
						Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.EnceinteCylindrique", this.GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
						Project.Localizer[string.Format("CommonMessages.{0}", EnceinteCylindrique ? "Oui" : "Non"), Localization.LocalizedGroup.Messages]));

					if (EnceinteCylindrique)
					{
						res.Add(string.Format("\t{0} {1}",
							Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RigiditeCylindriqueSection", this.GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
							RigiditeCylindriqueSection.DisplayUnitAndValue));
					}

					if (EnceinteCylindrique)
					{
						res.Add(string.Format("\t{0} {1}",
							Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.RayonSection", this.GetType().Name.ToString()), Localization.LocalizedGroup.Controls],
							Rayon.DisplayUnitAndValue));
					}
				}
			}
			return res;
		}

		/// <summary>
		/// The imported line provides the head level at index 2, EI at index 3 and Rc at index 5.
		/// The base level, weight and radius keep their current values.
		/// </summary>
		public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
		{
			NiveauTeteSection.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
			ProduitInertieSection.Value = oLine.ParametreValueConverted(3, EnumDataType.ProduitInertie);
			RigiditeCylindriqueSection.Value = oLine.ParametreValueConverted(5, EnumDataType.RigiditeCylindrique);
		}

		public override string GetLocalizedActionName()
		{
			return Project.Localizer["EnumComboActionsStructureEcran.RehausseEcran", LocalizedGroup.Enumerations];
		}
		#endregion
	}
}
