namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    /// <summary>
    /// Defines the <see cref="DataSourceCollection" />: written as DataSources with one DataSource
    /// element per item
    /// </summary>
    [XmlRoot("DataSources")]
    public class DataSourceCollection : List<DataSource>
    {
    }
}
