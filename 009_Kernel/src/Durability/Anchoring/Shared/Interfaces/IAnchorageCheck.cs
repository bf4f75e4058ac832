/*
 * Top-level anchorage check for one durability scenario. It pairs seven sub-checks with a matching
 * Needed flag each: anchor, bolt, head-wall waling, head-wall anchor items, head-wall bolt items,
 * anchor-wall waling and anchor-wall anchor items. Read each sub-check together with its flag when
 * interpreting results.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Business.Shared;
using Kernel.Durability.Anchoring.ASD.Interfaces;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
    public interface IAnchorageCheck : IAnchorCheck, ICheck
    {
        IDurabilityScenario Scenario { get; }
        IAnchorage Anchorage { get; }
        bool AnchorCheckNeeded { get; }
        IAbstractAnchorFixationCheck AnchorCheck { get; }
        bool BoltCheckNeeded { get; }
        IAbstractAnchorFixationCheck BoltCheck { get; }
        bool HeadWallWalingCheckNeeded { get; }
        IWalingCheck HeadWallWalingCheck { get; }
        bool HeadWallAnchorItemsCheckNeeded { get; }
        IAbstractAnchorageItemsCheck HeadWallAnchorItemsCheck { get; }
        bool HeadWallBoltItemsCheckNeeded { get; }
        IAbstractAnchorageItemsCheck HeadWallBoltItemsCheck { get; }
        bool AnchorWallWalingCheckNeeded { get; }
        IWalingCheck AnchorWallWalingCheck { get; }
        bool AnchorWallAnchorItemsCheckNeeded { get; }
        IAbstractAnchorageItemsCheck AnchorWallAnchorItemsCheck { get; }
    }
}
