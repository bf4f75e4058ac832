namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Case 7.5: standard plate on a Z pile.
    /// </summary>
    public interface ICase75StandardZpileEurocodePlateCheck : IZpileStandardEurocodePlateCheck
    {
    }
}
