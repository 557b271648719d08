/*
 * One selected value: the column, value, filter type, name, standard date-time flag, and point and
 * series indices. Clone copies each of these seven properties one by one into a new instance. A
 * property added here must also be added to Clone, or copies will lose it.
 */
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class SelectedRowValue : ICloneable
    {
        #region Implementation

        #region Public Properties

        public string Column { get; set; }
        public string FilterType { get; set; }
        public bool IsStdDateTime { get; set; }
        public string Name { get; set; }
        public int PointIndex { get; set; }
        public int SeriesIndex { get; set; }
        public string Value { get; set; }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new SelectedRowValue
                        {
                            Column = Column,
                            Value = Value, 
                            Name = Name, 
                            IsStdDateTime = IsStdDateTime, 
                            FilterType = FilterType, 
                            PointIndex = PointIndex, 
                            SeriesIndex = SeriesIndex
                        };
        }

        #endregion

        #endregion
    }
}
