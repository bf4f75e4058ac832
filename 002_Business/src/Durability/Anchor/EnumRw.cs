/*
 * Neither member has an explicit value, so RwEl is 0 and RwPl is 1.
 */
namespace Business.Durability.Anchor
{
    public enum EnumRw
    {
        RwEl,
        RwPl,
    }
}
