/*
 * Loads a project file outside the application shell and reshapes its result tables.
 * LoadsKreaProject first fills the static services that the business library reads (logger,
 * exception manager, options, soil, pile and steel data, localizer, protection). It then hands
 * loading to ProjectHelper and returns whatever that leaves in Project.ActiveProject. The two
 * GetFiltered methods drop consecutive rows whose level and three force columns match within 1e-6.
 * They then pass the kept rows to an AddNullMomentPoint method, which inserts an interpolated row
 * wherever the bending moment changes sign between neighbouring rows.
 */
using System;
using System.Collections.Generic;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Assistants.Paroi;
using KReaBusinessLibrary.DonneesInitiales;
using KReaBusinessLibrary.Localization;
using KReaBusinessLibrary.Resultats;

namespace Providers.File.PelviRen.impl
{
  public class KreaProjectProvider
  {
    public static Project LoadsKreaProject(string fileName)
    {
      // These assignments must come before LoadProject, because loading, upgrading and saving go
      // through these static instances. Each call replaces whatever an earlier call installed.
      Logger.Instance = new FakeLogger();
      ExceptionManager.Manager = new FakeExceptionManager();
      ProgramOptions.CurrentProgramOptions = new ProgramOptions();
      ExternalDataSoils.Instance = new ExternalDataSoils();
      ExternalDataPiles.Instance = new ExternalDataPiles();
      ExternalDataSteelSections.Instance = new ExternalDataSteelSections();
      Project.Localizer = new FakeKreaLocalizer();
      ProtectionHelper.Protection = ProtectionHelper.InitProtectKRea();
      // If the file is missing or unreadable, null is returned rather than the project that
      // Project.ActiveProject already held, so the caller reports the failed load.
      if (!ProjectHelper.LoadProject(fileName))
      {
        return null;
      }
      return Project.ActiveProject;
    }

    /// <summary>
    /// Discards every message, so the timing logs written during loading go nowhere.
    /// </summary>
    private class FakeLogger : ILogger
    {
      public void Log(LogLevel iMyLogLevel, string iStrMessage)
      {
      }

      public void Log(LogLevel iMyLogLevel, string iStrMessage, Exception iEException)
      {
      }

      public void LogAction(string parent, string message)
      {
      }
    }

    private class FakeExceptionManager : IExceptionManager
    {
      public bool SilentMode { get; set; }
      public bool ThrowMode { get; set; }
      public bool NoisyMode { get; set; }

      /// <summary>
      /// Only LogLevel.Error rethrows; every other level is swallowed, and the Mode flags are
      /// never consulted.
      /// </summary>
      public void ManageException(Exception e, LogLevel level)
      {
        if (level == LogLevel.Error)
        {
          throw e;
        }
      }

    }

    /// <summary>
    /// Returns an empty string for every code and group.
    /// </summary>
    private class FakeKreaLocalizer : ILocalizer
    {
      public string this[string code, LocalizedGroup group]
      {
        get { return ""; }
      }
    }

    /// <summary>
    /// SLS rows are compared on level and on the characteristic shear force, bending moment and
    /// normal force.
    /// </summary>
    private static readonly LigneResultatsELS.EnumColonnesResultats[] SlsDataToCompare =
        { LigneResultatsELS.EnumColonnesResultats.Niveau,
            LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueEffortTranchant,
            LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueMomentFlechissant,
            LigneResultatsELS.EnumColonnesResultats.ValeurCaracteristiqueEffortNormal};

    public static List<LigneResultatsELS> GetFilteredSlsResults(ResultatsELS toFilter)
    {
      if (toFilter == null)
      {
        return null;
      }
      List<LigneResultatsELS> results = new List<LigneResultatsELS>();
      if (toFilter.LignesResultats.Count == 0)
      {
        return results;
      }
      // The first row is always kept. The loop visits it again, but it matches itself and is
      // skipped.
      LigneResultatsELS oldLine = toFilter.LignesResultats[0];
      results.Add(oldLine);
      foreach (LigneResultatsELS currentLine in toFilter.LignesResultats)
      {
        // Each row is compared with the row just before it in the input, not with the last kept
        // row, because oldLine moves on every pass.
        if (!AreSame(currentLine, oldLine, SlsDataToCompare))
        {
          results.Add(currentLine);
        }
        oldLine = currentLine;
      }

      // Reached only when there is at least one row, which AddNullMomentPointSls needs because it
      // reads element 0.
      results = AddNullMomentPointSls(results);
      return results;
    }

