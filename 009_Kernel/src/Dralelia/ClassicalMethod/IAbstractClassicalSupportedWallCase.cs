namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method wall held by one support (anchor, strut or tie rod).
    /// </summary>
    public interface IAbstractClassicalSupportedWallCase : IAbstractClassicalMethodWallCase
    {
    }
}
