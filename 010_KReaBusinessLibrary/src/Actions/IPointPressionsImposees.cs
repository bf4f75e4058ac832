/*
 * Read-only view of one imposed point: its level and two imposed limit pressures.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    public interface IPointPressionsImposees
    {
        Data Niveau { get; }
        Data PousseeLimiteImposee { get; }
        Data ButeeLimiteImposee { get; }
    }
}
