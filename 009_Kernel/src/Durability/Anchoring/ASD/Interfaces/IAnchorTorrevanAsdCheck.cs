namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    /// <summary>
    /// ASD check of a TORREVAN anchor.
    /// </summary>
    public interface IAnchorTorrevanAsdCheck : ITorrevanAsdCheck
    {
    }
}
