/*
 * Field categories numbered 0 to 4; Measures is 0 and the default, and NamedSet is 4.
 */
using System;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common
{
    public enum FieldType
    {
        Measures,
        Dimensions,
        DateTime,
        Expression,
        NamedSet
    }
}
