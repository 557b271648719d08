/*
 * Pairs the name of a master control with the filter actions it drives. FilterActions starts as an
 * empty list, so callers can add to it without creating one.
 */
using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    [Serializable]
    public class MasterSlaveFilterAction
    {
        private List<FilterAction> filterActions = new List<FilterAction>();
        public List<FilterAction> FilterActions
        {
            get
            {
                return filterActions;
            }

            set
            {
                filterActions = value;
            }
        }
        public string MasterControlName { get; set; }
    }
}
