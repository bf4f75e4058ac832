namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates
{
    /// <summary>
    /// Eurocode plate check of a plate with a swivel plate.
    /// </summary>
    public interface ISwivelPlateEurocodePlateCheck : IEurocodePlateCheck
    {
    }
}
