/*
 * Maps a project to and from a Project element by handing its two parts, Item.Durability and
 * Item.Dralelia, to mappers from XMLHelper.GetInstance, each under its own child element. Writing
 * also records the entry assembly's product version as an attribute on Project; reading ignores
 * that attribute and finds the two children by name.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Reflection;
using System.Diagnostics;
using System.Windows; 
using Business;
using Business.Durability.Interface;
using Business.Dralelia.Interface;
using Providers;


namespace Providers.File.XML
{
	public class ProjectXMLSerializer : ExportXML<IProject>
	{
		public override void ReadXml(XElement reader)
		{
            // A null root stops reading with an XmlException before either part is touched.
            if (reader == null)
            {
                throw new XmlException();
            }
		
			// If the child is absent, XPathSelectElement gives null, and that null is passed on to
			// the part's ReadXml.
			XMLHelper.GetInstance<IDurabilityProject>(Item.Durability).ReadXml(reader.XPathSelectElement(ConstantesXML.DurabilityProject));
			
			XMLHelper.GetInstance<IDraleliaProject>(Item.Dralelia).ReadXml(reader.XPathSelectElement(ConstantesXML.DraleliaProject));
		}

		public override void WriteXml(XmlWriter writer)
		{
		writer.WriteStartElement(ConstantesXML.Project);

        //Product version
        Assembly myAssembly = Assembly.GetEntryAssembly();
        // Assembly.GetEntryAssembly returns null when there is no managed entry point, and the
        // ProductVersion attribute is then left out.
        if (myAssembly != null)
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(myAssembly.Location);
            String productVersion = fileVersionInfo.ProductVersion;
            writer.WriteAttributeString(ConstantesXML.ProductVersion, productVersion);
        }
        //End get version

		
			writer.WriteStartElement(ConstantesXML.DurabilityProject);
			
			XMLHelper.GetInstance<IDurabilityProject>(Item.Durability).WriteXml(writer);

			writer.WriteEndElement();
			
			writer.WriteStartElement(ConstantesXML.DraleliaProject);
			
			XMLHelper.GetInstance<IDraleliaProject>(Item.Dralelia).WriteXml(writer);

			writer.WriteEndElement();

		writer.WriteEndElement();
		
		}

	}
}
