namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    /// <summary>
    /// Eurocode plate check of a standard plate on a Z pile.
    /// </summary>
    public interface IZpileStandardEurocodePlateCheck : IStandardEurocodePlateCheck
    {
    }
}
