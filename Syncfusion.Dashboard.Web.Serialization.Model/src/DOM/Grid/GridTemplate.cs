using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo;
using System.Collections.ObjectModel;
using System.Web.Script.Serialization;
using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Grid
{
    /// <summary>
    /// GridTemplate class.
    /// </summary>
    public class GridTemplate
    {
        /// <summary>
        /// get and set Columns.
        /// </summary>
        public Column Columns { get; set; }
   
        /// <summary>
        /// Gets or sets DisplayTypeEnum.
        /// </summary>
        [ScriptIgnore()]
        public DisplayType DisplayTypeEnum { get; set; }

        /// <summary>
        /// Gets or sets DisplayType.
        /// </summary>
        public string DisplayType
        {
            // JSON carries only this text, since DisplayTypeEnum is ScriptIgnored. The getter
            // returns the enum name, or digits for an undefined value.
            get
            {
                return DisplayTypeEnum.ToString();
            }
            set
            {
                // Case-insensitive. Null, empty or unknown text throws.
                DisplayTypeEnum = (DisplayType)Enum.Parse(typeof(DisplayType), value, true);
            }
        }

        /// <summary>
        /// get and set ConditionalFormatting.
        /// </summary>
		public ObservableCollection<ConditionalFormatting> ConditionalFormatting { get; set; }
    }
}
