/*
 * Pairs a characteristic value with a settable factor, a variation direction and a design value.
 */
namespace Kernel.Dralelia.Shared
{
    public interface IPonderable
    {
        double CharacteristicValue { get; }
        double PonderationFactor { get; set; }
        EnumVariation Variation { get; }
        double DesignValue { get; }
    }
}
