/*
 * Declares three kinds of ELU check as a plain enum.
 */
namespace KReaBusinessLibrary.Resultats
{
    public enum EnumVerificationELU
    {
        DefautButee,BilanVertical,BilanKranz
    }
}
