namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates
{
    /// <summary>
    /// Case 7.4: anchor plate with a swivel plate on a U pile.
    /// </summary>
    public interface ICase74AnchorSwivelUpileEurocodePlateCheck : ISwivelPlateEurocodePlateCheck
    {
    }
}