    /// <summary>
    /// Copies the ULS rows in order. Before a row it inserts a new row when that row's moment and
    /// the previous row's moment lie on different sides of zero, and a moment of exactly 0 counts
    /// with the negatives. The inserted row starts as a copy of the previous row and gets moment 0.
    /// Its level comes from interpolating level against moment, and its shear and normal force are
    /// interpolated against level at that new level. Because the two moments differ in sign, their
    /// difference is never zero in the level interpolation.
    /// </summary>
    private static List<LigneResultatsELU> AddNullMomentPointUls(IList<LigneResultatsELU> toFilter)
    {
      var first = toFilter[0].ValeurCalculMomentFlechissant.Value;
      var same = toFilter[0].ValeurCalculMomentFlechissant.Value > 0;
      LigneResultatsELU oldLine = toFilter[0];
      List<LigneResultatsELU> results = new List<LigneResultatsELU>();
      foreach (LigneResultatsELU currentLine in toFilter)
      {
        var oldSame = oldLine.ValeurCalculMomentFlechissant.Value > 0;
        same = currentLine.ValeurCalculMomentFlechissant.Value > 0;
        if (oldSame != same)
        {
          LigneResultatsELU pointSign = new LigneResultatsELU();
          pointSign.CopyFrom(oldLine);

          pointSign.ValeurCalculMomentFlechissant.Value = 0;
          pointSign.Niveau.Value = InterpolationY(oldLine.ValeurCalculMomentFlechissant.Value,
                  currentLine.ValeurCalculMomentFlechissant.Value,
                  oldLine.Niveau.Value,
                  currentLine.Niveau.Value,
                  0);
          pointSign.ValeurCalculEffortTranchant.Value = InterpolationX(oldLine.ValeurCalculEffortTranchant.Value,
                  currentLine.ValeurCalculEffortTranchant.Value,
                  oldLine.Niveau.Value,
                  currentLine.Niveau.Value,
                  pointSign.Niveau.Value);
          pointSign.ValeurCalculEffortNormal.Value = InterpolationX(oldLine.ValeurCalculEffortNormal.Value,
            currentLine.ValeurCalculEffortNormal.Value,
            oldLine.Niveau.Value,
            currentLine.Niveau.Value,
            pointSign.Niveau.Value);
          results.Add(pointSign);
        }
        results.Add(currentLine);
        oldLine = currentLine;
      }
      return results;
    }

    /// <summary>
    /// Does the same insertion as the ULS version, on the characteristic columns. Example: the
    /// previous row is at level 2 with moment -10 and shear 5, and the next is at level 6 with
    /// moment 30 and shear 9. The new level is 2 + 4·10/40 = 3 and the shear is 5 + 4·(3-2)/4 = 6.
    /// So a row with level 3, moment 0 and shear 6 goes between them.
    /// </summary>
    private static List<LigneResultatsELS> AddNullMomentPointSls(IList<LigneResultatsELS> toFilter)
    {
      var first = toFilter[0].ValeurCaracteristiqueMomentFlechissant.Value;
      var same = toFilter[0].ValeurCaracteristiqueMomentFlechissant.Value > 0;
      LigneResultatsELS oldLine = toFilter[0];
      List<LigneResultatsELS> results = new List<LigneResultatsELS>();
      // The first pass compares row 0 with itself, so nothing is ever inserted before it.
      foreach (LigneResultatsELS currentLine in toFilter)
      {
        var oldSame = oldLine.ValeurCaracteristiqueMomentFlechissant.Value > 0;
        same = currentLine.ValeurCaracteristiqueMomentFlechissant.Value > 0;
        if (oldSame != same)
        {
          LigneResultatsELS pointSign = new LigneResultatsELS();
          pointSign.CopyFrom(oldLine);

          pointSign.ValeurCaracteristiqueMomentFlechissant.Value = 0;
          pointSign.Niveau.Value = InterpolationY(oldLine.ValeurCaracteristiqueMomentFlechissant.Value,
            currentLine.ValeurCaracteristiqueMomentFlechissant.Value,
            oldLine.Niveau.Value,
            currentLine.Niveau.Value,
            0);
          pointSign.ValeurCaracteristiqueEffortTranchant.Value = InterpolationX(oldLine.ValeurCaracteristiqueEffortTranchant.Value,
            currentLine.ValeurCaracteristiqueEffortTranchant.Value,
            oldLine.Niveau.Value,
            currentLine.Niveau.Value,
            pointSign.Niveau.Value);
          pointSign.ValeurCaracteristiqueEffortNormal.Value = InterpolationX(oldLine.ValeurCaracteristiqueEffortNormal.Value,
            currentLine.ValeurCaracteristiqueEffortNormal.Value,
            oldLine.Niveau.Value,
            currentLine.Niveau.Value,
            pointSign.Niveau.Value);
          results.Add(pointSign);
        }
        results.Add(currentLine);
        oldLine = currentLine;
      }
      return results;
    }

