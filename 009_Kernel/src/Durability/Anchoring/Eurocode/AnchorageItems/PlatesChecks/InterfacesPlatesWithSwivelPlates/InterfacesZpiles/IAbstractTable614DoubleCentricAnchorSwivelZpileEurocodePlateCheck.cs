namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.14: double centric anchoring with a swivel plate on a Z pile.
    /// </summary>
    public interface IAbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck : IZpileSwivelEurocodePlateCheck
    {
    }
}
