/*
 * Gives a deactivatable action a Famille: an activated action returns its own stored value, while
 * a modifying or deactivating one returns the Famille of the action it targets.
 */
using System.Xml.Serialization;
using KReaBusinessLibrary.CasDeCharges;
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Actions
{
    public abstract class ActionDesactivableCombinable : ActionDesactivable, ICombinable
    {
        private Famille _familly;

        public Famille Familly
        {
            get
            {
                if (TypeActivation == EnumActiverDesactiver.Activer)
                {
                    return _familly;
                }
                // Throws when ActionCible is null or not ICombinable.
                return ((ICombinable)ActionCible).Familly;
            }
            set
            {
                _familly = value;
            }
        }

        protected ActionDesactivableCombinable() : base() 
        {
        }
    }
}
