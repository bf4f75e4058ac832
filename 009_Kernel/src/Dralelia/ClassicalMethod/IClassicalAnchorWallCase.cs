namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method anchor wall, loaded by the tie rod of the head wall.
    /// </summary>
    public interface IClassicalAnchorWallCase : IAbstractClassicalMethodWallCase
    {
    }
}
