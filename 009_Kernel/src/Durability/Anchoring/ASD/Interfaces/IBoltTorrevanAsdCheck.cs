namespace Kernel.Durability.Anchoring.ASD.Interfaces
{
    /// <summary>
    /// ASD check of a TORREVAN bolt.
    /// </summary>
    public interface IBoltTorrevanAsdCheck : ITorrevanAsdCheck
    {
    }
}
