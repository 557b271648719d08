/*
 * Coarse data types, of which only Integer and Real count as measures.
 */
using System;

namespace Syncfusion.Dashboard.Core
{
    public enum SimplifiedDataType
    {
        Boolean,

        Integer,

        Real,

        Date,

        String,

        Byte,

        Time,

        UnSupport
    }
}
