/*
 * Holds the application configuration read from an XML document whose root element is
 * ConfigurationSettings, with each public string property mapped to a child element of the same
 * name. AppDataPath builds a per-user folder from Organization, AppName and Version the first time
 * it is read, then keeps that value, so those three should be set before it is first read.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Core
{
    [XmlRoot(ElementName = "ConfigurationSettings")]
    public class ConfigFileClass
    {
        private string appDataPath;

        [XmlElement(ElementName = "PlugInFolderPath")]
        public string PlugInFolderPath { get; set; }

        [XmlElement(ElementName = "BufferConfigPath")]
        public string BufferConfigPath { get; set; }

        [XmlElement(ElementName = "Organization")]
        public string Organization { get; set; }

        [XmlElement(ElementName = "SolutionName")]
        public string SolutionName { get; set; }

        [XmlElement(ElementName = "AppName")]
        public string AppName { get; set; }

        [XmlElement(ElementName = "ProductOverview")]
        public string ProductOverview { get; set; }

        [XmlElement(ElementName = "CopyRightInformation")]
        public string CopyRightInformation { get; set; }

        [XmlElement(ElementName = "Version")]
        public string Version { get; set; }

        [XmlElement(ElementName = "ProductName")]
        public string ProductName { get; set; }

        [XmlElement(ElementName = "CompanyUrl")]
        public string CompanyUrl { get; set; }

        [XmlElement(ElementName = "OnlineHelpUrl")]
        public string OnlineHelpUrl { get; set; }

        [XmlElement(ElementName = "OrganizationLogo")]
        public string OrganizationLogo { get; set; }

        public string AppDataPath
        {
            get
            {
                // Null parts become empty strings, which Path.Combine skips, and a null AppName
                // falls back to "AlaphanaDashboard"; for example Organization "Org", AppName "App"
                // and Version "1.0" give LocalApplicationData\Org\App\1.0.
                return this.appDataPath ??
                       (this.appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) ?? string.Empty, Organization ?? string.Empty, AppName ?? "AlaphanaDashboard", Version ?? string.Empty));
            }
        }
    }
}
