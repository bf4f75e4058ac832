// Stand-in for Hasp4KRea.Connectors.ScopeConnexion of the Hasp4KRea licence dongle library.
namespace Hasp4KRea.Connectors
{
    /// <summary>
    /// Program whose licence is asked of the dongle.
    /// </summary>
    public enum ScopeConnexion
    {
        /// <summary>The KRea program.</summary>
        KRea,
        /// <summary>The AbsiWizard program.</summary>
        AbsiWizard
    }
}
