namespace Syncfusion.Dashboard.Designer.Logger
{
    using System;
    using System.IO;
    using System.Reflection;

    /// <summary>
    /// How much the designer logs: errors only (Live) or also information and events (Dev).
    /// </summary>
    public enum LogMode
    {
        Live,
        Dev
    }

    /// <summary>
    /// Writes the designer's log lines to logs/designer.log under the application folder.
    /// </summary>
    public static class LogHandler
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// Gets or sets the log mode.
        /// </summary>
        public static LogMode LM { get; set; }

        /// <summary>
        /// Logs an error, with the exception's stack trace when asked.
        /// </summary>
        public static void LogError(string message, bool traceError = true, Exception e = null, MethodBase methodType = null)
        {
            Write("ERROR", message + (traceError && e != null ? Environment.NewLine + e.StackTrace : string.Empty), methodType);
        }

        /// <summary>
        /// Logs information (Dev mode only).
        /// </summary>
        public static void LogInfo(string message, MethodBase methodType = null, string optionalData = "")
        {
            if (LM == LogMode.Dev)
            {
                Write("INFO", string.IsNullOrEmpty(optionalData) ? message : message + " " + optionalData, methodType);
            }
        }

        /// <summary>
        /// Logs an event (Dev mode only).
        /// </summary>
        public static void LogEvent(string eventText)
        {
            if (LM == LogMode.Dev)
            {
                Write("EVENT", eventText, null);
            }
        }

        private static void Write(string level, string message, MethodBase methodType)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
            string source = methodType != null ? methodType.DeclaringType?.Name + "." + methodType.Name + ": " : string.Empty;
            lock (logLock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "designer.log"), string.Format("{0:u} {1} {2}{3}{4}", DateTime.UtcNow, level, source, message, Environment.NewLine));
            }
        }
    }
}
