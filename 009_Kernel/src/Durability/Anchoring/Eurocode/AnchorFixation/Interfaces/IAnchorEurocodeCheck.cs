namespace Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces
{
    /// <summary>
    /// Eurocode check of an anchor (tie rod).
    /// </summary>
    public interface IAnchorEurocodeCheck : IAbstractEurocodeAnchorFixationCheck
    {
    }
}
