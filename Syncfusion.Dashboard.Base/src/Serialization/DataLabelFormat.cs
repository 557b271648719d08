/*
 * Data label contents, with Value as 0. Each Description attribute gives the member's display
 * text, for example "Value and Argument" for ValueAndArgument.
 */
using System.ComponentModel;
namespace Syncfusion.Dashboard.Base.Serialization
{
    public enum DataLabelFormat
    {
        [Description("Value")]
        Value,
        [Description("Percentage")]
        Percentage,
        [Description("Value and Percentage")]
        ValueAndPercentage,
        [Description("Value and Argument")]
        ValueAndArgument,
        [Description("Value, Argument and Percent")]
        ValueArgumentPercent,
        [Description("Argument and Percentage")]
        ArgumentAndPercentage
    }
}
