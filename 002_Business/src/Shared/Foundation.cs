using Business.Interfaces;
using Business.Shared.Interface;
using Business.Durability.Interface;
using Business.Dralelia.Interface;

namespace Business.Shared
{
    /// <summary>
    /// Encapsulates all validation logic for a IBetaFactors object.
    /// </summary>
    public class DraleliaBetaFactorsValidatable : BetaFactorsValidatable<IDraleliaScenario>
    {
        /// <summary>
        /// Creates a new instance of DraleliaBetaFactorsValidatable.
        /// </summary>
        /// <param name="item">The item to be encapsulated.</param>
        public DraleliaBetaFactorsValidatable(
            IBetaFactors item, ISheetPileProvider provider, IWall wall)
            : base(item, provider, wall)
        {
        }
    }

    /// <summary>
    /// Encapsulates all validation logic for a IBetaFactors object.
    /// </summary>
    public class DurabilityBetaFactorsValidatable : BetaFactorsValidatable<IDurabilityScenario>
    {
        /// <summary>
        /// Creates a new instance of DurabilityBetaFactorsValidatable.
        /// </summary>
        /// <param name="item">The item to be encapsulated.</param>
        public DurabilityBetaFactorsValidatable(
            IBetaFactors item, ISheetPileProvider provider, IWall wall)
            : base(item, provider, wall)
        {
        }

        /// <summary>
        /// Performs validation of the beta factors which are specific to
        /// durability.
        /// </summary>
        /// <returns>True if the beta factors are valid, otherwise false.</returns>
        public override bool InternalValidated()
        {
            // The durability check runs only after every base check has passed, because &&
            // short-circuits; if a base check fails, BetaD is not checked and adds nothing to
            // Errors. CheckBetaD gets the same Errors collection, so its messages sit alongside
            // any from the base checks, and the durability scenario is valid only when both the
            // shared checks and the BetaD check succeed.
            return base.InternalValidated() && CheckBetaD(Item.BetaD, Errors);
        }
    }
}
