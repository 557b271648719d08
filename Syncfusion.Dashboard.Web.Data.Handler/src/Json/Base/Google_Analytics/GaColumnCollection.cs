namespace Syncfusion.Dashboard.Json.Base.Google_Analytics
{
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;

    /// <summary>
    /// The Google Analytics columns to keep as text instead of numbers (GASettingsV3.xml).
    /// </summary>
    [XmlRoot("GaColumnCollection")]
    public class GaColumnCollection
    {
        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        [XmlElement("GaColumn")]
        public Collection<GaColumn> GaColumns { get; set; }
    }

    /// <summary>
    /// A Google Analytics column kept as text.
    /// </summary>
    public class GaColumn
    {
        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        [XmlAttribute("Name")]
        public string Name { get; set; }
    }
}
