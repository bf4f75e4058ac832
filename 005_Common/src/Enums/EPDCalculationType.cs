/*
 * EPD calculation scope: per project, per tonne, or none.
 */
namespace Common.Enums
{
    public enum EPDCalculationType
    {
        Project,

        PerTonne,
        None
    }
}
