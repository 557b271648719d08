/*
 * Describes one parameter column: its name, field type, date format, match text and measure
 * summary type. Both property setters normalize legacy input. DateFormat rewrites the WeekofYear
 * and WeekofMonth spellings to WeekOfYear and WeekOfMonth. MeasureSumaryType passes any value
 * other than NotAssigned on to MeasureSummaryType and is never written back out. ToString returns
 * ColumnName.
 */
using System;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Data;

namespace Syncfusion.Dashboard.Base.Serialization
{
    [Serializable]
    public class ParameterColumnItem
    {
        /// <summary>
        /// Year is the default when no format is assigned.
        /// </summary>
        private DateTimeFormat dateFormat = DateTimeFormat.Year;
        private SummaryType measureSumaryType;
        private SummaryType measureSummaryType;

        public string ColumnName { get; set; }
        public FieldType ColumnType { get; set; }
        public DateTimeFormat DateFormat
        {
            get
            {
                return dateFormat;
            }

            set
            {
                dateFormat = value;
                // The stored value is replaced after assignment, so setting WeekofMonth makes the
                // getter return WeekOfMonth. Those two spellings are never read back.
                switch (dateFormat)
                {
                    case DateTimeFormat.WeekofYear:
                        dateFormat = DateTimeFormat.WeekOfYear;
                        break;

                    case DateTimeFormat.WeekofMonth:
                        dateFormat = DateTimeFormat.WeekOfMonth;
                        break;
                }
            }
        }
        public string MatchText { get; set; }

        public SummaryType MeasureSumaryType
        {
            get
            {
                return measureSumaryType;
            }

            set
            {
                measureSumaryType = value;
                // NotAssigned is ignored, so it cannot clear a summary type that is already set.
                // If both properties are assigned, whichever is set last decides
                // MeasureSummaryType.
                if (measureSumaryType != SummaryType.NotAssigned)
                {
                    measureSummaryType = measureSumaryType;
                }
            }
        }

        public SummaryType MeasureSummaryType
        {
            get
            {
                return measureSummaryType;
            }

            set
            {
                measureSummaryType = value;
            }
        }

        public override string ToString()
        {
            return ColumnName;
        }

        /// <summary>
        /// Keeps the misspelled alias out of XML, so saved output carries only MeasureSummaryType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeMeasureSumaryType()
        {
            return false;
        }
    }
}
