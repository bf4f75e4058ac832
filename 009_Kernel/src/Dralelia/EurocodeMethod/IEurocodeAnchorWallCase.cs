namespace Kernel.Dralelia.EurocodeMethod
{
    /// <summary>
    /// Eurocode anchor wall, loaded by the tie rod of the head wall.
    /// </summary>
    public interface IEurocodeAnchorWallCase : IEurocodeMethodWallCase
    {
    }
}
