/*
 * Eleven properties a chart can display, numbered from zero in declared order.
 */
namespace Common.Enums
{
    public enum ChartDisplayPropertyType
    {
        Wx,
        Ly,
        A,
        McRd,
        MvRd,
        BMC,
        Soil,
        SectionClasses,
        SectionClass2Loss,
        SectionClass3Stress,
        SectionClass3Loss
    }
}
