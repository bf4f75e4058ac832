/*
 * Validates a scenario's seismic coefficients. When the scenario has seismic calculation off, each
 * check passes at once. Otherwise each value is tested against the provider's range for its data
 * type through CheckField, and a localized error is added when the test fails.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Language;

namespace Business.Dralelia
{
    public class SeismicConditionsValidatable : Validatable<ISeismicConditions, IDraleliaScenario>
    {
        protected IDraleliaScenario _scenario;

        public SeismicConditionsValidatable(ISeismicConditions item,  IDraleliaScenario scenario, ISheetPileProvider provider) : base(item, provider)
        {
            _scenario = scenario;
        }

        public override bool InternalValidated()
        {
            // The non-short-circuit & runs both checks, so both errors are collected even when Kh
            // has already failed.
            return CheckKh(Item.Kh,Errors) & CheckKv(Item.Kv, Errors);
        }

        public bool CheckKh(double toCheck, List<string> errors = null)
        {
            if(!_scenario.SeismicCalculation)
                return true;

            // The errors list is optional: with null the check only reports the result and records
            // nothing.
            var valid = CheckField(DataValueType.SeismicKh, toCheck);

            if (!valid)
            {
                errors?.Add(LanguageProvider.GetError("KhGlobalError"));
            }

            return valid;
        }

        public bool CheckKv(double toCheck, List<string> errors = null)
        {
            if (!_scenario.SeismicCalculation)
                return true;

            // Kv must also lie strictly between -1 and 1, so for example 1 or -1 fails even if
            // CheckField accepts it.
            var valid = CheckField(DataValueType.SeismicKv, toCheck) && toCheck > -1 && toCheck < 1;

            if (!valid)
            {
                errors?.Add(LanguageProvider.GetError("KvGlobalError"));
            }

            return valid;
        }
    }
}
