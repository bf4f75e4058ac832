/*
 * Small shared enums: the top or bottom of an element, stabilizing or destabilizing loading, and
 * whether a value increases or is reduced.
 */
namespace Kernel.Dralelia.Shared
{
    public enum EnumElementLevel
    {
        Top,
        Bottom
    }
    public enum EnumLoadingCaracter
    {
        Stabilizing,
        Destabilizing
    }

    public enum EnumVariation
    {
        Increase,
        Reduce
    }
}
