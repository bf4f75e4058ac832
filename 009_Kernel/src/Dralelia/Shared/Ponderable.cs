/*
 * Pairs a characteristic value with a factor and a direction, and derives the design value from
 * them on every read. Only PonderationFactor can change after construction.
 */
namespace Kernel.Dralelia.Shared
{
    public class Ponderable : IPonderable
    {
        public Ponderable()
        {
            CharacteristicValue = 0.0;
            Variation = EnumVariation.Increase;
            PonderationFactor = 0.0;
        }

        public Ponderable(double characteristicValue, double factor, EnumVariation variation)
        {
            CharacteristicValue = characteristicValue;
            Variation = variation;
            PonderationFactor = factor;
        }

        public Ponderable(IPonderable pond)
        {
            CharacteristicValue = pond.CharacteristicValue;
            Variation = pond.Variation;
            PonderationFactor = pond.PonderationFactor;
        }

        public double CharacteristicValue { get; }

        public EnumVariation Variation { get; }

        public double PonderationFactor { get; set; }

        /// <summary>
        /// Increase multiplies and Reduce divides: for characteristic 10 and factor 1.5, Increase
        /// gives 15 and Reduce about 6.67. Reduce with factor 0 returns 0 instead of dividing, and
        /// any other variation returns the characteristic value. The default constructor's factor 0
        /// with Increase therefore yields 0.
        /// </summary>
        public double DesignValue
        {
            get
            {
                switch (Variation)
                {
                    case EnumVariation.Increase:
                        return PonderationFactor * CharacteristicValue;
                    case EnumVariation.Reduce:
                        if (PonderationFactor == 0) return 0;
                        return CharacteristicValue / PonderationFactor;
                    default:
                        return CharacteristicValue;
                }
            }
        }
    }
}
