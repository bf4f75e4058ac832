/*
 * Groups the result sets shown together on one screen of combinations: ELS and ELU result lists,
 * plus an envelope list for each. The constructor creates all four lists empty, so callers can add
 * to them straight away.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsCombinaisonsEcran
    {
        public List<ResultatsELS> ResultatsELS { get; set; }
        public List<ResultatsELU> ResultatsELU { get; set; }
        public List<ResultatsEnveloppe> ResultatsEnveloppesELS { get; set; }
        public List<ResultatsEnveloppe> ResultatsEnveloppesELU { get; set; }

        public ResultatsCombinaisonsEcran()
        {
            ResultatsELS = new List<ResultatsELS>();

            ResultatsELU = new List<ResultatsELU>();

            ResultatsEnveloppesELS = new List<ResultatsEnveloppe>();

            ResultatsEnveloppesELU = new List<ResultatsEnveloppe>();
        }
    }
}
