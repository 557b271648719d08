/*
 * Implemented by items that can report what they depend on.
 */
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Core
{
    public interface IDependent
    {
        IEnumerable<DependencyInfo> GetDependencies();
    }
}
