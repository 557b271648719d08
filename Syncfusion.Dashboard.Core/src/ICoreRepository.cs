using Syncfusion.Dashboard.Core.Connection;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Saves and loads dashboards, templates and connection buffers.
    /// </summary>
    public interface ICoreRepository
    {
        string DashboardFileFilter { get; }

        string ItemTemplateFileFilter { get; }

        bool SaveTemplate(object savedObject, string filePath);

        T LoadTemplate<T>(string filePath, DashboardContainer dashboard) where T : class;

        bool Save(DashboardContainer savedObject, string filePath);

        /// <summary>
        /// Returns the serialized dashboard instead of writing it to a file.
        /// </summary>
        string Save(DashboardContainer saveObj);

        // Loads a dashboard
        DashboardContainer LoadDashboard(string filePath);

        /// <summary>
        /// Loads a dashboard from serialized text.
        /// </summary>
        DashboardContainer LoadDashboardFromString(string jsonString);

        // Saves a connection buffer together with the dashboard it belongs to
        bool Save(BufferUpdateManager savedObject, string filePath, DashboardContainer dashboard);

        // Loads a saved connection buffer
        BufferUpdateManager LoadBuffer(string filePath);

        // Loads a saved connection buffer as the dashboard's default connection
        BufferConnectionBase LoadBufferDefaultConnection(string filePath, DashboardContainer dashboard);
    }
}
