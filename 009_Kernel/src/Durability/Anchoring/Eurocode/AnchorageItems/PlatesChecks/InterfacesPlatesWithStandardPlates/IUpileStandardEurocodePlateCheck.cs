namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates
{
    /// <summary>
    /// Eurocode plate check of a standard plate on a U pile.
    /// </summary>
    public interface IUpileStandardEurocodePlateCheck : IStandardEurocodePlateCheck
    {
    }
}
