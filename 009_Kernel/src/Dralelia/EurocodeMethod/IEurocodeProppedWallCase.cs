namespace Kernel.Dralelia.EurocodeMethod
{
    /// <summary>
    /// Eurocode wall held by a strut.
    /// </summary>
    public interface IEurocodeProppedWallCase : IEurocodeSupportedWallCase
    {
    }
}
