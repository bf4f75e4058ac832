namespace Kernel.Dralelia.EurocodeMethod
{
    /// <summary>
    /// Eurocode wall held by one support (anchor, strut or tie rod).
    /// </summary>
    public interface IEurocodeSupportedWallCase : IEurocodeMethodWallCase
    {
    }
}
