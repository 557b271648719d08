/*
 * Four parameter data types; String is 0, the value of an unset type.
 */
using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DashboardParameterDataType
    {
        String,
        Number,
        Date,
        Boolean
    }
}
