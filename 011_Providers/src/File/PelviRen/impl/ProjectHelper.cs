/*
 * Loads a project file into Project.ActiveProject and brings it up to date. LoadProject reads the
 * file through XmlProjectCodec, clears results for files without the current extension and
 * rebuilds references. It then upgrades files with the old or V3 extension, replaces an empty NF P
 * 94-282 factor set, and resaves the project where its path changed. Last, it reads the separate
 * result file and builds envelopes if that read succeeds. Each stage's duration is logged, and
 * start is reset after every log, so each figure covers only its own stage.
 */
using System.Globalization;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Resultats;
using KReaBusinessLibrary.Serialization;
using Providers.File.PelviRen.impl;

namespace Providers.File.PelviRen.impl
{
  internal class ProjectHelper
  {
    public static bool LoadProject(string filePath)
    {
      if (filePath == null)
        return false;
      if (!System.IO.File.Exists(filePath))
        return false;

      System.DateTime start = System.DateTime.Now;
      Project p = XmlProjectCodec.LoadFromFile(filePath);
      if (p == null)
      {
        return false;
      }
      // Every later step works on the static Project.ActiveProject, so a load that fails before
      // this point leaves the previous active project in place.
      Project.ActiveProject = p;

      System.TimeSpan tempsCalcul = System.DateTime.Now - start;
      start = System.DateTime.Now;
      Logger.Instance.Log(LogLevel.Info, "Durée FactoryFromFile : " + tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));

      // The extension is compared without its dot and in upper case, so "plan.abc" gives "ABC".
      // Files whose extension is not the current one lose any stored results.
      if (System.IO.Path.GetExtension(filePath).Replace(".", "").ToUpperInvariant() !=
          KReaBusinessLibrary.Configuration.GetProjectFileExtension())
      {
        Project.ActiveProject.ClearAllResults();
      }

      Project.ActiveProject.UpdateReferencesAfterProjectLoad();

      tempsCalcul = System.DateTime.Now - start;
      start = System.DateTime.Now;
      Logger.Instance.Log(LogLevel.Info,
          "Durée UpdateReferencesAfterProjectLoad : " +
          tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));

      UpgradeIfV2(filePath);

      // Runs before UpgradeIfV3, so any save made there already holds the replaced factor set.
      UpdatePartialFactor();

      tempsCalcul = System.DateTime.Now - start;
      start = System.DateTime.Now;
      Logger.Instance.Log(LogLevel.Info,
        "Durée UpgradeProject (si pas v4) : " +
        tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));

      UpgradeIfV3(filePath);


      tempsCalcul = System.DateTime.Now - start;
      start = System.DateTime.Now;
      Logger.Instance.Log(LogLevel.Info,
        "Durée Sauvegarde : " +
        tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
      // Results live in a separate file. A missing result file is not an error, and LoadProject
      // still returns true.
      if (System.IO.File.Exists(Project.ActiveProject.GetResultFilePath()))
      {
        bool resultsLoaded = Project.ActiveProject.ChargeResultats(new K0Decoder());
        tempsCalcul = System.DateTime.Now - start;
        start = System.DateTime.Now;
        Logger.Instance.Log(LogLevel.Info,
                   "Durée chargement résultats : " +
                  tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
        if (resultsLoaded)
        {
          Project.ActiveProject.CreateEnveloppes();
          tempsCalcul = System.DateTime.Now - start;
          Logger.Instance.Log(LogLevel.Info,
                     "Durée calcul enveloppes : " +
                    tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
        }
      }

      return true;

    }

    /// <summary>
    /// A V3 file is upgraded and saved next to the original under the current extension, and
    /// ProjectFilePath then points at the new file. A file with any other extension except the old
    /// one is resaved in place, but only when the project's stored path differs from the path it
    /// was read from. Old-extension files are never saved here.
    /// </summary>
    private static void UpgradeIfV3(string filePath)
    {
      if (System.IO.Path.GetExtension(filePath).Replace(".", "").ToUpperInvariant() == KReaBusinessLibrary.Configuration.GetV3ProjectFileExtension())
      {
        ProjectUpgrader.UpgradeProject(Project.ActiveProject);
        var newFilePath = Tools.GetFilePathWithoutExtension(filePath) + "." +
                          KReaBusinessLibrary.Configuration.GetProjectFileExtension();
        Project.ActiveProject.ProjectFilePath = newFilePath;
        Project.ActiveProject.Save();
      }
      else if (System.IO.Path.GetExtension(filePath).Replace(".", "").ToUpperInvariant() != KReaBusinessLibrary.Configuration.GetOldProjectFileExtension()
               && Project.ActiveProject.ProjectFilePath != filePath)
      {
        Project.ActiveProject.ProjectFilePath = filePath;
        Project.ActiveProject.Save();
      }
    }

    /// <summary>
    /// A project naming the NF P 94-282 set with an empty MEL coefficient set is switched to the
    /// user set, copied from the program defaults.
    /// </summary>
    private static void UpdatePartialFactor()
    {
      if (Project.ActiveProject.ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName ==
          KReaBusinessLibrary.DonneesInitiales.CoefPartiels.ProgramCoefficientsPartiels.EnumCoefficientsPartiels.NF94_282_Eurocode7 &&
          Project.ActiveProject.ProjectOptions.CoefficientsPartiels.CoefficientsMEL.IsEmpty())
      {
        Project.ActiveProject.ProjectOptions.CoefficientsPartiels.CoefficientsPartielsName =
          KReaBusinessLibrary.DonneesInitiales.CoefPartiels.ProgramCoefficientsPartiels.EnumCoefficientsPartiels.Personnalises;
        Project.ActiveProject.ProjectOptions.CoefficientsPartiels.CopyFrom(
             KReaBusinessLibrary.DonneesInitiales.CoefPartiels.ProgramCoefficientsPartiels.Instance.GetCoefficientsPartielsByNormeForCurrentProgram(
               KReaBusinessLibrary.DonneesInitiales.CoefPartiels.ProgramCoefficientsPartiels.EnumCoefficientsPartiels.Personnalises));
      }
    }

    /// <summary>
    /// Only files with the old extension are upgraded here, and this helper never saves them.
    /// </summary>
    private static void UpgradeIfV2(string filePath)
    {
      if (System.IO.Path.GetExtension(filePath).Replace(".", "").ToUpperInvariant() ==
          KReaBusinessLibrary.Configuration.GetOldProjectFileExtension())
      {
        ProjectUpgrader.UpgradeProject(Project.ActiveProject);
      }
    }
  }
}
