// Stands in for WPF's System.Windows.Visibility under Mono, for the tests.
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible = 0,
        Hidden = 1,
        Collapsed = 2
    }
}
