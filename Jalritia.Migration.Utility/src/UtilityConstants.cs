/*
 * Holds the dashboard and data source file extensions, without a leading dot.
 */
namespace Jalritia.Migration.Utility
{
    public static class UtilityConstants
    {
        public const string DashboardExtn = "sydx";
        public const string DataSourceExtn = "syds";
    }
}
