namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Case 7.4: anchor with a standard plate on a Z pile.
    /// </summary>
    public interface ICase74AnchorStandardZpileEurocodePlateCheck : IZpileStandardEurocodePlateCheck
    {
    }
}
