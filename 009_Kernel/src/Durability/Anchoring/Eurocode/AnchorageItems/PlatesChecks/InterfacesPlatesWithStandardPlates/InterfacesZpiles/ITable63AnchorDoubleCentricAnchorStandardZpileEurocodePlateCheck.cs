namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Table 6.3: double centric anchoring of an anchor with a standard plate on a Z pile.
    /// </summary>
    public interface ITable63AnchorDoubleCentricAnchorStandardZpileEurocodePlateCheck : IZpileStandardEurocodePlateCheck
    {
    }
}
