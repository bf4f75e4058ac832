/*
 * Holds one shared protection connector. Protection must be set, as InitProtectKRea does, before
 * ConnectProtectionKRea, which tries a USB login for the KRea scope and then for AbsiWizard.
 */
using Hasp4Krea;
using Hasp4KRea.Connectors;

namespace Providers.File.PelviRen.impl
{
  internal class ProtectionHelper
  {
    public static Hasp4KReaConnect Protection { get; set; }

    public static Hasp4KReaConnect InitProtectKRea()
    {
      return new Hasp4KReaConnect();
    }

    public static bool ConnectProtectionKRea()
    {
      bool success = Protection.LogIN(ModeConnexion.USB, ScopeConnexion.KRea);
      if (!success)
      {
        success = Protection.LogIN(ModeConnexion.USB, ScopeConnexion.AbsiWizard);
      }
      return success;
    }
  }
}