    /// x2 y2
    ///   * 
    ///     *xi, yi
    ///       *
    /// x1 y1
    ///
    private static double InterpolationY(double x1, double x2, double y1, double y2, double xi)
    {
      // Linear interpolation of y at xi on the line through (x1, y1) and (x2, y2). Callers pass
      // moments of opposite sign, so x1 and x2 differ.
      return (y1 + ((y2 - y1) * (xi - x1)) / (x2 - x1));
    }
    private static double InterpolationX(double x1, double x2, double y1, double y2, double yi)
    {
      // Equal levels give no slope to follow, so the first value is returned instead of dividing
      // by zero.
      if (y1 == y2)
      {
        return x1;
      }
      return (x1 + ((x2 - x1) * (yi - y1)) / (y2 - y1));
    }

    /// <summary>
    /// The ULS rows compare the level and the design shear force, bending moment and normal force,
    /// through the SLS column accessor.
    /// </summary>
    private static readonly LigneResultatsELS.EnumColonnesResultats[] UlsDataToCompare =
    {LigneResultatsELS.EnumColonnesResultats.Niveau,
      LigneResultatsELS.EnumColonnesResultats.ValeurCalculEffortTranchant,
      LigneResultatsELS.EnumColonnesResultats.ValeurCalculMomentFlechissant,
      LigneResultatsELS.EnumColonnesResultats.ValeurCalculEffortNormal
    };

    public static List<LigneResultatsELU> GetFilteredUlsResults(ResultatsELU toFilter)
    {
      if (toFilter == null)
      {
        return null;
      }
      List<LigneResultatsELU> results = new List<LigneResultatsELU>();
      if (toFilter.LignesResultats.Count == 0)
      {
        return results;
      }
      // Unlike the SLS filter, oldLine moves only when a row is kept, so each row is compared with
      // the last kept row. A drift whose single steps are each under 1e-6 is still caught once it
      // adds up.
      LigneResultatsELU oldLine = toFilter.LignesResultats[0];
      results.Add(oldLine);
      foreach (LigneResultatsELU currentLine in toFilter.LignesResultats)
      {
        if (!AreSame(currentLine, oldLine, UlsDataToCompare))
        {
          results.Add(currentLine);
          oldLine = currentLine;
        }
      }
      results = AddNullMomentPointUls(results);

      return results;
    }

    /// <summary>
    /// True only when every listed column differs by less than 1e-6 in absolute value; an empty
    /// column list gives true. ULS rows are passed in here as SLS rows and read through the same
    /// column accessor.
    /// </summary>
    private static bool AreSame(LigneResultatsELS line1, LigneResultatsELS line2, IEnumerable<LigneResultatsELS.EnumColonnesResultats> dataToCompare)
    {
      bool same = true;
      foreach (var column in dataToCompare)
      {
        var dataA = line1.GetDataColonne(column);
        var dataB = line2.GetDataColonne(column);
        same = same && Math.Abs(dataA.Value - dataB.Value) < 0.000001;

      }
      return same;
    }
  }
}
