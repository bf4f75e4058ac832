/*
 * Soil behaviour: drained or undrained; Drained is the zero default value.
 */
namespace KReaBusinessLibrary.DonneesInitiales
{
    public enum EnumSoilBehavior
    {
        Drained,
        Undrained
    }
}
