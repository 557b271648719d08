/*
 * Parameter value sources; Literal is 0, the value of an unset mode.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum ParameterMode
    {
        Literal,
        List,
        DataColumn
    }
}
