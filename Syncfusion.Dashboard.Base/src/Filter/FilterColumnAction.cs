/*
 * Column filter actions; Include is 0, the unset value, and NoFilter comes last.
 */
using System;

namespace Syncfusion.Dashboard.Base.Filter
{
    public enum FilterColumnAction
    {
        Include,
        Exclude,
        Single,
        Range,
        Like,
        Custom,
        Relative,
        NoFilter
    }   
}
