namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method wall held by a strut.
    /// </summary>
    public interface IClassicalProppedWallCase : IAbstractClassicalSupportedWallCase
    {
    }
}
