/*
 * Validates a Dralelia factor set against the scenario's calculation method. The constructor keeps
 * the scenario. Only when initAll is true does it wrap the four load-factor groups and the drained
 * and undrained soil-parameter factors in their own validators; otherwise those six properties
 * stay null. InternalValidated checks the factors held directly on the item, and each check asks
 * the scenario whether it applies. Gammas are skipped under ClassicalMethod and the classical
 * safety factor under Eurocode7. Anchor gammas are also skipped when the project has no anchor.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Common.Enums;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Language;


namespace Business.Dralelia
{
    public class EurocodeDraleliaFactorsValidatable : Business.Shared.Validation.Validatable<IDraleliaFactors, IDraleliaScenario>
    {

        private IDraleliaScenario _scenario;

        public LoadsFactorsValidatable FavorableSoil { get; private set; }

        public LoadsFactorsValidatable UnfavorableSoil { get; private set; }

        public LoadsFactorsValidatable FavorableWall { get; private set; }

        public LoadsFactorsValidatable UnfavorableWall { get; private set; }

        public SoilParametersFactorsValidatable Drained { get; private set; }

        public SoilParametersFactorsValidatable Undrained { get; private set; }

        public EurocodeDraleliaFactorsValidatable(IDraleliaFactors item, IDraleliaScenario scenario, ISheetPileProvider provider, bool initAll = false) : base(item, provider)
        {
            _scenario = scenario;

            // Callers that read the child validators must pass initAll = true or handle null.
            if (initAll)
            {
                FavorableSoil = new LoadsFactorsValidatable(Item.FavorableSoilLoads, scenario, provider);
                UnfavorableSoil = new LoadsFactorsValidatable(Item.UnfavorableSoilLoads, scenario, provider);
                FavorableWall = new LoadsFactorsValidatable(Item.FavorableWallLoads, scenario, provider);
                UnfavorableWall = new LoadsFactorsValidatable(Item.UnfavorableWallLoads, scenario, provider);

                Drained = new SoilParametersFactorsValidatable(Item.Drained, scenario, provider);
                Undrained = new SoilParametersFactorsValidatable(Item.Undrained, scenario, provider);
            }
        }

        public override bool InternalValidated()
        {
            // Non-short-circuit & runs every check, so each failing factor adds its message to
            // Errors instead of stopping at the first failure.
            return CheckGamma(Item.GammaPaDst, Errors)
                & CheckGamma(Item.GammaPaStb, Errors)
                & CheckClassicalSf(Item.ClassicalSf, Errors)
                & CheckGamma(Item.GammaPb, Errors)
                & CheckGamma(Item.GammaPwDst, Errors)
                & CheckGamma(Item.GammaPwStb, Errors)
                & CheckGamma(Item.GammaWallWeight, Errors)
                & CheckGamma(Item.GammaWallWeight, Errors)
                & CheckAnchorGamma(Item.GammaAnc, Errors)
                & CheckAnchorGamma(Item.GammaKrz, Errors);
        }

        /// <summary>
        /// Besides the ClassicalSf range, the value must be strictly positive, so 0 fails even
        /// where the range admits it. Passing null for errors returns the result without recording
        /// a message.
        /// </summary>
        public bool CheckClassicalSf(double toCheck, List<string> errors = null)
        {
            if (_scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
                return true;

            var res = CheckField(DataValueType.ClassicalSf, toCheck) && toCheck > 0;
            if (!res && errors != null)
                errors.Add(LanguageProvider.GetError("SfGlobalError"));

            return res;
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

        /// <summary>
        /// An anchor gamma is checked only when the method is not ClassicalMethod and the project
        /// has an anchor; otherwise it passes whatever its value.
        /// </summary>
        public bool CheckAnchorGamma(double toCheck, List<string> errors = null)
        {
            if (_scenario.CalculationMethod == DraleliaCalculationMethod.ClassicalMethod || !_scenario.HasProjectAnchor)
                return true;

            var res = CheckField(DataValueType.GammaFactors, toCheck);
            if (!res && errors != null)
                errors.Add(LanguageProvider.GetError("GammaLoadsError"));

            return res;
        }
    }
}
