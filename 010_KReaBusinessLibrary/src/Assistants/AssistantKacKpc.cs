/*
 * Computes two unitless coefficients, kac for the active side and Kpc for the passive side, from a
 * friction angle in degrees and, for each side, a ratio of stress obliquity to that angle. Each
 * side's obliquity angle is the ratio times the friction angle, and the coefficient comes from a
 * closed-form trigonometric and exponential expression. Kpc runs CheckIntegrity before computing,
 * which rewrites the inputs with their format-checked values and records range errors; Kac does
 * not. All results are recomputed on every read and left out of XML serialization, and
 * GetLineToPrintWizard packages one side for printing.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using System.Xml.Serialization;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
	public class AssistantKacKpc : Assistant
	{
		/// <summary>
		/// Friction angle in degrees, shared by both sides; both coefficient formulas convert it to
		/// radians.
		/// </summary>
		public Data AngleFrottement { get; set; }

		/// <summary>
		/// Unitless ratio δa/φ for the active side; CheckIntegrity reports an error when it lies
		/// outside [-1, 1].
		/// </summary>
		public Data ObliquiteContraintePoussee { get; set; }

		/// <summary>
		/// Unitless ratio δp/φ for the passive side, with the same [-1, 1] check as the active
		/// ratio.
		/// </summary>
		public Data ObliquteContrainteButee { get; set; }

		/// <summary>
		/// Active obliquity angle in degrees, ratio times friction angle: 0.5 × 30° gives 15°. It
		/// gets no value while either input is null or void.
		/// </summary>
		[XmlIgnore]
		public Data ObliquiteContraintePousseeRapportNormaleEcran
		{
			get
			{
				Data retour = new Data("δa", EnumDataType.Angle);
				if (!DataHelper.IsNullOrVoid(ObliquiteContraintePoussee) && !DataHelper.IsNullOrVoid(AngleFrottement))
				{
					retour.Value = ObliquiteContraintePoussee.Value * AngleFrottement.Value;
				}
				return retour;
			}
		}

		/// <summary>
		/// Passive obliquity angle, built the same way from the passive ratio and the friction
		/// angle.
		/// </summary>
		[XmlIgnore]
		public Data ObliquiteContrainteButeeRapportNormaleEcran
		{
			get
			{

				Data retour = new Data("δp", EnumDataType.Angle);
				if (!DataHelper.IsNullOrVoid(ObliquteContrainteButee) && !DataHelper.IsNullOrVoid(AngleFrottement))
				{
					retour.Value = ObliquteContrainteButee.Value * AngleFrottement.Value;
				}
				return retour;
			}
		}

		[XmlIgnore]
		public Data Kac
		{
			get
			{
				// A zero friction angle short-circuits to 2.0, which keeps 1/tan(φ) and the
				// division by sin(φ) below from running on zero. Trace for φ = 30° and ratio 0:
				// phi2 = 0, m1 = 1.732, m2 = 1 − 0.5 = 0.5, m3 = 1.5, m4 = 0.333, m5 = m6 = 1, so
				// kac = 1.732 × 0.667 ≈ 1.155.
				double phi, deltaActif, kac;

				Data retour = new Data("kac", EnumDataType.SansUnite);
				if (!DataHelper.IsNullOrVoid(ObliquiteContraintePoussee) && !DataHelper.IsNullOrVoid(ObliquteContrainteButee) && !DataHelper.IsNullOrVoid(AngleFrottement))
				{
					if (AngleFrottement.Value == 0.0)
					{
						retour.Value = 2.0;
					}
					else
					{
						phi = Tools.DegreesToRadians(AngleFrottement.Value);
						deltaActif = Tools.DegreesToRadians(ObliquiteContraintePousseeRapportNormaleEcran.Value);
						// With a ratio in [-1, 1] and φ between 0° and 90°, |δ| ≤ φ keeps the Asin
						// argument within [-1, 1]. Outside that range Math.Asin yields NaN, which
						// then flows into the result.
						double phi2 = Math.Asin(Math.Sin(deltaActif) / Math.Sin(phi));
						double m1 = 1.0 / Math.Tan(phi);
						double m2 = Math.Cos(deltaActif) - Math.Sin(phi) * Math.Cos(phi2);
						double m3 = 1.0 + Math.Sin(phi);
						// 1 + sin φ is zero only when sin φ = −1, and in that case the returned
						// Data gets no value.
						if (m3 == 0.0)
						{
							return retour;
						}
						double m4 = m2 / m3;
						double m5 = Math.Exp(-(phi2 - deltaActif) * Math.Tan(phi));
						double m6 = Math.Cos(deltaActif);
						kac = m1 * (1.0 - m4 * m5 * m6);
						retour.Value = kac;
					}
				}
				
				return retour;


			}
		}

		[XmlIgnore]
		public Data Kpc
		{
			get
			{
				double phi, deltaPassif, kpc;

				Data retour = new Data("Kpc", EnumDataType.SansUnite);
				
				// Reading Kpc clears and refills ErrorMessages and may overwrite the three inputs
				// with their checked values, so this getter has side effects.
				CheckIntegrity();
				if (DataHelper.IsNullOrVoid(ObliquiteContraintePoussee) || DataHelper.IsNullOrVoid(ObliquteContrainteButee) || DataHelper.IsNullOrVoid(AngleFrottement))
				{ 
				return retour;
			    }
				// As on the active side, φ = 0 returns 2.0 directly. Trace for φ = 30° and ratio
				// 0: m1 = 1.732, m2 = 1 + 0.5 = 1.5, m3 = 0.5, m4 = 3, m5 = m6 = 1, so Kpc = 1.732
				// × (3 − 1) ≈ 3.464.
				if (AngleFrottement.Value == 0.0)
				{
					retour.Value = 2.0;
				}
				else
				{
					phi = Tools.DegreesToRadians(AngleFrottement.Value);
					deltaPassif = Tools.DegreesToRadians(ObliquiteContrainteButeeRapportNormaleEcran.Value);
					double phi2 = Math.Asin(Math.Sin(deltaPassif) / Math.Sin(phi));
					double m1 = 1.0 / Math.Tan(phi);
					double m2 = Math.Cos(deltaPassif) + Math.Sin(phi) * Math.Cos(phi2);
					// 1 − sin φ reaches zero at φ = 90°, and the coefficient is then returned
					// without a value.
					double m3 = 1.0 - Math.Sin(phi);

					if (m3 == 0.0)
					{
						return retour;
					}

					double m4 = m2 / m3;
					double m5 = Math.Exp((-phi2 - deltaPassif) * Math.Tan(phi));
					double m6 = Math.Cos(deltaPassif);

					kpc = m1 * (m4 * m5 * m6 - 1.0);
					retour.Value = kpc;
				}
				
                return retour;
			}
		}


		#region Constructeurs

		/// <summary>
		/// Starts with labelled inputs that hold no value: one angle and two unitless ratios.
		/// </summary>
		public AssistantKacKpc()
		{
			AngleFrottement = new Data("φ'", EnumDataType.Angle);
			ObliquiteContraintePoussee = new Data("δa/φ", EnumDataType.SansUnite);
			ObliquteContrainteButee = new Data("δp/φ", EnumDataType.SansUnite);
		}

		/// <summary>
		/// Stores the given Data references as they are, so CheckIntegrity's CopyFrom later writes
		/// into the caller's objects.
		/// </summary>
		public AssistantKacKpc(Data angleFrottement, Data obliquiteContraintePoussee, Data obliquteContrainteButee)
		{
			AngleFrottement = angleFrottement;
			ObliquiteContraintePoussee = obliquiteContraintePoussee;
			ObliquteContrainteButee = obliquteContrainteButee;
		}

		#endregion

		#region Méthodes


		/// <summary>
		/// Copies values into the Data objects already held, so all three inputs must be non-null
		/// on this instance.
		/// </summary>
		public void CopyFrom(AssistantKacKpc source)
		{
			AngleFrottement.CopyFrom(source.AngleFrottement);
			ObliquiteContraintePoussee.CopyFrom(source.ObliquiteContraintePoussee);
			ObliquteContrainteButee.CopyFrom(source.ObliquteContrainteButee);
			ErrorMessages.CopyFrom(source.ErrorMessages);
		}

		/// <summary>
		/// Each input goes through CheckDataFormat, which adds its messages to ErrorMessages, and a
		/// non-void checked value replaces the stored one. Only the two ratios get a range check;
		/// for example, 1.2 adds "DeltaAPhiHorsLimite". The friction angle has no bound here.
		/// </summary>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();
			Data dataTemp1 = DataHelper.CheckDataFormat(AngleFrottement, ErrorMessages);
			Data dataTemp2 = DataHelper.CheckDataFormat(ObliquiteContraintePoussee, ErrorMessages);
			Data dataTemp3 = DataHelper.CheckDataFormat(ObliquteContrainteButee, ErrorMessages);
			if (!DataHelper.IsNullOrVoid(dataTemp1))
			{
				AngleFrottement.CopyFrom(dataTemp1);
			}
			if (!DataHelper.IsNullOrVoid(dataTemp2))
			{
				ObliquiteContraintePoussee.CopyFrom(dataTemp2);
				
				if (dataTemp2.Value < -1.0 || dataTemp2.Value > 1.0)
				{
					AddError(ObliquiteContraintePoussee, "AssistantKacKpcForm.DeltaAPhiHorsLimite");
				}
			}
			if (!DataHelper.IsNullOrVoid(dataTemp3))
			{
				ObliquteContrainteButee.CopyFrom(dataTemp3);
				
				if (dataTemp3.Value < -1.0 || dataTemp3.Value > 1.0)
				{
					AddError(ObliquteContrainteButee, "AssistantKacKpcForm.DeltaPPhiHorsLimite");
				}
			}
			return !HasError;
		}


		/// <summary>
		/// isKac chooses the active ratio and Kac, or else the passive ratio and Kpc. The passive
		/// branch therefore revalidates through the Kpc getter.
		/// </summary>
		public LineToPrintWizardKacKpc GetLineToPrintWizard(bool isKac, string libelle, string nomSol)
		{
			LineToPrintWizardKacKpc wizard = new LineToPrintWizardKacKpc()
			{
				Action = libelle,
				NomCouche = nomSol,
				Coefficient = Project.Localizer[isKac ? "KReaPrintAssistantsTab.Kac" : "KReaPrintAssistantsTab.Kpc", LocalizedGroup.Controls],
				Phi = new Data(this.AngleFrottement),
				DeltaSurPhi = new Data(isKac?this.ObliquiteContraintePoussee:this.ObliquteContrainteButee),
				Valeur = new Data(isKac?this.Kac:this.Kpc)
			};
			return wizard;
		}
		#endregion

	}
}
