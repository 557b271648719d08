/*
 * Defines a gauge record that Json.NET serializes under the camelCase keys set by each
 * JsonProperty attribute. The actual, target, start, end, maximum, minimum and variance values are
 * doubles. The percent and formatted values are strings.
 */
using System.Web;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.CoreHelpers.Widget;
using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;
using Newtonsoft.Json;


namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    /// <summary>
    /// The JSON keys come only from PropertyName. Renaming a C# property leaves the output
    /// unchanged, but editing a PropertyName changes the key.
    /// </summary>
    internal class GaugeColumn
    {
        [JsonProperty(PropertyName = "actualValue")]
        public double ActualValue { get; set; }
        [JsonProperty(PropertyName = "targetValue")]
        public double TargetValue { get; set; }
        [JsonProperty(PropertyName = "startValue")]
        public double StartValue { get; set; }
        [JsonProperty(PropertyName = "endValue")]
        public double EndValue { get; set; }
        [JsonProperty(PropertyName = "maximumValue")]
        public double MaximumValue { get; set; }
        [JsonProperty(PropertyName = "minimumValue")]
        public double MinimumValue { get; set; }
        [JsonProperty(PropertyName = "varience")]
        public double Varience { get; set; }
        /// <summary>
        /// Unlike the numeric Varience, this is a string, so the serializer writes whatever text
        /// was assigned.
        /// </summary>
        [JsonProperty(PropertyName = "percentOfVarience")]
        public string PercentOfVarience { get; set; }
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }
        [JsonProperty(PropertyName = "formattedActualValue")]
        public string FormattedActualValue { get; set; }
        [JsonProperty(PropertyName = "formattedTargetValue")]
        public string FormattedTargetValue { get; set; }
        [JsonProperty(PropertyName = "formattedVarience")]
        public string FormattedVarience { get; set; }
        [JsonProperty(PropertyName = "formattedVarienceOfVarience")]
        public string FormattedVarienceOfVarience { get; set; }
    }
}
