namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles
{
    /// <summary>
    /// Case 7.5: standard plate on a U pile.
    /// </summary>
    public interface ICase75StandardUpileEurocodePlateCheck : IUpileStandardEurocodePlateCheck
    {
    }
}
