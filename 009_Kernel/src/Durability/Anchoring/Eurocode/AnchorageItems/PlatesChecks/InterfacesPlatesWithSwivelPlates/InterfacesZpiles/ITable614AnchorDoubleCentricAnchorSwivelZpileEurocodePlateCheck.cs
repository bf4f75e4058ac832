namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.14 for an anchor.
    /// </summary>
    public interface ITable614AnchorDoubleCentricAnchorSwivelZpileEurocodePlateCheck : IAbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
    }
}
