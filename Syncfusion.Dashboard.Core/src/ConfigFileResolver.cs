/*
 * Supplies one lazily loaded ConfigFileClass for the process. The first read of ConfigInfo loads
 * Settings/DashboardConfiguration.xml next to the executing assembly and caches the result. If the
 * file is absent, unreadable or does not deserialize, it falls back to built-in defaults instead.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Syncfusion.Dashboard.Core
{
    public static class ConfigFileResolver
    {
        private static ConfigFileClass configInfo;
        public static ConfigFileClass ConfigInfo
        {
            get
            {
                // Once stored, the same instance is returned on every later read, so changes to
                // the file after that are not seen.
                return configInfo ?? (configInfo = LoadConfigurationFile());
            }
        }

        private static ConfigFileClass LoadConfigurationFile()
        {
            try
            {
                // CodeBase is a URI, so Uri.LocalPath turns it into a file system path before its
                // directory is taken.
                var path = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "Settings", "DashboardConfiguration.xml");
                if (File.Exists(path))
                {
                    var serializer = new XmlSerializer(typeof(ConfigFileClass));
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        var result = serializer.Deserialize(stream) as ConfigFileClass;
                        if (result != null)
                        {
                            return result;
                        }
                    }
                }
            }
            catch
            {
            }

            // Reached when the file is missing, deserialization yields null, or any exception is
            // thrown, since the empty catch swallows every error.
            return GetDefaultConfigurations();
         }

        private static ConfigFileClass GetDefaultConfigurations()
        {
            // Only these five properties are set; all others stay null.
            return new ConfigFileClass()
            {
                Organization = "Northwind Labs",
                AppName = "Alpana Designer",
                BufferConfigPath = string.Empty,
                PlugInFolderPath = string.Empty,
                Version = "3.1.0.1",
            };
        }
    }
}
