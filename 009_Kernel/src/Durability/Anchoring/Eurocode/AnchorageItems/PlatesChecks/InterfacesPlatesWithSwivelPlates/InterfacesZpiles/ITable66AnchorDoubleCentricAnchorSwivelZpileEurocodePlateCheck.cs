namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.6: double centric anchoring of an anchor with a swivel plate on a Z pile.
    /// </summary>
    public interface ITable66AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck : IZpileSwivelEurocodePlateCheck
    {
    }
}
