namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates
{
    /// <summary>
    /// Case 7.5: plate with a swivel plate on a U pile.
    /// </summary>
    public interface ICase75SwivelUpileEurocodePlateCheck : ISwivelPlateEurocodePlateCheck
    {
    }
}
