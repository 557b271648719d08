/*
 * Pairs a simplified data type with the connection's own type string. It can be built implicitly
 * from a SimplifiedDataType, or from a CLR Type through ToSimplified. IsSame treats two infos as
 * equal only when both parts match, and Clone copies both parts into a new instance.
 */
using Syncfusion.Dashboard.Core;
using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    public class DataTypeInfo : ISimilarCheckable<DataTypeInfo>
    {
        #region ctor

        public DataTypeInfo()
        {
        }

        public DataTypeInfo(SimplifiedDataType type, string connectionTypeString)
        {
            this.Type = type;
            this.ConnectionTypeString = connectionTypeString;
        }

        #endregion

        #region Properties

        public SimplifiedDataType Type { get; set; }

        public string ConnectionTypeString { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Lets a bare SimplifiedDataType be used wherever a DataTypeInfo is expected;
        /// ConnectionTypeString stays null.
        /// </summary>
        public static implicit operator DataTypeInfo(SimplifiedDataType type)
        {
            return new DataTypeInfo()
            {
                Type = type
            };
        }

        #region static

        /// <summary>
        /// Boolean returns the integer 0, not false. Date returns the current local time, so two
        /// calls give different values. Byte, Time and UnSupport fall through to null.
        /// </summary>
        public static object GetDefaultValue(SimplifiedDataType type)
        {
            switch (type)
            {
                case SimplifiedDataType.Boolean:
                case SimplifiedDataType.Integer:
                    return 0;
                case SimplifiedDataType.Real:
                    return 0D;
                case SimplifiedDataType.String:
                    return string.Empty;
                case SimplifiedDataType.Date:
                    return DateTime.Now;
                default:
                    return null;
            }
        }

        public static DataTypeInfo FromType(Type t)
        {
            return t.ToSimplified();
        }

        #endregion
        #endregion

        public DataTypeInfo Clone()
        {
            return new DataTypeInfo()
            {
                Type = this.Type,
                ConnectionTypeString = this.ConnectionTypeString
            };
        }

        public bool IsSame(DataTypeInfo type)
        {
            // Returns true at once when both refer to the same instance.
            if (this == type)
            {
                return true;
            }

            if (type == null)
            {
                return false;
            }

            return this.Type == type.Type && this.ConnectionTypeString == type.ConnectionTypeString;
        }
    }
}
