/*
 * Supplies Selnoza-Absi coefficients by handing four input values to an ISelnozaAbsiReader, which
 * returns a value and reports the kind of result it produced. The inputs come from one of three
 * sub-assistants: active and passive for a medium with weight, or the weightless one.
 * GetValeurRetenueHorizontale first obtains the inclined value through GetValeurRetenueInclinee,
 * then multiplies it by the cosine of the obliquity angle. CheckIntegrity validates only the
 * inputs for the medium selected in TypeMilieuSelectionne.
 */
using System;
using System.Xml.Serialization;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing;
using KReaBusinessLibrary.Localization;

namespace KReaBusinessLibrary.Assistants
{
	/// <summary>
	/// Selnoza-Absi table lookup. For soil weight it keeps separate active and passive inputs, and
	/// it has its own inputs for the weightless case.
	/// </summary>
	public class AssistantSelnozaAbsi : AssistantCoefficientPousseeButee
	{
		/// <summary>
		/// ButeeMilieuPesant has value 0, so it equals default(EnumTypeMilieu), and it is also the
		/// declared default below.
		/// </summary>
		public enum EnumTypeMilieu
		{
			ButeeMilieuPesant = 0,
			PousseeMilieuPesant = 1,
			MilieuNonPesant = 2
		}

		/// <summary>
		/// Decides which inputs CheckIntegrity validates; the calculation methods take the medium
		/// as a parameter instead of reading this.
		/// </summary>
		public EnumTypeMilieu TypeMilieuSelectionne { get; set; }

		public AssistantSelnozaAbsiButeePoussee AssistantKa { get; set; }
		public AssistantSelnozaAbsiButeePoussee AssistantKp { get; set; }


		public AssistantSelnozaAbsiNonPesant AssistantNonPesant { get; set; }

	

		public const EnumTypeMilieu TypeMilieuDefaultValue =	EnumTypeMilieu.ButeeMilieuPesant;




		#region CalculatedData

		
		/// <summary>
		/// Result kind reported by the reader; it changes only when all four inputs of a
		/// calculation are present.
		/// </summary>
		public EnumTypeResultatSelnoza LastResultCalculationType { get; set; }


		#endregion

		#region Constructeurs



		
		
		public AssistantSelnozaAbsi()
			: base()
		{
			LastResultCalculationType = EnumTypeResultatSelnoza.NonInterpole;
			TypeMilieuSelectionne = TypeMilieuDefaultValue;

			AssistantKa = new AssistantSelnozaAbsiButeePoussee();
			AssistantKp = new AssistantSelnozaAbsiButeePoussee();
			AssistantNonPesant = new AssistantSelnozaAbsiNonPesant();
			
		}



		#endregion

		#region Méthodes


		/// <summary>
		/// When a source sub-assistant is null, the one this instance already holds is kept
		/// unchanged.
		/// </summary>
		public void CopyFrom(AssistantSelnozaAbsi source)
		{


			this.LastResultCalculationType = source.LastResultCalculationType;
			this.TypeMilieuSelectionne = source.TypeMilieuSelectionne;

			if (source.AssistantKa != null)
			{
				this.AssistantKa = new AssistantSelnozaAbsiButeePoussee();
				this.AssistantKa.CopyFrom(source.AssistantKa);
			}

			if (source.AssistantKp != null)
			{
				this.AssistantKp = new AssistantSelnozaAbsiButeePoussee();
				this.AssistantKp.CopyFrom(source.AssistantKp);
			}

			if (source.AssistantNonPesant != null)
			{
				this.AssistantNonPesant = new AssistantSelnozaAbsiNonPesant();
				this.AssistantNonPesant.CopyFrom(source.AssistantNonPesant);
			}

			ErrorMessages.CopyFrom(source.ErrorMessages);


		}

		/// <summary>
		/// For a weightless medium, each of the four inputs is format-checked and replaced when the
		/// check returns a value. Otherwise both weighted sub-assistants are checked together into
		/// the shared ErrorMessages, whichever side is actually used.
		/// </summary>
		public override bool CheckIntegrity()
		{
			ErrorMessages.Clear();

			Data dataTemp = null;
			Data dataTemp2 = null;
			Data dataTemp3 = null;
			Data dataTemp4 = null;

			if (this.TypeMilieuSelectionne.Equals(EnumTypeMilieu.MilieuNonPesant))
			{

				dataTemp3 = DataHelper.CheckDataFormat(this.AssistantNonPesant.ObliquiteChargeQ, ErrorMessages);
				dataTemp4 = DataHelper.CheckDataFormat(this.AssistantNonPesant.ObliquiteContraintesPousseeButee, ErrorMessages);
				dataTemp = DataHelper.CheckDataFormat(this.AssistantNonPesant.AngleFrottementSolCalcul, ErrorMessages);
				dataTemp2 = DataHelper.CheckDataFormat(this.AssistantNonPesant.AngleSurfaceLibreEcranCalcul, ErrorMessages);

				if (!DataHelper.IsNullOrVoid(dataTemp3))
				{
					this.AssistantNonPesant.ObliquiteChargeQ.CopyFrom(dataTemp3);
				}
				if (!DataHelper.IsNullOrVoid(dataTemp4))
				{
					this.AssistantNonPesant.ObliquiteContraintesPousseeButee.CopyFrom(dataTemp4);
				}

				if (!DataHelper.IsNullOrVoid(dataTemp))
				{
					this.AssistantNonPesant.AngleFrottementSolCalcul.CopyFrom(dataTemp);
				}
				if (!DataHelper.IsNullOrVoid(dataTemp2))
				{
					this.AssistantNonPesant.AngleSurfaceLibreEcranCalcul.CopyFrom(dataTemp2);
				}
			}
			else
			{
		
				this.AssistantKa.CheckIntegrity(ErrorMessages);
				this.AssistantKp.CheckIntegrity(ErrorMessages);
			}
			return !this.HasError;
		}

