using System;
using System.Collections.Generic;
using System.Linq;

namespace Syncfusion.Dashboard.Core.FilterConfiguration
{
    /// <summary>
    /// A named relation that holds the IDs of the listener widgets.
    /// </summary>
    public class FilterRelation : IItem
    {
        private List<string> listernerWidgetIDs;
        private string name;
        private string id;
        
        ///<summary>
        ///  Get or set the ListernerWidget IDs.
        ///</summary>
        public List<string> ListenerWidgetIDs
        {
            get { return this.listernerWidgetIDs; }
            set { this.listernerWidgetIDs = value; }
        }

        /// <summary>
        /// Gets or sets unique id
        /// </summary>
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets name
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Create a clone the current object and return.
        /// </summary>
        public IItem Clone(bool newId = false)
        {
            // The listener ID list is copied, so edits to the clone's list leave the original
            // alone, and a null list stays null. With newId, the Guid is formatted as 32 hex
            // digits without hyphens.
            return new FilterRelation() { Id = newId ? Guid.NewGuid().ToString("N") : this.Id, Name = this.Name, ListenerWidgetIDs = this.ListenerWidgetIDs?.Select(lwid=>lwid)?.ToList()};
        }
    }
}
