using Business.Shared;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
    /// <summary>
    /// Check of a swivel plate, whatever the calculation method.
    /// </summary>
    public interface ISwivelCheck : ICheck
    {
    }
}
