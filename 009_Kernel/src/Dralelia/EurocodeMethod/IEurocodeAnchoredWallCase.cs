namespace Kernel.Dralelia.EurocodeMethod
{
    /// <summary>
    /// Eurocode wall held by an anchor.
    /// </summary>
    public interface IEurocodeAnchoredWallCase : IEurocodeSupportedWallCase
    {
    }
}
