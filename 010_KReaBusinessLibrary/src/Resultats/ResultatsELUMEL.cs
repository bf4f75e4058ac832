/*
 * ELU results of the MEL kind. This adds the VerifBilanVertMEL and VerifDefButMEL objects, both
 * created by the constructor, and the constant ReferenceFbF0 set to 1.2.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Resultats
{
    public class ResultatsELUMEL : ResultatsELU
    {
        public const double ReferenceFbF0 = 1.2;

        public VerifBilanVertMEL VerifBilanVertMEL { get; set; }
        public VerifDefButMEL VerifDefButMEL { get; set; }

        public ResultatsELUMEL()
        {
            VerifBilanVertMEL = new VerifBilanVertMEL();
            VerifDefButMEL = new VerifDefButMEL();
        }
    }
}
