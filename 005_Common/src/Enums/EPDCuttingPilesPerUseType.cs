/*
 * Cut piles per use, given as a length or a percentage.
 */
namespace Common.Enums
{
    public enum EPDCuttingPilesPerUseType
    {
        Length,

        Percentage
    }
}
