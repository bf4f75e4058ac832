namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces
{
    /// <summary>
    /// Eccentric plate check for a bolt.
    /// </summary>
    public interface IEccentricPlateBoltCheck : IAbstractEccentricPlateCheck
    {
    }
}
