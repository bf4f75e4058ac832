// Stand-in for Hasp4Krea.Hasp4KReaConnect of the Hasp4KRea licence dongle library.
// No dongle is present on this machine: every log-in is refused and the licence checks stay in force.
using Hasp4KRea.Connectors;

namespace Hasp4Krea
{
    /// <summary>
    /// Connection to the licence dongle. Without a dongle, it never logs in.
    /// </summary>
    public class Hasp4KReaConnect
    {
        /// <summary>
        /// True once a log-in succeeded; never without a dongle.
        /// </summary>
        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// True once the double wall option is granted; never without a dongle.
        /// </summary>
        public bool IsLoggedInDoubleRideau { get; private set; }

        /// <summary>
        /// An evaluation licence; there is none without a dongle.
        /// </summary>
        public bool IsEvaluation { get; private set; }

        /// <summary>
        /// The mode of the licence granted; none without a dongle.
        /// </summary>
        public ModeConnexion ModeDeConnexion { get; private set; } = ModeConnexion.Aucun;

        /// <summary>
        /// Asks the dongle for a licence of the given scope. No dongle is present: refused.
        /// </summary>
        public bool LogIN(ModeConnexion mode, ScopeConnexion scope)
        {
            IsLoggedIn = false;
            ModeDeConnexion = ModeConnexion.Aucun;
            return IsLoggedIn;
        }

        /// <summary>
        /// Asks the dongle for the double wall option. No dongle is present: refused.
        /// </summary>
        public bool TryLogInDoubleRideau()
        {
            IsLoggedInDoubleRideau = false;
            return IsLoggedInDoubleRideau;
        }
    }
}
