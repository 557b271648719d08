/*
 * Contract exposing a single read-only Tag string for connection parameters.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public interface IClienModeConnectionParameters
    {
        string Tag { get; }
    }
}
