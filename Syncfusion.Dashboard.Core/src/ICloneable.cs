/*
 * Generic clone contract returning the same reference type T.
 */
namespace Syncfusion.Dashboard.Core
{
    public interface ICloneable<T> where T:class
    {
        T Clone();
    }
}
