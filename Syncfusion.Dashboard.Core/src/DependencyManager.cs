using System.IO;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Properties;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Handles dependencies of items of the dashboard.
    /// </summary>
    public static class DependencyManager
    {
        /// <summary>
        /// Root folder under the application data path in which dependencies are stored.
        /// </summary>
        public static readonly string RootFolderPath = Path.Combine(ConfigFileResolver.ConfigInfo.AppDataPath ?? string.Empty, ApplicationSetting.AlpanaDashboardFolder);

        #region [Methods]

        /// <summary>
        /// Gets the path of a dependency given the DependencyInfo.
        /// </summary>
        /// <param name="dependency">DependencyInfo.</param>
        /// <returns>File path.</returns>
        public static string GetFilePath(DependencyInfo dependency)
        {
            if (dependency == null)
            {
                throw new DashboardParameterNullException(nameof(dependency));
            }

            if (!string.IsNullOrWhiteSpace(dependency.SourceFilePath))
            {
                if (File.Exists(dependency.SourceFilePath))
                {
                    return dependency.SourceFilePath;
                }
                else
                {
                    return Path.Combine(DependencyManager.RootFolderPath, ApplicationSetting.DepenciesFolder, dependency.TargetFolderPath ?? string.Empty, Path.GetFileName(dependency.SourceFilePath));
                }
            }

            return dependency.SourceFilePath;
        }

        /// <summary>
        /// Creates a dependency info from the source file path and target folder path.
        /// </summary>
        /// <param name="sourceFilePath">Source File path.</param>
        /// <param name="targetFolderPath">target folder path.</param>
        /// <returns>DependencyInfo.</returns>
        public static DependencyInfo BuildDependencyInfo(string sourceFilePath, string targetFolderPath)
        {
            return new DependencyInfo
            {
                SourceFilePath = sourceFilePath,
                TargetFolderPath = targetFolderPath
            };
        }

        #endregion [Methods]
    }
}
