namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    /// <summary>
    /// ASDO check of a bolt.
    /// </summary>
    public interface IBoltAsdoAsdCheck : IAbstractAsdoAsdCheck
    {
    }
}
