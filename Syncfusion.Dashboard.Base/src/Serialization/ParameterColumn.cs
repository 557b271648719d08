/*
 * Groups parameter column items under a data source and its unique name. Columns starts empty, so
 * items can be added directly.
 */
using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    [Serializable]
    public class ParameterColumn
    {
        private List<ParameterColumnItem> columns = new List<ParameterColumnItem>();
        public List<ParameterColumnItem> Columns
        {
            get
            {
                return columns;
            }
            set
            {
                columns = value;
            }
        }
        public string DataSource { get; set; }
        public string UniqueDataSourceName { get; set; }
    }
}
