namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Classical-method free-standing wall held only by embedment.
    /// </summary>
    public interface IClassicalCantileverWallCase : IAbstractClassicalMethodWallCase
    {
    }
}
