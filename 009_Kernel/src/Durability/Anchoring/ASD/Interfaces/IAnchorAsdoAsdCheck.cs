/*
 * Anchor ASD check that adds allowable stress and working load in the shaft section.
 */
namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    public interface IAnchorAsdoAsdCheck : IAbstractAsdoAsdCheck
    {
        double AllowableStressInTheShaftSection { get; }
        double AllowableWorkingLoadInShaftSection { get; }
    }
}
