namespace Kernel.Durability.Anchoring.Eccentric.PlatesChecks.Interfaces
{
    /// <summary>
    /// Eccentric plate check for an anchor.
    /// </summary>
    public interface IEccentricPlateAnchorCheck : IAbstractEccentricPlateCheck
    {
    }
}
