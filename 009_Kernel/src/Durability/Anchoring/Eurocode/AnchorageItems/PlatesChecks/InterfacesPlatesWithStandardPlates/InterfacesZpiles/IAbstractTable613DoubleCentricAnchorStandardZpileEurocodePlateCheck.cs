/*
 * Standard Z-pile Eurocode plate check contract that adds the value X.
 */
namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates.InterfacesZpiles
{
    public interface IAbstractTable613DoubleCentricAnchorStandardZpileEurocodePlateCheck : IZpileStandardEurocodePlateCheck
    {
        double X { get; }
    }
}
