/*
 * Five quantities a drawing cut can display, numbered 0 to 4.
 */
namespace Common.Enums
{
    public enum DisplayDrawingCutType
    {
        NEd,

        MEd,

        VEd,

        M,

        N
    }
}
