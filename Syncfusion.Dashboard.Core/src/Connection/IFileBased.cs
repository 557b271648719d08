/*
 * Marks a type backed by a file, exposing its FileProperties read-only.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public interface IFileBased
    {
        FileProperties FileProperties { get; }
    }
}
