/*
 * Lets the user pick, separately for the active coefficient Ka and the passive coefficient Kp,
 * which sub-assistant supplies the value, and forwards the request to it. KaNew and KpNew switch
 * on the current selection, read that sub-assistant's horizontal value and keep a copy as the last
 * calculated result. IsFromThisAssistant compares a given value with a fresh computation, and
 * GetLineToPrintWizard asks the matching sub-assistant for its print line, then overrides its
 * value and label. An ISelnozaAbsiReader is needed only when Selnoza-Absi is the selected method.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Chooses, separately for Ka and Kp, which method supplies the weight coefficient:
	/// Selnoza-Absi, Coulomb or Rankine. None is chosen by default.
	/// </summary>
	public class AssistantKayKpy : Assistant
	{

		/// <summary>
		/// Aucun means no method is selected; KaNew and KpNew then leave their result without a
		/// copied value, and printing returns null.
		/// </summary>
		public enum EnumAssistantKayKpy
		{ 
			Aucun,
			SelnozaAbsi,
			Coulomb,
			Rankine
		}

		#region Getters-Setters

	    /// <summary>
	    /// Active-side selection read by KaNew and IsFromThisAssistant; the passive-side property
	    /// below plays the same role for KpNew.
	    /// </summary>
	    public EnumAssistantKayKpy SelectedAssistantKa { get; set; }
		public EnumAssistantKayKpy SelectedAssistantKp { get; set; }
        

		/// <summary>
		/// One Selnoza-Absi instance serves both sides; which internal side it reads depends on the
		/// medium type passed in.
		/// </summary>
		public AssistantSelnozaAbsi AssistantSelnozaAbsi { get; set; }
		/// <summary>
		/// Ka and Kp each keep their own Coulomb instance, while Selnoza-Absi and Rankine share one
		/// instance for both sides.
		/// </summary>
		public AssistantCoulomb AssistantCoulombKa { get; set; }
		public AssistantCoulomb AssistantCoulombKp { get; set; }
		public AssistantRankine AssistantRankine { get; set; }

		/// <summary>
		/// Dispatches on SelectedAssistantKa and always reads the horizontal value:
		/// PousseeMilieuPesant for Selnoza-Absi, the Ka Coulomb instance, or Rankine's active
		/// coefficient.
		/// </summary>
		public Data KaNew(ISelnozaAbsiReader reader)
		{
			Data retour = new Data("Ka", EnumDataType.SansUnite);

            switch (SelectedAssistantKa)
			{
				case EnumAssistantKayKpy.SelnozaAbsi:

					retour.CopyFrom(AssistantSelnozaAbsi.GetValeurRetenueHorizontale(AssistantSelnozaAbsi.EnumTypeMilieu.PousseeMilieuPesant,reader));
					break; 
						
				case EnumAssistantKayKpy.Coulomb:

					retour.CopyFrom(AssistantCoulombKa.ValeurHorizontale);
					break; 
					
					
				case EnumAssistantKayKpy.Rankine:

					retour.CopyFrom(AssistantRankine.CoefficientPousseeActiveHorizontale);
					break; 
                

			}
			// Overwritten on every call, including when no method is selected.
			LastCalculatedKa = new Data(retour);
			return retour;
		}
		/// <summary>
		/// Last results, set only by KaNew and KpNew; CopyFrom does not transfer them.
		/// </summary>
		public Data LastCalculatedKa { get; set; }
		public Data LastCalculatedKp { get; set; }

		/// <summary>
		/// Mirror of KaNew for the passive side, using ButeeMilieuPesant, the Kp Coulomb instance
		/// and Rankine's passive coefficient.
		/// </summary>
		public Data KpNew(ISelnozaAbsiReader reader)
		{
			Data retour = new Data("Kp", EnumDataType.SansUnite);
			switch (SelectedAssistantKp)
			{
				case EnumAssistantKayKpy.SelnozaAbsi:

					retour.CopyFrom(AssistantSelnozaAbsi.GetValeurRetenueHorizontale(AssistantSelnozaAbsi.EnumTypeMilieu.ButeeMilieuPesant,reader));
					break; 
						

				case EnumAssistantKayKpy.Coulomb:

					 retour.CopyFrom(AssistantCoulombKp.ValeurHorizontale);
					 break; 
					
					
				case EnumAssistantKayKpy.Rankine:

					retour.CopyFrom(AssistantRankine.CoefficientPousseePassiveHorizontale);
					break; 
                

			}
			LastCalculatedKp = new Data(retour);
			return retour;
		}

		#endregion

		#region Constructeurs


		/// <summary>
		/// All four sub-assistants are created up front, so whatever selection is made later, KaNew
		/// and KpNew find an instance to read.
		/// </summary>
		public AssistantKayKpy()
			: base()
		{
			SelectedAssistantKa =EnumAssistantKayKpy.Aucun;
			SelectedAssistantKp = EnumAssistantKayKpy.Aucun;
			AssistantCoulombKa = new AssistantCoulomb();
			AssistantCoulombKp = new AssistantCoulomb();
			AssistantSelnozaAbsi = new AssistantSelnozaAbsi();
			AssistantRankine = new AssistantRankine();

		}



		#endregion

		#region Méthodes


		/// <summary>
		/// Each sub-assistant is replaced by a new instance filled from the source, so this object
		/// and the source end up holding different sub-assistant objects.
		/// </summary>
		public void CopyFrom(AssistantKayKpy source)
		{
			SelectedAssistantKa = source.SelectedAssistantKa;
			SelectedAssistantKp = source.SelectedAssistantKp;
			AssistantCoulombKa = new AssistantCoulomb();
			AssistantCoulombKa.CopyFrom(source.AssistantCoulombKa);
			AssistantCoulombKp = new AssistantCoulomb();
			AssistantCoulombKp.CopyFrom(source.AssistantCoulombKp);
			AssistantSelnozaAbsi = new AssistantSelnozaAbsi();
			AssistantSelnozaAbsi.CopyFrom(source.AssistantSelnozaAbsi);
			AssistantRankine = new AssistantRankine();
			AssistantRankine.CopyFrom(source.AssistantRankine);
			ErrorMessages.CopyFrom(source.ErrorMessages);

		}
		/// <summary>
		/// No field is checked here; only the error list is reset before HasError is read.
		/// </summary>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();
			return !HasError;
		}

		/// <summary>
		/// Returns true when the given value shows the same DisplayValue as the one the selected
		/// method produces now for that side, so matching is on the displayed form. Each positive
		/// check calls KaNew or KpNew twice, and each call replaces LastCalculatedKa or
		/// LastCalculatedKp.
		/// </summary>
		public bool IsFromThisAssistant(Data data,AssistantCoulomb.EnumAssistantCoulombType typePousseButee, ISelnozaAbsiReader reader)
		{
			if (DataHelper.IsNullOrVoid(data))
			{
				return false;
			}

			if (typePousseButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee && SelectedAssistantKa == EnumAssistantKayKpy.Aucun)
			{
				return false;
			}
			if (typePousseButee == AssistantCoulomb.EnumAssistantCoulombType.Butee && SelectedAssistantKp == EnumAssistantKayKpy.Aucun)
			{
				return false;
			}
			if (typePousseButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee && !DataHelper.IsNullOrVoid(KaNew(reader)) && KaNew(reader).DisplayValue == data.DisplayValue)
			{
				return true;
			}
			if (typePousseButee == AssistantCoulomb.EnumAssistantCoulombType.Butee && !DataHelper.IsNullOrVoid(KpNew(reader)) && KpNew(reader).DisplayValue == data.DisplayValue)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The print line's type follows the typeAssistant argument, while its Valeur comes from
		/// KaNew or KpNew, which follow SelectedAssistantKa or SelectedAssistantKp.
		/// </summary>
		public LineToPrintWizard GetLineToPrintWizard(AssistantCoulomb.EnumAssistantCoulombType typePousseeButee, EnumAssistantKayKpy typeAssistant, string libelle, string nomSol, ISelnozaAbsiReader reader)
		{

			LineToPrintWizardSols retour = null;


			switch (typeAssistant)
			{
				case EnumAssistantKayKpy.SelnozaAbsi:
					// Selnoza-Absi keeps a separate input set per side, so its print line comes
					// from the sub-assistant for the requested side.
					AssistantSelnozaAbsiButeePoussee assistantSelnozaAbsi;
					if (typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee)
					{
						assistantSelnozaAbsi = AssistantSelnozaAbsi.AssistantKa;
					}
					else
					{
						assistantSelnozaAbsi = AssistantSelnozaAbsi.AssistantKp;
					}
					LineToPrintWizardKA ka = assistantSelnozaAbsi.GetLineToPrintWizard();
					ka.Valeur = new Data(typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? this.KaNew(reader) : this.KpNew(reader));
					ka.Coefficient = Project.Localizer[typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? "KReaPrintAssistantsTab.KaY" : "KReaPrintAssistantsTab.KpY", LocalizedGroup.Controls];
					retour = ka;

					break;

				case EnumAssistantKayKpy.Coulomb:
					AssistantCoulomb assistantCoulomb;
					if (typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee)
					{
						assistantCoulomb = AssistantCoulombKa;
					}
					else
					{
						assistantCoulomb = AssistantCoulombKp;
					}

					LineToPrintWizardCoulomb wizard = assistantCoulomb.GetLineToPrintWizard();
					wizard.Valeur = new Data(typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? this.KaNew(reader) : this.KpNew(reader));
					wizard.Coefficient = Project.Localizer[typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? "KReaPrintAssistantsTab.KaY" : "KReaPrintAssistantsTab.KpY", LocalizedGroup.Controls];

					retour = wizard;
					break;

				case EnumAssistantKayKpy.Rankine:
					
					// Rankine has a single instance, so the two sides differ only in the value and
					// the label key set below.
					LineToPrintWizardRankine rankine = AssistantRankine.GetLineToPrintWizard();
					rankine.Valeur = new Data(typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? this.KaNew(reader) : this.KpNew(reader));
					rankine.Coefficient = Project.Localizer[typePousseeButee == AssistantCoulomb.EnumAssistantCoulombType.Poussee ? "KReaPrintAssistantsTab.KaY" : "KReaPrintAssistantsTab.KpY", LocalizedGroup.Controls];

					retour = rankine;

					break;

				// No line is built, and callers receive null.
				case EnumAssistantKayKpy.Aucun:
					break;
			}
			// Action and NomCouche are set on the shared LineToPrintWizardSols base, whichever
			// concrete line was built.
			if (retour != null)
			{
				retour.Action = libelle;
				retour.NomCouche = nomSol;
			}
			return retour;


		}
		#endregion

	}
}
