/*
 * Links a user or group, by id and name, to a list of values with a selection mode and an exclude
 * flag. ValueList starts empty and can be added to directly. ToString returns UserId.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class UserValueMapping
    {
        private List<string> valueList = new List<string>();

        public bool IsExclude { get; set; }
        public bool IsGroup { get; set; }
        public UserFilterSelectionMode SelectionMode { get; set; }
        public string UserId { get; set; }
        public string UserName { get; set; }

        public List<string> ValueList
        {
            get
            {
                return valueList;
            }

            set
            {
                valueList = value;
            }
        }

        public override string ToString()
        {
            return UserId;
        }
    }
}
