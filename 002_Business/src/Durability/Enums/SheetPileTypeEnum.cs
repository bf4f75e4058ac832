/*
 * Members start at 1, so the default value 0 matches no member.
 */
namespace Business.Durability.Enums
{
    public enum SheetPileTypeEnum
    {
        Eco = 1,
        EcoPlus = 2,
        Steel = 3,
    }
}
