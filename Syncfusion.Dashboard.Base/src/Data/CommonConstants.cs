using System;
using System.Linq;

namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    ///     Contains constants related to server and client.
    /// </summary>
    public sealed class CommonConstants
    {
        /// <summary>
        /// DEL characters (U+007F) around the word are unlikely to occur in real data, which helps
        /// the marker stand out from ordinary values.
        /// </summary>
        private static string dashboardConstString = "\u007FUserFilter\u007F";

        private CommonConstants()
        {
        }

        /// <summary>
        /// Gets and sets the constants related to dashboard.
        /// </summary>
        public static string DashboardConstString
        {
            get { return dashboardConstString; }
            // This mutable static is shared across the whole process, so changing it affects every
            // caller.
            set { dashboardConstString = value; }
        }
        /// <summary>
        /// Retrun boolean value based on where the type is numeric or string values
        /// </summary>
        public static bool IsNumeric(Type col)
        {
            if (col == null)
            {
                return false;
            }
            // Only exact primitive numeric types count. Nullable forms such as int? return false,
            // and so do char and bool.
            return (new[] { typeof(byte), typeof(decimal), typeof(double), typeof(short), typeof(int), typeof(long), typeof(sbyte), typeof(float), typeof(ushort), typeof(uint), typeof(ulong) }).Contains(col);
        }

        public const string Max = "Max";

        public const string Min = "Min";
    }
}
