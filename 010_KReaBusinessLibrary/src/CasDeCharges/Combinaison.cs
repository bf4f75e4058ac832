/*
 * Holds a combination's number and name, and checks that an ICombinable object still refers to one
 * of the project's active families when load combinations are enabled.
 */
namespace KReaBusinessLibrary.CasDeCharges
{
    public class Combinaison
    {
        public int Numero { get; set; }
        public string Nom { get; set; }

        public Combinaison() {}

        public Combinaison(int numero, string nom)
        {
            Numero = numero;
            Nom = nom;
        }

        public Combinaison(Combinaison combinaison)
        {
            Numero = combinaison.Numero;
            Nom = combinaison.Nom;
        }

        /// <summary>
        /// Has a side effect: a family that is no longer active is reset to null, so the object
        /// then reports invalid. With combinations disabled the result is always true and nothing
        /// is touched.
        /// </summary>
        public static bool checkCombinableFieldsIntegrity(ICombinable objCombinable, Project projet)
        {
            bool isValid = true;
            if (projet.ProjectOptions.CombinaisonsDeCharges.IsEnabled)
            {
                if (!projet.GetActiveFamillies().Contains(objCombinable.Familly))
                {
                    objCombinable.Familly = null;
                }
                if (objCombinable.Familly == null)
                {
                    isValid = false;
                }
            }
            return isValid;
        }
    }
}
