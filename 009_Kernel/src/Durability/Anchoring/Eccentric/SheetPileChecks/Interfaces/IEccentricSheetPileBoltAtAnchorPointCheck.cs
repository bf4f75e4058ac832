namespace Kernel.Durability.Anchoring.Eccentric.SheetPileChecks.Interfaces
{
    /// <summary>
    /// Sheet pile check at the anchor level of a bolt.
    /// </summary>
    public interface IEccentricSheetPileBoltAtAnchorPointCheck : IAbstractEccentricSheetPileAnchorageItemsCheck
    {
    }
}
