/*
 * A string Value plus a flag saying whether it is variable.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public interface IValue
    {
        bool IsVariable { get; }

        string Value { get; }
    }
}
