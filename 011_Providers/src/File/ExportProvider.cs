/*
 * Reads and writes project objects as XML by handing the item to the mapper that
 * XMLHelper.GetInstance returns for it. The Unity constructor stores the providers and messenger
 * in static XMLHelper properties so the mapping classes can reach them, which means the most
 * recently built ExportProvider decides what every mapper sees. When an
 * EntryPointNotFoundException comes out of the mapping, an OnErrorDialogMessage is sent through
 * the stored messenger instead of rethrowing.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using Providers.File.XML;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Business;
using Business.Interfaces;
using Providers.Configuration;
using Providers.Calculation;
using Unity;
using Common.Messages;

namespace Providers.File
{
	public class ExportProvider : IExportProvider
	{
        /// <summary>
        /// Clears only the sheet pile and configuration providers; the anchor calculation provider
        /// and messenger keep whatever an earlier instance set.
        /// </summary>
        public ExportProvider()
        {
            XMLHelper.SheetPileProvider = null;
            XMLHelper.ConfigurationProvider = null;
        }

        [InjectionConstructor]
		public ExportProvider(ISheetPileProvider sheetPileProvider
					, IConfigurationProvider configurationProvider
					, IAnchorCalculationProvider anchorCalculationProvider
					, IMessenger messenger)
        {
            // Set the properties from the constructor on a static object to get it from Xml classes
            XMLHelper.SheetPileProvider = sheetPileProvider;
            XMLHelper.ConfigurationProvider = configurationProvider;
            XMLHelper.AnchorCalculationProvider = anchorCalculationProvider;
            XMLHelper.Messenger = messenger;
        }
		public void ReadXML<T>(string fileName, T item) where T: class
        {
            try   {
                // Only EntryPointNotFoundException is caught, so a missing file or malformed XML
                // from XDocument.Load reaches the caller.
                XDocument xDoc = XDocument.Load(fileName);
                XMLHelper.GetInstance(item).ReadXml(xDoc.Root);
            }
            catch (System.EntryPointNotFoundException e)
            {
                XMLHelper.Messenger.Send(new OnErrorDialogMessage("Internal problem. Cannot find mapper. " + e.Message ));
            }
        }

        public void WriteXML<T>(string filename, T item) where T : class
        {
            XmlWriter writer = null;
            try  
            {
                writer = XmlWriter.Create(filename, new XmlWriterSettings
                {
                    Indent = true,
                    NewLineOnAttributes = true,
                });

                XMLHelper.GetInstance(item).WriteXml(writer);

                // WriteEndDocument closes any elements the mapper left open, and Close flushes and
                // releases the file.
                writer.WriteEndDocument();
                writer.Close();
            }
            catch (System.EntryPointNotFoundException)
            {
                // Ending and closing the writer here still releases the file when no mapper was
                // found; the file keeps whatever was written before the failure.
                if (writer != null) {
                    writer.WriteEndDocument();
                    writer.Close();
                }
                XMLHelper.Messenger.Send(new OnErrorDialogMessage("Internal problem. Cannot find mapper") );
            }
        }

	}
}
