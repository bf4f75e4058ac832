namespace Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces
{
    /// <summary>
    /// Eurocode check of a bolt.
    /// </summary>
    public interface IBoltEurocodeCheck : IAbstractEurocodeAnchorFixationCheck
    {
    }
}
