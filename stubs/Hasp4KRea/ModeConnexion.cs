// Stand-in for Hasp4KRea.Connectors.ModeConnexion of the Hasp4KRea licence dongle library.
namespace Hasp4KRea.Connectors
{
    /// <summary>
    /// Way the licence was (or is to be) obtained.
    /// </summary>
    public enum ModeConnexion
    {
        /// <summary>No licence.</summary>
        Aucun,
        /// <summary>Local USB dongle.</summary>
        USB,
        /// <summary>Full licence.</summary>
        Normal,
        /// <summary>Single-user licence.</summary>
        Mono,
        /// <summary>Licence restricted to the PelviRen program.</summary>
        PelviRen,
        /// <summary>Licence that only allows modifying projects.</summary>
        Modification,
        /// <summary>Educational licence.</summary>
        Educationnelle
    }
}
