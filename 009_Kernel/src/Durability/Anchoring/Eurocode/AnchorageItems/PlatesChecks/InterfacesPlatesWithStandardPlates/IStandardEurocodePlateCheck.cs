/*
 * Eurocode plate check for standard plates that adds a flexural width and height.
 */
namespace Kernel.Durability.Anchoring.Eurocode.AnchorageItems.PlatesChecks.InterfacesPlatesWithStandardPlates
{
    public interface IStandardEurocodePlateCheck : IEurocodePlateCheck
    {
        double FlexuralWidth { get; }
        double FlexuralHeight { get; }
    }
}
