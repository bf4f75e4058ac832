/*
 * ELU results of the MISS kind. This adds the VerifDefButMISS, VerifBilanKranz and
 * VerifBilanVertMISS objects, all created by the constructor. HasVerificationKranz reports whether
 * the Kranz check actually holds data.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsELUMISS : ResultatsELU
    {
        /// <summary>
        /// True only when VerifBilanKranz is non-null and its LignesVerifBilanKranz list has at
        /// least one entry. A null property or an empty list both give false.
        /// </summary>
        public bool HasVerificationKranz
        {
            get
            {
                bool toReturn = false;
                if (VerifBilanKranz != null)
                {
                    if (VerifBilanKranz.LignesVerifBilanKranz.Count > 0)
                    {
                        toReturn = true;
                    }
                }

                return toReturn;
            }
        }

        public VerifDefButMISS VerifDefButMISS { get; set; }
        public VerifBilanKranz VerifBilanKranz { get; set; }
        public VerifBilanVertMISS VerifBilanVertMISS { get; set; }

        public ResultatsELUMISS()
        {
            VerifDefButMISS = new VerifDefButMISS();
            VerifBilanKranz = new VerifBilanKranz();
            VerifBilanVertMISS = new VerifBilanVertMISS();
        }
    }
}
