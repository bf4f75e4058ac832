namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.13 for a bolt.
    /// </summary>
    public interface ITable613BoltDoubleCentricAnchorStandardZpileEurocodePlateCheck : IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
    }
}
