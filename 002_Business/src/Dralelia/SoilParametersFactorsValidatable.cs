/*
 * Validates the two soil partial factors against the GammaFactors range, and skips them when the
 * scenario uses the ClassicalMethod.
 */
namespace Business.Dralelia
{
	using System.Collections.Generic;
	using Business.Dralelia.Interface;
	using Business.Shared.Validation;
	using Common.Enums;
	using Common.Language;
	using Business.Interfaces;

	public class SoilParametersFactorsValidatable : Validatable<ISoilParametersFactors, IDraleliaScenario>
	{
		IDraleliaScenario _scenario;

		public SoilParametersFactorsValidatable(ISoilParametersFactors item, IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, provider)
		{
			_scenario = scenario;
		}

		public override bool InternalValidated()
		{
			// Both factors share one check and one message, so if both fail the same text is added
			// twice. The & makes both checks run.
			return CheckGamma(Item.GammaPhi, Errors) & CheckGamma(Item.GammaC, Errors);
		}

		public bool CheckGamma(double toCheck, List<string> errors = null)
		{
			// Partial factors are not used with the ClassicalMethod, so any value passes.
			if (_scenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
			{
				return true;
			}
			bool valid = CheckField(DataValueType.GammaFactors, toCheck);
			if (!valid && errors != null)
			{
				errors.Add(LanguageProvider.GetError("GammaLoadsError"));
			}
			return valid;
		}
	}
}
