/*
 * Two filter choices for anchors, Diameter or Fy, valued 0 and 1.
 */
namespace Common.Enums
{
    public enum AnchorFilterType
    {
        Diameter,
        Fy,
    }
}
