/*
 * Reads and writes a Project as XML through XmlSerializer. Read accepts either a plain XML file or
 * a GZip-compressed XML file, choosing by whether the whole file parses as XML. It clears the
 * loaded project's modified and checked flags and gives it a new codec. Save always writes plain,
 * uncompressed XML. Any failure while reading goes to ExceptionManager at error level, and Read
 * then returns what it holds, which is null if deserializing did not finish.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Serialization;
using Ionic.Zlib;
using KReaBusinessLibrary;
using KReaBusinessLibrary.Serialization;

namespace Providers.File.PelviRen.impl
{
  internal class XmlProjectCodec : IProjectCodec
  {
    public static Project LoadFromFile(string filePath)
    {
      IProjectCodec reader = new XmlProjectCodec();
      return reader.Read(filePath);
    }

    private static bool IsProjectFileXmlValid(string filePath)
    {
      using (XmlTextReader r = new XmlTextReader(filePath))
      {
        // No external entities or DTDs are fetched while the file is scanned.
        r.XmlResolver = null;
        try
        {
          while (r.Read()) ;
        }
        catch
        {
          // Any read error, including one caused by the binary bytes of a compressed file, makes
          // the file count as not XML.
          return false;
        }
      }
      return true;
    }

    public Project Read(string fromFile)
    {
      Project project = null;
      try
      {
        var start = DateTime.Now;

        if (Path.GetExtension(fromFile)?.Replace(".", "").ToUpperInvariant() ==
            KReaBusinessLibrary.Configuration.GetOldProjectFileExtension())
        {
          // Files with the old extension are refused. The exception is caught below and passed to
          // ExceptionManager, and Read returns null.
          throw new NotSupportedException();
        }

        Logger.Instance.Log(LogLevel.Info, "Start");


        TimeSpan tempsCalcul;
        if (IsProjectFileXmlValid(fromFile))
        {
          FileStream fs = new FileStream(fromFile, FileMode.Open, FileAccess.Read);

          XmlSerializer xmlSerializer =
            new XmlSerializer(typeof(Project));
          project = (Project)(xmlSerializer.Deserialize(fs));
          fs.Close();
        }
        else
        {
          tempsCalcul = DateTime.Now - start;
          start = System.DateTime.Now;
          Logger.Instance.Log(LogLevel.Info,
                     "Durée test isXML : " +
                     tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
          // Open the file as a FileStream object.
          var fs = new FileStream(fromFile,
                              FileMode.Open, FileAccess.Read);
          try
          {
            var decompressedStream = new GZipStream(fs, CompressionMode.Decompress);
            // The GZipStream now owns the file stream and closes it through
            // decompressedStream.Close. Clearing fs stops the finally block from disposing it a
            // second time. If the GZipStream constructor throws, fs is still set and the file gets
            // closed.
            fs = null;


            tempsCalcul = System.DateTime.Now - start;
            start = System.DateTime.Now;
            Logger.Instance.Log(LogLevel.Info,
                       "Durée décompression projet : " +
                       tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
            XmlSerializer xmlSerializer =
              new XmlSerializer(typeof(Project));
            project = (Project)(xmlSerializer.Deserialize(decompressedStream));
            tempsCalcul = System.DateTime.Now - start;
            start = System.DateTime.Now;
            Logger.Instance.Log(LogLevel.Info,
                       "Durée désérialisation projet : " +
                       tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));
            decompressedStream.Close();
          }
          finally
          {
            fs?.Dispose();
          }
        }

        if (project != null)
        {
          // A freshly loaded project starts as unmodified and unchecked.
          project.IsModified = false;
          project.IsChecked = false;
          project.SetCodec(new XmlProjectCodec());
        }

        tempsCalcul = DateTime.Now - start;
        Logger.Instance.Log(LogLevel.Info,
                   "Unzip resultats : " +
                    tempsCalcul.TotalMilliseconds.ToString(CultureInfo.InvariantCulture));

      }
      catch (Exception ex)
      {
        ExceptionManager.ManageException(ex, LogLevel.Error);
      }
      return project;
    }

    public void Save(Project project, string toFile)
    {
      if (System.IO.File.Exists(toFile))
      {
        // Clearing attributes such as read-only lets FileMode.Create truncate and overwrite an
        // existing file.
        System.IO.File.SetAttributes(toFile, FileAttributes.Normal);
      }
      using (var stream = new FileStream(toFile, FileMode.Create))
      {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(Project));
        // Written uncompressed, so a file saved here is read back through the plain-XML branch of
        // Read.
        xmlSerializer.Serialize(stream, project);
      }
    }
  }
}
