/*
 * Objects exposing a read-write Famille through the Familly property.
 */
namespace KReaBusinessLibrary.CasDeCharges
{
    public interface ICombinable
    {
        Famille Familly { get; set; }
    }
}
