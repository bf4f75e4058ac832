namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.13 for an anchor.
    /// </summary>
    public interface ITable613AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck : IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck
    {
    }
}
