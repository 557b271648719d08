using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    /// <summary>
    /// Specifies Column Filter Information
    /// </summary>
    public partial class FilterInfo
    {
        /// <summary>
        /// Specifies the dimension filter information property  
        /// </summary>
        public DimensionFilterInfo DimensionFilterInfo { get; set; }

        /// <summary>
        /// Specifies the measure filter information property  
        /// </summary> 
        public MeasureCondition MeasureFilterInfo { get; set; }

        /// <summary>
        /// Specifies the relative date filter information property 
        /// </summary> 
        public RelativeDateFilter RelativeDateFilterInfo { get; set; }

        /// <summary>
        /// Specifies the collection of relative date option property 
        /// </summary> 
        public List<RelativeDateOption> RelativeDateOptions { get; set; }

    }
}
