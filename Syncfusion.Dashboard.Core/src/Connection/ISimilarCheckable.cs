/*
 * Equality-like check that DataTypeInfo and QueryTable implement through IsSame.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public interface ISimilarCheckable<T>
    {
        bool IsSame(T element);
    }
}
