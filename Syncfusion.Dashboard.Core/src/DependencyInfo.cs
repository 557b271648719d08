/*
 * Pairs a dependent file's source path with its target subfolder.
 */
namespace Syncfusion.Dashboard.Core
{
    public class DependencyInfo
    {
        public string SourceFilePath { get; set; }
        public string TargetFolderPath { get; set; }
    }
}
