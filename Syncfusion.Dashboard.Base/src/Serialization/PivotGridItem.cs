using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that holds the information of a selected cell in pivotgrid
    /// </summary>
    public class CellSelectionInfo : ICloneable
    {
        /// <summary>
        /// Gets or sets the column of the selected cell
        /// </summary>
        public string Column { get; set; }

        /// <summary>
        /// Gets or sets the values of the selected cell
        /// </summary>
        public string[] Value { get; set; }

        /// <summary>
        /// Method to calculate clone object
        /// </summary>
        /// <returns>Clone</returns>
        public object Clone()
        {
            // The Value array is shared, not copied, so changing an element of the clone's array
            // also changes the original.
            return new CellSelectionInfo { Column = this.Column, Value = this.Value };
        }
    }

    /// <summary>
    /// Common class that the holds the properties of pivotgrid item
    /// </summary>
    public class PivotGridItem : DashboardItem
    {
        /// <summary>
        /// Starts empty, but the setter below accepts null.
        /// </summary>
        private List<CellSelectionInfo> selectedValues = new List<CellSelectionInfo>();
        
        /// <summary>
        /// Starts empty so a grid saved without display names still loads with a usable list.
        /// </summary>
        private List<ColumnDisplayName> displayNames = new List<ColumnDisplayName>();

        /// <summary>
        /// Gets or sets value indicating the text to be displayed instead of column name
        /// </summary>
        public List<ColumnDisplayName> DisplayNames
        {
            get
            {
                return this.displayNames;
            }

            set
            {
                this.displayNames = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating column grand total value in pivotgrid
        /// </summary>        
        public bool EnableColumnGrandTotal { get; set; }

        /// <summary>
        /// Gets or sets value indicating enable grouping bar
        /// </summary>
        public bool EnableGroupingBar { get; set; }

        /// <summary>
        /// Gets or sets the value for frozen row headers
        /// </summary>
        public bool EnableFrozenRowHeaders { get; set; }

        /// <summary>
        /// Gets or sets the value for frozen column headers
        /// </summary>
        public bool EnableFrozenColumnHeaders { get; set; }

        /// <summary>
        /// Gets or sets value indicating rowgrand total value in pivotgrid
        /// </summary>        
        public bool EnableRowGrandTotal { get; set; }

        /// <summary>
        /// Gets or sets the value for frozen headers
        /// </summary>
        public bool EnableFrozenHeaders { get; set; }

        /// <summary>
        /// Gets or sets the selected cell information
        /// </summary>
        public List<CellSelectionInfo> SelectedValues
        {
            get
            {
                return this.selectedValues;
            }

            // Stores the caller's list by reference, null included.
            set
            {
                this.selectedValues = value;
            }
        }
    }
}
