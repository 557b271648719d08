/*
 * A tree node of name, data type and URL, stored in ConnectionSchema.LazyResults.
 */
namespace Syncfusion.Dashboard.Core.Connection
{
    public class TreeViewInfo
    {
        
        public string Name { get; set; }
        
        public string DataType { get; set; }
        
        public string Url { get; set; }
       
        
    }
}
