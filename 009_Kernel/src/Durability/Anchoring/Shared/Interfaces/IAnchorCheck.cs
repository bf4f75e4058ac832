using Business.Shared;

namespace Kernel.Durability.Anchoring.Shared.Interfaces
{
    /// <summary>
    /// Check of one anchoring item: whether it applies and whether it passes.
    /// </summary>
    public interface IAnchorCheck : ICheck
    {
    }
}
