/*
 * Holds one data set's configuration: its name, an identifier and the list of containers that
 * group its fields.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Specifies the Data Configuration
    /// </summary>
    public partial class DataConfiguration
    {
        public string DataSetName { get; set; }

        public string Id { get; set; }

        public List<FieldContainer> Containers { get; set; }
    }
}
