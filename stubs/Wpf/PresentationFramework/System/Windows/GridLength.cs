// Stands in for WPF's System.Windows.GridLength and GridUnitType under Mono, for the tests: the
// size of a grid row or column, held.
namespace System.Windows
{
    public enum GridUnitType
    {
        Auto = 0,
        Pixel = 1,
        Star = 2
    }

    public struct GridLength
    {
        public GridLength(double value, GridUnitType type)
        {
            Value = type == GridUnitType.Auto ? 1.0 : value;
            GridUnitType = type;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }
    }
}
