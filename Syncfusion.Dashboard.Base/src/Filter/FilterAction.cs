using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// One master-slave filter action: the slaves a master widget filters and the column pairs it
    /// filters them by. The lists start empty.
    /// </summary>
    [Serializable]
    public class FilterAction
    {
        private List<FilterShell> filterCases = new List<FilterShell>();
        private List<string> slaves = new List<string>();

        public string FilterActionName { get; set; }

        public List<FilterShell> FilterCases
        {
            get { return filterCases; }
            set { filterCases = value; }
        }

        public List<string> Slaves
        {
            get { return slaves; }
            set { slaves = value; }
        }

        public bool IsFilterCasesCustomized { get; set; }
    }
}
