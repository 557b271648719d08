/*
 * Date filter options numbered 0 to 2; Range is 0 and the default, then StartDate and EndDate.
 */
using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.FilterInfos
{
    public enum DateFormatOption
    {
        Range,
        StartDate,
        EndDate
    }
}
