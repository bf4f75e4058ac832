using Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithSwivelPlates;

namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesUZpiles
{
    /// <summary>
    /// Case 7.6: plate with a swivel plate on a Z or U pile.
    /// </summary>
    public interface ICase76SwivelZUpileEurocodePlateCheck : ISwivelPlateEurocodePlateCheck
    {
    }
}
