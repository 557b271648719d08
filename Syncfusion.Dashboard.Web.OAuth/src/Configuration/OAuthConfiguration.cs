/*
 * Keeps one process-wide list of OAuth provider settings in a static field, reading it from and
 * writing it to OAuthConfiguration.json inside a given directory with Json.NET. Both methods throw
 * an IOException for a blank or nonexistent directory before touching the file. Loading replaces
 * the whole list with the parsed one. Saving writes the current list as indented JSON under a
 * lock.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace Syncfusion.Dashboard.Web.OAuth.Configuration
{
    public class OAuthConfiguration
    {
        public static List<OAuthConfigurationModel> Configuration = new List<OAuthConfigurationModel>();

        /// <summary>
        /// Taken only by SaveConfigurationToFile, so two concurrent saves write the file one after
        /// the other.
        /// </summary>
        private static object locker = new object();

        internal const string ConfigurationFileName = "OAuthConfiguration.json";

        public static void LoadConfiguration(string filePath)
        {
            if(string.IsNullOrWhiteSpace(filePath) || !Directory.Exists(filePath))
            {
                throw new IOException("Invalid File Path");
            }
            try
            {
                var readJson = File.ReadAllText(Path.Combine(filePath, ConfigurationFileName));

                // The field gets a new reference rather than being merged, so readers holding the
                // old list keep seeing the old entries.
                Configuration = JsonConvert.DeserializeObject<List<OAuthConfigurationModel>>(readJson);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void SaveConfigurationToFile(string filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !Directory.Exists(filePath))
            {
                throw new IOException("Invalid File Path");
            }

            lock (locker)
            {
                try
                {
                    var jsonContents = JsonConvert.SerializeObject(Configuration, Formatting.Indented);

                    // WriteAllText creates or overwrites the file, so it ends up holding exactly
                    // the list as it stood when serialized.
                    File.WriteAllText(Path.Combine(filePath, ConfigurationFileName), jsonContents);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
