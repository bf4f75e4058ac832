namespace Kernel.Dralelia.EurocodeMethod
{
    /// <summary>
    /// Eurocode free-standing wall held only by embedment.
    /// </summary>
    public interface IEurocodeCantileverWallCase : IEurocodeMethodWallCase
    {
    }
}
