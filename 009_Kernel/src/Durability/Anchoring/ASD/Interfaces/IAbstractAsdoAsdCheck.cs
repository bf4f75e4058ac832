/*
 * ASD check contract that adds the allowable stress and allowable working load in the thread
 * section.
 */
namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    public interface IAbstractAsdoAsdCheck : IAbstractAsdAnchorFixationCheck
    {
        double AllowableStressInThreadSection { get; }
        double AllowableWorkingLoadInThreadSection { get; }
    }
}
