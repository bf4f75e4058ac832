/*
 * Wraps a list of EnveloppeProjet rows, created empty so callers can add rows without a null
 * check.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace KReaBusinessLibrary.Resultats
{
    public class ListeEnveloppesProjet
    {
        public List<EnveloppeProjet> lignesEnveloppesProjet { get; set; }

        public ListeEnveloppesProjet()
        {
            lignesEnveloppesProjet = new List<EnveloppeProjet>();
        }

    }
}
