/*
 * Declares loading a durability project from a PelviRen file, which returns a list of strings.
 */
using System.Collections.Generic;
using Business.Durability.Interface;

namespace Providers.File.PelviRen
{
    public interface IPelviRenProvider
    {
        List<string> Load(string pelviRenFile, out IDurabilityProject project);
    }
}
