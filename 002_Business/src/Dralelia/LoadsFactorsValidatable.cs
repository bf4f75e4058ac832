/*
 * Validates the two soil load gammas of one factor group; EurocodeDraleliaFactorsValidatable
 * creates one for each of its four groups. Under ClassicalMethod both pass. Otherwise each must be
 * in the GammaFactors range, and & lets both failures be recorded, each adding the GammaLoadsError
 * text.
 */
using Business.Interfaces;
using Common.Enums;
using Business.Dralelia.Interface;
using System.Collections.Generic;
using Common.Language;
using Business.Shared.Validation;


namespace Business.Dralelia
{
    public class LoadsFactorsValidatable : Business.Shared.Validation.Validatable<ILoadsFactors, IDraleliaScenario>
    {
        private IDraleliaScenario _scenario;

        public LoadsFactorsValidatable(ILoadsFactors item, IDraleliaScenario scenario, ISheetPileProvider provider)
            : base(item, provider)
        {
            _scenario = scenario;
        }

        public override bool InternalValidated()
        {
            return CheckGamma(Item.GammaLoadsSoilG, Errors)
                & CheckGamma(Item.GammaLoadsSoilQ, Errors);
        }

        public bool CheckGamma(double toCheck, List<string> errors = null)
        {
            if (_scenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod)
                return true;

            var res = CheckField(DataValueType.GammaFactors, toCheck);
            if (!res && errors != null)
                errors.Add(LanguageProvider.GetError("GammaLoadsError"));

            return res;
        }
    }
}
