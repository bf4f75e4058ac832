namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles
{
    /// <summary>
    /// Case 7.4: bolt with a standard plate on a U pile.
    /// </summary>
    public interface ICase74BoltUpileEurocodePlateCheck : IUpileStandardEurocodePlateCheck
    {
    }
}
