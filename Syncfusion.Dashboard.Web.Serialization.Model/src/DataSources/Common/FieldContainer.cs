/*
 * Groups field infos under a name and container type for JSON; Newtonsoft writes them as Name,
 * FieldType and Values and skips Id.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    /// <summary>
    /// Specifies a Container with FieldInfo 
    /// </summary>
    [JsonObject]
    public partial class FieldContainer
    {
        [JsonProperty("Name")]
        public string Name { get; set; }
        [JsonIgnore]
        public string Id { get; set; }
        /// <summary>
        /// Serialized under the key FieldType, not ContainerType.
        /// </summary>
        [JsonProperty("FieldType")]
        public FieldContainerType ContainerType { get; set; }
        [JsonProperty("Values")]
        public List<FieldInfo> FieldInfos { get; set; }
    }
}
