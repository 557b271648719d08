/*
 * Pairs a column's old key and unique name with its new ones.
 */
namespace Syncfusion.Dashboard.Base.Serialization
{
    public class ModifiedColumns
    {
        public string NewKey { get; set; }
        public string NewUniqueName { get; set; }
        public string OldKey { get; set; }
        public string OldUniqueName { get; set; }
    }
}
