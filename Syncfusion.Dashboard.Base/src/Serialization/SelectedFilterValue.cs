/*
 * Holds a filter selection on a column of a report: names, a value, point and series indices, a
 * standard date-time flag, and optional dimension, measure and date filters. Clone copies the
 * scalar values and clones each filter that is present, so the copy does not share filter objects
 * with the original.
 */
using System;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public class SelectedFilterValue : ICloneable
    {
        #region ICloneable Members

        public object Clone()
        {
            // Each non-null filter is cloned through its own Clone and cast with as. If that Clone
            // returned another type, the copy's property would be null. A null filter stays null
            // in the copy. A new property must be added here, or copies silently lose it.
            return new SelectedFilterValue
                                {
                                    UniqueColumnName = UniqueColumnName,
                                    ReportName = ReportName,
                                    DimensionFilterInfo =
                                        DimensionFilterInfo != null
                                            ? DimensionFilterInfo.Clone() as DimensionFilter
                                            : null,
                                    MeasureFilterInfo =
                                        MeasureFilterInfo != null
                                            ? MeasureFilterInfo.Clone() as MeasureFilters
                                            : null,
                                    DateFilterInfo =
                                        DateFilterInfo != null
                                            ? DateFilterInfo.Clone() as DateFilter
                                            : null,
                                    IsStdDateTime = IsStdDateTime,
                                    Name = Name,
                                    Value = Value,
                                    PointIndex = PointIndex,
                                    SeriesIndex = SeriesIndex
                                };
        }

        #endregion

        #region Public Properties

        public string UniqueColumnName { get; set; }
        public string Name { get; set; }
        public int PointIndex { get; set; }
        public int SeriesIndex { get; set; }
        public string Value { get; set; }
        public string ReportName { get; set; }

        public DimensionFilter DimensionFilterInfo { get; set; }
        public bool IsStdDateTime { get; set; }

        public MeasureFilters MeasureFilterInfo { get; set; }

        public DateFilter DateFilterInfo { get; set; }

        #endregion
    }
}
