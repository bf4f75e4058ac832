namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUpiles
{
    /// <summary>
    /// Case 7.6: standard plate on a Z or U pile.
    /// </summary>
    public interface ICase76StandardZUpileEurocodePlateCheck : IStandardEurocodePlateCheck
    {
    }
}
