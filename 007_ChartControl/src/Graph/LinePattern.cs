/*
 * Names line styles numbered from one, so the default value zero matches no member.
 */
namespace ChartControl.Graph
{
    public enum LinePattern
    {
        Solid = 1,
        Dash = 2,
        Dot = 3,
        DashDot = 4,
        None = 5
    }
}
