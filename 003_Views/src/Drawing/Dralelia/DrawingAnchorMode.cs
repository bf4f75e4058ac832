/*
 * Names the three parts of a cut to draw: full, left or right.
 */
namespace Views.Drawing.Dralelia
{
    public enum DrawingAnchorMode
    {
        Full,
        Left,
        Right
    }
}
