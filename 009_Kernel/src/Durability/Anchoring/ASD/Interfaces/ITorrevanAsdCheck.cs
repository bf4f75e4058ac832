/*
 * ASD fixation check that adds the allowable stress on the net area.
 */
namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    public interface ITorrevanAsdCheck : IAbstractAsdAnchorFixationCheck
    {
        double AllowableStressNetArea { get; }
    }
}
