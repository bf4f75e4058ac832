/*
 * Serviceability results made of LigneResultatsELS lines, with nothing added to the generic base.
 */
namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsELS : Resultats<LigneResultatsELS>
    {
        public ResultatsELS()
        {
        }
    }
}
