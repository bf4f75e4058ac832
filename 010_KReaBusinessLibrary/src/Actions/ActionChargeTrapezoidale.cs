/*
 * Describes one trapezoidal load in a phase: a top and a bottom level, a pressure at each level,
 * an angle, and the load's permanent/variable and favorable/unfavorable nature. An action either
 * activates a new load, or deactivates or modifies an earlier one that it reaches through
 * ActionCible. CheckIntegrity is the central pass. It initializes the Data members once,
 * normalizes their formats and validates the levels. When the action is not an activation, it
 * copies the geometry from the target and checks that the target is still active. The other
 * members shift the levels, mirror the load to the other wall side, build the printed synthesis
 * lines and fill values from a data line.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using KReaBusinessLibrary.CasDeCharges;

using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Localization;

#endregion

namespace KReaBusinessLibrary.Actions
{
	/// <summary>
	/// Action de chargement repris dans une liste d'action, contient uen définition déclarative des paramètres des charges trapézoïdales.
	/// </summary>
	public class ActionChargeTrapezoidale : ActionDesactivableCombinable
	{
		/// <summary>
		/// Stays false on instances built by the parameterless constructor, since XmlSerializer
		/// ignores private fields. The first CheckIntegrity call therefore runs InitDataMembers
		/// before any Data member is used.
		/// </summary>
		private bool unitInitialized;

		public Data NiveauHautTrapeze { get; set; }
		public Data NiveauBasTrapeze { get; set; }
		public Data ValeurChargeZt { get; set; }
		public Data ValeurChargeZb { get; set; }
		public Data Angle { get; set; }


		public EnumNatureChargePermanenteVariable NatureChargePermanenteVariable { get; set; }
		public EnumNatureChargeFavorableDefavorable NatureChargeFavorableDefavorable { get; set; }

		/// <summary>
		/// Retourne le numéro d'actions sur lequel elle boucle si besoin
		/// </summary>
		/// <value>The numero action cible.</value>
		[XmlIgnore]
		public override int NumeroAction
		{
			get {
				// Activated loads take their number from their position in the phasing.
				// Deactivating and modifying actions report the number of their target, or 0 when
				// they have none.
				if (TypeActivation == EnumActiverDesactiver.Activer)
				    return GetNumeroActionInPhasage<ActionChargeTrapezoidale>();
				if (ActionCible != null)
				    return ActionCible.NumeroAction;
				return 0;
			}
		}

		public object NatureChargeFavorableDefavorableStrForTablePrint
		{
			get {
				// Favorable/unfavorable is shown only for non-variable loads, because
				// CheckIntegrity forces variable loads to Defavorable.
				if (NatureChargePermanenteVariable != EnumNatureChargePermanenteVariable.Variable)
				     return NatureChargeFavorableDefavorable.LocalizedString();
				return "-";
			}
		}


		/// <summary>
		/// Constructor for Serialization
		/// </summary>
		public ActionChargeTrapezoidale()
		{
		}

		/// <summary>
		/// Constructor with mandatory params, must be used in any case, we must instantiate it from a specific phase.
		/// </summary>
		/// <param name="parentPhase"></param>
		public ActionChargeTrapezoidale(Phase parentPhase)
		{
			ParentPhase = parentPhase;
			TypeAction = EnumActions.ChargesTrapezoidales;
			//Default Values
			NatureChargePermanenteVariable = EnumNatureChargePermanenteVariable.Permanente;
			NatureChargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
			TypeActivation = EnumActiverDesactiver.Activer;
			// Runs after the defaults are set, so every Data member gets its symbol and data type.
			// The two pressures are the only members initialized with the flag set to true.
			InitDataMembers();
		}

		private void InitDataMembers()
		{
			NiveauHautTrapeze = DataHelper.GetInitializedData(NiveauHautTrapeze, "zt", EnumDataType.DistanceCote, false);
			NiveauBasTrapeze = DataHelper.GetInitializedData(NiveauBasTrapeze, "zb", EnumDataType.DistanceCote, false);
			ValeurChargeZt = DataHelper.GetInitializedData(ValeurChargeZt, "qht", EnumDataType.Pression, true);
			ValeurChargeZb = DataHelper.GetInitializedData(ValeurChargeZb, "qhb", EnumDataType.Pression, true);
			Angle = DataHelper.GetInitializedData(Angle, "α", EnumDataType.Angle, false);
		}


		/// <summary>
		/// Only the two levels are shifted by refValue; the load values and the angle do not depend
		/// on elevation.
		/// </summary>
		public override void Transpose(double refValue)
		{
			NiveauBasTrapeze.Transpose(refValue);
			NiveauHautTrapeze.Transpose(refValue);
		}

		public override void InverseAction()
		{
			// Mirrors the load: the side swaps between Gauche and Droite, and any other side value
			// is left unchanged. Both pressures and the angle change sign, so a qht of 10 applied
			// on Gauche becomes -10 on Droite.
			switch (CoteApplication)
			{
				case EnumCoteParoi.Gauche:
					CoteApplication = EnumCoteParoi.Droite;
					break;
				case EnumCoteParoi.Droite:
					CoteApplication = EnumCoteParoi.Gauche;
					break;
			}

			ValeurChargeZb.Value = -ValeurChargeZb.Value;
			ValeurChargeZt.Value = -ValeurChargeZt.Value;
			Angle.Value = -Angle.Value;
		}

		public override bool CheckIntegrity()
		{
			// Lazy one-time initialization, needed for instances restored through the
			// parameterless constructor.
			if (!unitInitialized)
			{
				InitDataMembers();
				unitInitialized = true;
			}
			// Each call starts with an empty error list, so the result reflects only this check.
			ErrorMessages.Clear();
			Data oDataValue;
			Data oDataLevelTop;

			if (TypeActivation!=EnumActiverDesactiver.Desactiver)
			{
				if (TypeActivation==EnumActiverDesactiver.Activer)
				{

					// Guard so that the format check and the CopyFrom below never receive a null
					// Angle.
					if (Angle==null) Angle = new Data("α",EnumDataType.Angle,false);

					// Checking every Datas
					Data oDataLevelBottom = DataHelper.CheckDataFormat(NiveauBasTrapeze,ErrorMessages);
					Data oDataLevelTop2 = DataHelper.CheckDataFormat(NiveauHautTrapeze,ErrorMessages);
					Data oDataAngle = DataHelper.CheckDataFormat(Angle,ErrorMessages);
					// A checked value is written back only when it is not void, so an entry that
					// fails the format check keeps its stored value.
					if (!oDataLevelTop2.IsNullOrVoid())NiveauHautTrapeze.CopyFrom(oDataLevelTop2);
					if (!oDataLevelBottom.IsNullOrVoid())NiveauBasTrapeze.CopyFrom(oDataLevelBottom);

					//	Checking point1 above point2
					if (!oDataLevelBottom.IsNullOrVoid() && !oDataLevelTop2.IsNullOrVoid() && !Project.Point1EstAuDessusDePoint2(oDataLevelTop2,oDataLevelBottom))
					{
						// Both levels receive the same error when the top is not above the bottom,
						// so both inputs are flagged.
						AddError(NiveauHautTrapeze,"ChargesTrapezoidalesSurEcranPanel.ZtInfZb");
						AddError(NiveauBasTrapeze,"ChargesTrapezoidalesSurEcranPanel.ZtInfZb");
					}

					// Checking levels are on active screen
					if (!oDataLevelTop2.IsNullOrVoid() && !ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(oDataLevelTop2, ParentPhase.NumeroPhase, true, false, null))
					{
						// The top and bottom levels are tested with opposite boolean flags:
						// true,false for the top and false,true for the bottom.
						AddError(NiveauHautTrapeze,"ChargesTrapezoidalesSurEcranPanel.ZtHorsEcran");
					}
					if (!oDataLevelBottom.IsNullOrVoid() && !ParentPhase.ParentPhasage.ParentDonneesProjet.IsCoteOnEcran(oDataLevelBottom, ParentPhase.NumeroPhase, false,true, null))
					{
						AddError(NiveauBasTrapeze,"ChargesTrapezoidalesSurEcranPanel.ZbHorsEcran");
					}
					if(!oDataAngle.IsNullOrVoid())
					{
						Angle.CopyFrom(oDataAngle);
					}
					// The family-selection check is skipped in phase 0.
					if ((ParentPhase.NumeroPhase>0)&& !Combinaison.checkCombinableFieldsIntegrity(this, ParentPhase.ParentPhasage.ParentDonneesProjet.ParentProject))
					{
						AddError(null, "CommonErrors.AucuneSelectionFamille");
					}
				}
				else if (ActionCible != null)
				{
					// A modifying action with a target inherits the target's levels, angle and
					// side, so only its own load values are checked below. The cast requires the
					// target to be an ActionChargeTrapezoidale.
					NiveauHautTrapeze.CopyFrom(((ActionChargeTrapezoidale)ActionCible).NiveauHautTrapeze);
					NiveauBasTrapeze.CopyFrom(((ActionChargeTrapezoidale)ActionCible).NiveauBasTrapeze);
					Angle.CopyFrom(((ActionChargeTrapezoidale)ActionCible).Angle);
					CoteApplication = ActionCible.CoteApplication;
				}

				// Common Checks
				if (NatureChargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
				{
					// Variable loads are always stored as unfavorable.
					NatureChargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
				}

				// Checking charges values
				oDataLevelTop = DataHelper.CheckDataFormat(ValeurChargeZb,ErrorMessages);
				oDataValue = DataHelper.CheckDataFormat(ValeurChargeZt,ErrorMessages);
				if (!oDataValue.IsNullOrVoid()) ValeurChargeZt.CopyFrom(oDataValue);
				if (!oDataLevelTop.IsNullOrVoid()) ValeurChargeZb.CopyFrom(oDataLevelTop);

			}

			//If charge is duplicated, check if Cible is well initialized
			if (TypeActivation!=EnumActiverDesactiver.Activer)
			{
			    // The target must still be among the trapezoidal actions active at this phase. If
			    // it is not, the reference is cleared and an error is added. This lookup runs
			    // after the copy from the target above.
			    List<KReaAction> lActions = ParentPhase.ParentPhasage.GetActionsActivesAtPhase(EnumActions.ChargesTrapezoidales, ParentPhase, ParentPhase.ParentPhasage, true, this);
			    if (ActionCible != null && !KReaAction.SearchActionInListDesactivableByGuid(lActions, ActionCible.Identifiant))
					ActionCible = null;
				if (ActionCible == null)
				    AddError(null,"ChargesTrapezoidalesSurEcranPanel.AucuneSelection");
			}

			// Valid exactly when no error was added during this pass.
			return !HasError;
		}

		/// <summary>
		/// Gets the flat string list to Print in synthesis.
		/// </summary>
		/// <returns></returns>
		public override List<string> GetStringToPrint(bool forElu)
		{
			// Activer prints the full description, Desactiver prints one line with the target
			// number, and Modifier prints the number and the two load values. For forElu, the
			// favorable/unfavorable part is added only to non-variable loads.
			List<string> lStrings = new List<string>();
			switch (TypeActivation)
			{
				case EnumActiverDesactiver.Activer:
					lStrings.Add(string.Format("{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls], NumeroAction));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauSuperieur", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauHautTrapeze.DisplayUnitAndValue));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.NiveauInferieur", GetType().Name.ToString()), LocalizedGroup.Controls], NiveauBasTrapeze.DisplayUnitAndValue));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.Angle", GetType().Name.ToString()), LocalizedGroup.Controls], Angle.DisplayUnitAndValue));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurChargeZt", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurChargeZt.DisplayUnitAndValue));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurChargeZb", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurChargeZb.DisplayUnitAndValue));
					if (forElu)
					{
						if (NatureChargePermanenteVariable == EnumNatureChargePermanenteVariable.Variable)
						{
							lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name.ToString()), LocalizedGroup.Controls], NatureChargePermanenteVariable.LocalizedString()));
						}
						else
						{
							lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.Action.Nature", GetType().Name.ToString()), LocalizedGroup.Controls], NatureChargePermanenteVariable.LocalizedString() + " - " + NatureChargeFavorableDefavorable.LocalizedString()));
						}
					}
					break;
				case EnumActiverDesactiver.Desactiver:
					// NumeroAction gives 0 when ActionCible is null.
					int numeroAction = NumeroAction;
					// The localization key includes the activation type's name, for example
					// "KreaPrintSynthPhas.ActionChargeTrapezoidale.Desactiver".
					lStrings.Add(string.Format("{0} n°{1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.{1}", GetType().Name.ToString(), TypeActivation), LocalizedGroup.Controls], numeroAction));
					break;
				case EnumActiverDesactiver.Modifier:
					lStrings.Add(string.Format("{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}", GetType().Name.ToString()), LocalizedGroup.Controls], NumeroAction));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurChargeZt", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurChargeZt.DisplayUnitAndValue));
					lStrings.Add(string.Format("\t{0} {1}", Project.Localizer[string.Format("KreaPrintSynthPhas.{0}.ValeurChargeZb", GetType().Name.ToString()), LocalizedGroup.Controls], ValeurChargeZb.DisplayUnitAndValue));
					break;
			}
			return lStrings;
		}

		public override void InitFromDataLineDescriptor(IDataLineDescriptor oLine)
		{
			// Parameter layout: 2 top level, 3 top load, 4 bottom level, 5 bottom load. The angle
			// and the side are not read from the line.
			NiveauHautTrapeze.Value = oLine.ParametreValueConverted(2, EnumDataType.DistanceCote);
			NiveauBasTrapeze.Value = oLine.ParametreValueConverted(4, EnumDataType.DistanceCote);
			ValeurChargeZt.Value = oLine.ParametreValueConverted(3, EnumDataType.Pression);
			ValeurChargeZb.Value = oLine.ParametreValueConverted(5, EnumDataType.Pression);
			// A value of 0 means Defavorable and any other integer means Favorable. Parameter 7
			// follows the same rule, with 0 meaning Permanente.
			if (Convert.ToInt32(oLine.Parametres(6))==0)
				NatureChargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Defavorable;
			else
				NatureChargeFavorableDefavorable = EnumNatureChargeFavorableDefavorable.Favorable;

			if (Convert.ToInt32(oLine.Parametres(7))==0)
				NatureChargePermanenteVariable = EnumNatureChargePermanenteVariable.Permanente;
			else
				NatureChargePermanenteVariable = EnumNatureChargePermanenteVariable.Variable;
		}

		public override string GetLocalizedActionName()
		{
			// Uses the ChargesTrapezoidales entry from the enumerations group, not the per-type
			// key used when printing.
			return Project.Localizer["EnumComboActionsChargementsForcesMoments.ChargesTrapezoidales", LocalizedGroup.Enumerations];
		}
	}
}