		/// <summary>
		/// Starts at 1.0. Weighted cases call the reader only when that side's friction angle is
		/// above zero; otherwise 1.0 is returned. The four positional arguments differ by medium:
		/// for the weightless case they are friction angle, surface angle, load obliquity and
		/// stress obliquity; for the weighted case they are the two ratios, the wall angle and the
		/// friction angle.
		/// </summary>
		public Data GetValeurRetenueInclinee(EnumTypeMilieu typeMilieu, ISelnozaAbsiReader reader)
		{
	
			Data retour = new Data("kay/kpy", 1.0, EnumDataType.SansUnite);
			if (typeMilieu == EnumTypeMilieu.MilieuNonPesant)
			{
				retour.CopyFrom(CalculateValeurRetenueInclinee(typeMilieu, this.AssistantNonPesant.AngleFrottementSolCalcul, this.AssistantNonPesant.AngleSurfaceLibreEcranCalcul, this.AssistantNonPesant.ObliquiteChargeQ, this.AssistantNonPesant.ObliquiteContraintesPousseeButee,reader));
			}
			else if (typeMilieu == EnumTypeMilieu.PousseeMilieuPesant && this.AssistantKa.AngleFrottementSol.Value > 0.0)
			{
				retour.CopyFrom(CalculateValeurRetenueInclinee(typeMilieu, this.AssistantKa.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul, this.AssistantKa.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul, this.AssistantKa.AngleEcranVerticale, this.AssistantKa.AngleFrottementSol,reader));
			}
			else if (typeMilieu == EnumTypeMilieu.ButeeMilieuPesant && this.AssistantKp.AngleFrottementSol.Value > 0.0)
			{
				retour.CopyFrom(CalculateValeurRetenueInclinee(typeMilieu, this.AssistantKp.RapportInclinaisonSurfaceLibreOASurAngleFrottementCalcul, this.AssistantKp.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul, this.AssistantKp.AngleEcranVerticale, this.AssistantKp.AngleFrottementSol,reader));
			}
			return retour;
		
		}

		/// <summary>
		/// The result stays 1.0 when the inclined value is void or when the side's friction angle
		/// is not above zero.
		/// </summary>
		public Data GetValeurRetenueHorizontale(EnumTypeMilieu typeMilieu, ISelnozaAbsiReader reader)
		{
			Data retour = new Data("kay/kpy", 1.0, EnumDataType.SansUnite);

			Data valeurRetInclinee = GetValeurRetenueInclinee(typeMilieu, reader);
			if (!DataHelper.IsNullOrVoid(valeurRetInclinee))
			{
				if (typeMilieu == EnumTypeMilieu.MilieuNonPesant)
				{
					// Weightless case: the stress obliquity in degrees supplies the cosine, so a
					// value of 0.5 with 20° gives 0.5 × 0.940 ≈ 0.470.
					double beta = Tools.DegreesToRadians(AssistantNonPesant.ObliquiteContraintesPousseeButee.Value);
					retour.Value = valeurRetInclinee.Value * Math.Cos(beta);
				} 
				else
				{
					AssistantSelnozaAbsiButeePoussee assistant;
					if (typeMilieu == EnumTypeMilieu.PousseeMilieuPesant)
					{
							assistant = this.AssistantKa;
					}
					else
					{
						assistant = this.AssistantKp;
					}
					if (assistant.AngleFrottementSol.Value > 0.0)
					{
						// Weighted case: the obliquity angle is φ times the obliquity ratio; φ =
						// 30° with ratio 2/3 gives 20°, so the value is scaled by cos 20° ≈ 0.940.
						double phi = Tools.DegreesToRadians(assistant.AngleFrottementSol.Value);
						double value = assistant.RapportObliquiteContraintesPousseeButeeSurAngleFrottementCalcul.Value;
						retour.Value = valeurRetInclinee.Value * Math.Cos(phi * value);
					}
				}


			}
			return retour;

		}

		/// <summary>
		/// The reader replaces retour through its out parameter and returns the result kind. The
		/// reader is only used when all four inputs are non-void; otherwise the labelled Data is
		/// returned with no value.
		/// </summary>
		private Data CalculateValeurRetenueInclinee(EnumTypeMilieu typeMilieu, Data data1, Data data2, Data data3, Data data4, ISelnozaAbsiReader reader)
		{
			Data retour = new Data("kay/kpy", EnumDataType.SansUnite);
			if (!DataHelper.IsNullOrVoid(data1) && !DataHelper.IsNullOrVoid(data2) && !DataHelper.IsNullOrVoid(data3) && !DataHelper.IsNullOrVoid(data4))
			{
				LastResultCalculationType = reader.GetData(typeMilieu, data1.Value, data2.Value, data3.Value, data4.Value, out retour);
			}
			return retour;
		}


		#endregion

	}


}
