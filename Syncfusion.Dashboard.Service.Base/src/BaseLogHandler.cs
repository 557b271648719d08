using System;
using System.Reflection;
using Syncfusion.Dashboard.Designer.Logger;

namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    ///     This class logs all Exceptions and Information About the Application LogHandler
    /// </summary>
    /// <example>
    /// <code>
    /// LogHandler.LogError("This is a sample log message");
    /// </code>
    /// </example>
    public static class BaseLogHandler
    {
        #region public methods

        /// <summary>
        /// Logs the error.
        /// </summary>
        /// <param name="message">Message to Log</param>
        /// <param name="TraceError">To Get the Stack Trace</param>
        /// <param name="e">Exception To Log</param>
        /// <param name="methodType">Method Name to Log</param>
        public static void LogError(string message, bool TraceError = true, Exception e = null, MethodBase methodType = null)
        {
            // All logging calls forward unchanged to LogHandler; this class adds no behaviour of
            // its own.
            LogHandler.LogError(message, TraceError, e, methodType);
        }

        /// <summary>
        /// Logs the information.
        /// </summary>
        /// <param name="message">Message as a String</param>
        /// <param name="methodType">Method Type</param>
        /// <param name="optionalData">Optional Parameter</param>
        public static void LogInfo(string message, MethodBase methodType = null, string optionalData = "")
        {
            LogHandler.LogInfo(message, methodType, optionalData);
        }

        /// <summary>
        /// Logs the event.
        /// </summary>
        /// <param name="Event">Event toe Log in Log File</param>
        public static void LogEvent(string Event)
        {
            LogHandler.LogEvent(Event);
        }

        /// <summary>
        /// Sets the log mode.
        /// </summary>
        /// <param name="mode">Mode to Log</param>
        public static void SetLogMode(string mode)
        {
            // The match is exact and case-sensitive; any other value, including null, leaves the
            // current log mode unchanged.
            if (string.Equals(mode,"Live"))
            {
                LogHandler.LM = LogMode.Live;
            }
            else if (string.Equals(mode, "Development"))
            {
                LogHandler.LM = LogMode.Dev;
            }
        }

        #endregion
    }
}
