/*
 * Extends the shared anchor fixation check with ASD safety factors, the working load and the
 * allowable working load it is paired with.
 */
using Business.Durability.Anchor;
using Kernel.Durability.Anchoring.Shared.Interfaces;

namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    public interface IAbstractAsdAnchorFixationCheck: IAbstractAnchorFixationCheck
    {
        IAnchorSfFactors SfFactors { get; }
        double AllowableWorkingLoad { get; }
        double WorkingLoad { get; }

    }
}
