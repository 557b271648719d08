using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that defines the properties of Range Navigator
    /// </summary>
    public class RangeNavigatorItem : DashboardItem
    {
        /// <summary>
        /// Starts empty so a navigator with no saved ranges still has a list to add to.
        /// </summary>
        private List<SelectedRangeValue> selectedRangeValues = new List<SelectedRangeValue>();

        /// <summary>
        /// Gets or sets value indicating whether to enable/disable the Label
        /// </summary>
        public bool IsLabelVisible { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether to enable/disable the Tooltip
        /// </summary>
        public bool IsToolTipVisible { get; set; }

        /// <summary>
        /// Gets or sets value indicating the interval type of Range Navigator
        /// </summary>
        public string NavigatorIntervalType { get; set; }
        
        /// <summary>
        /// Gets or sets value indicating the selected range values
        /// </summary>
        public List<SelectedRangeValue> SelectedRangeValues 
        {
            get
            {
                return this.selectedRangeValues;
            }

            // Stores the given list by reference, null included.
            set
            {
                this.selectedRangeValues = value;
            }
        } 
        
        /// <summary>
        /// Gets or sets the value indicating the type of series in range navigator
        /// </summary>
        public string SeriesType { get; set; }
               
        /// <summary>
        /// Gets or sets the end values of the range
        /// </summary>
        public object ViewRangeEnd { get; set; }

        /// <summary>
        /// Gets or sets the start values of the range
        /// </summary>
        public object ViewRangeStart { get; set; }
    }

    /// <summary>
    /// Class that contains the properties of RangeNavigator
    /// </summary>
    public class RangeNavigatorSettings
    {
        /// <summary>
        /// Gets or sets value indicating field name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether the range navigator is master filter or not
        /// </summary>
        public bool IsMasterFilter { get; set; }
    }
}
