namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method wall held by an anchor.
    /// </summary>
    public interface IClassicalAnchoredWallCase : IAbstractClassicalSupportedWallCase
    {
    }
}
