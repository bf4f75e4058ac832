/*
 * Earth support condition, free or fixed, with Free as zero.
 */
namespace Common.Enums
{
    public enum EarthSupportType
    {
        Free,

        Fixed
    }
}
