using Kernel.Dralelia.WallCase;

namespace Kernel.Dralelia.ClassicalMethod
{
    /// <summary>
    /// Wall case solved with the classical method (unit partial factors).
    /// </summary>
    public interface IAbstractClassicalMethodWallCase : IAbstractWallCase
    {
    }
}
