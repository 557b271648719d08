/*
 * Two Top-N modes whose Description attributes repeat their member names.
 */
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Data
{
    public enum TopNFilterMode
    {
        [Description("Hierarchical")]
        Hierarchical,
        [Description("Flat")]
        Flat
    }
}
