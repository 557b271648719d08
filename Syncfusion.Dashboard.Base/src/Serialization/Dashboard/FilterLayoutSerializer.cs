using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.Dashboard
{
    /// <summary>
    /// Class that defines the properties for FilterLayout.
    /// </summary>
    public class FilterLayoutSerializer
    {
        private List<FilterItem> filterItems;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FilterLayoutSerializer"/> class.
        /// </summary>
        public FilterLayoutSerializer()
        {
            // Set through the property so a fresh layout has an empty list; XmlSerializer then
            // fills it on load.
            this.FilterItems = new List<FilterItem>();
        }

        /// <summary>
        /// Gets or sets FilterSetting.
        /// </summary>
        public List<FilterItem> FilterItems
        {
            get { return filterItems; }
            set { filterItems = value; }
        }

        /// <summary>
        /// Gets or sets FilterName.
        /// </summary>
        public string FilterName { get; set; }

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets Unique ID.
        /// </summary>
        [XmlAttribute]
        public Guid FilterId { get; set; }
    }
}
