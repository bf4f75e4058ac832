/*
 * Checks a wall's correction factors against the ranges that the base CheckField looks up by
 * DataValueType. Each Check method takes the value itself and an optional error list, so a value
 * can be tested before it is stored. InternalValidated checks BetaB and records its message in
 * Errors. Every check is skipped when the wall says it does not need the factors.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Language;

namespace Business.Shared
{
    /// <summary>
    /// Validation of the correction factors of a wall; they are checked only where the wall's
    /// section needs them.
    /// </summary>
    public abstract class BetaFactorsValidatable<TScenario> : Validatable<IBetaFactors, TScenario>
        where TScenario : IScenario
    {
        /// <summary>
        /// May be null; then the factors always count as needed.
        /// </summary>
        protected IWall _wall;

        protected BetaFactorsValidatable(IBetaFactors item, ISheetPileProvider provider, IWall wall)
            : base(item, provider)
        {
            _wall = wall;
        }

        public override bool InternalValidated()
        {
            return CheckBetaB(Item.BetaB, Errors);
        }

        public bool CheckBetaB(double toCheck, List<string> errors = null)
        {
            // A wall with BetaFactorsNeeded false passes any value, even one outside the range.
            // With errors null, only the result is returned.
            bool valid = !IsNeeded || CheckField(DataValueType.BetaB, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("BetaBError"));
            }
            return valid;
        }

        public bool CheckBetaD(double toCheck, List<string> errors = null)
        {
            bool valid = !IsNeeded || CheckField(DataValueType.BetaD, toCheck);
            if (!valid && errors != null)
            {
                errors.Add(LanguageProvider.GetError("BetaDError"));
            }
            return valid;
        }

        private bool IsNeeded
        {
            // No wall means the range checks run.
            get { return _wall == null || _wall.BetaFactorsNeeded; }
        }
    }
}
