/*
 * A single settable Sf value; IDurabilityScenario exposes one as WalingSfFactor.
 */
namespace Business.Durability.Anchor
{
    public interface IWalingSfFactor
    {
        double Sf { get; set; }
    }
}
