/*
 * Unit systems: three metric variants by force unit, and imperial.
 */
namespace KReaBusinessLibrary.ConvertibleData
{
    public enum EnumUnitSystem
    {
        MetricSystem1_KN = 0,
        MetricSystem2_MN,
        MetricSystem3_t,
        Imperial
    }
}
