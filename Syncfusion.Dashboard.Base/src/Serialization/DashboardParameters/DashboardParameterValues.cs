using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization.DashboardParameters
{
    /// <summary>
    /// DataSource as valuemember and displaymember.
    /// </summary>
    public class DataSourceValueItem
    {
        /// <summary>
        /// Gets or sets ValuemembersWithDisplays.
        /// </summary>
        [XmlElement("DisplayValueMember")]
        public Collection<DisplayValueMember> ValueWithDisplayMember { get; set; }
    }

    /// <summary>
    /// Manual based valuemember and displaymember
    /// </summary>
    [DataContract]
    public class DisplayValueMember
    {
        /// <summary>
        /// Gets or sets ValueMember.
        /// </summary>
        [XmlAttribute("ValueMember")]
        [DataMember(Name = "valueMember")]
        public string ValueMember { get; set; }

        /// <summary>
        /// Gets or sets DisplayMember.
        /// </summary>
        [XmlAttribute("Displaymember")]
        [DataMember(Name = "displayMember")]
        public string DisplayMember { get; set; }

        /// <summary>
        /// Method to calculate clone object
        /// </summary>
        /// <returns>Clone</returns>
        public DisplayValueMember Clone()
        {
            // Returns the concrete type, not object; this class does not implement ICloneable.
            return new DisplayValueMember { DisplayMember = this.DisplayMember, ValueMember = this.ValueMember };
        }
    }

    /// <summary>
    /// This class contains the collection of values
    /// </summary>
    public class ValueItem
    {
        /// <summary>
        /// Gets or sets ValuemembersWithDisplays.
        /// </summary>
        [XmlElement("Value")]
        public List<string> Value { get; set; }
    }
}
