namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.14 for a bolt.
    /// </summary>
    public interface ITable614BoltDoubleCentricAnchorSwivelZpileEurocodePlateCheck : IAbstractTable614DoubleCentricAnchorSwivelZpileEurocodePlateCheck
    {
    }
}
