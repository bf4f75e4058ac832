/*
 * Dialog answers, with Undefined first so an unset value is zero.
 */
namespace Common.Enums
{
    public enum DialogResult
    {
        Undefined,

        Yes,

        No,

        Cancel
    }
}
