/*
 * Maps a type-name string onto one of four SimplifiedDataType buckets by comparing its trimmed,
 * upper-cased form against fixed name constants; any name that is unmatched, null or empty becomes
 * String.
 */
using System;
using Syncfusion.Dashboard.Core.Exceptions;


namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Contains helper classes to support type conversion.
    /// </summary>
    public class DataTypeConversionHelper
    {
        #region [private definition]

        /// <summary>
        /// These constants are upper-case because the input is upper-cased before the switch, so a
        /// name added here in lower case would never match.
        /// </summary>
        private const string boolType = "BOOL";
        private const string byteType = "BYTE";
        private const string charType = "CHAR";
        private const string dateType = "DATETIME";
        private const string decimalType = "DECIMAL";
        private const string doubleType = "DOUBLE";
        private const string int16Type = "INT16";
        private const string int32Type = "INT32";
        private const string int64Type = "INT64";
        private const string sByteType = "SBYTE";
        private const string floatType = "FLOAT";
        private const string intType = "INT";
        private const string uIntType = "UINT";
        private const string longType = "LONG";
        private const string uLong = "ULONG";
        private const string shortType = "SHORT";
        private const string uShortType = "USHORT";
        private const string stringType = "STRING";

        #endregion

        #region [Method]        

        /// <summary>
        /// Converts the given data type to simplified data type.
        /// </summary>
        /// <param name="dataType">Data type.</param>
        /// <returns>Simplified data type.</returns>
        public static SimplifiedDataType ConvertIntoSimplifiedDataType(string dataType)
        {
            if (!string.IsNullOrEmpty(dataType))
            {
                // Upper-casing and trimming let padded or mixed-case input match, e.g. " int32 "
                // becomes "INT32" and yields Integer.
                switch (dataType.ToUpperInvariant().Trim())
                {
                    // Byte and signed-byte names go in the Boolean bucket alongside bool.
                    case boolType:
                    case byteType:
                    case sByteType:
                        return SimplifiedDataType.Boolean;
                    case dateType:
                        return SimplifiedDataType.Date;
                    // The bucket follows the name, not the width: "LONG" and "SHORT" give Real,
                    // while "INT64" and "INT16" give Integer.
                    case decimalType:
                    case doubleType:
                    case uLong:
                    case longType:
                    case shortType:
                    case uShortType:
                    case floatType:
                        return SimplifiedDataType.Real;
                    case int16Type:
                    case int32Type:
                    case int64Type:
                    case intType:
                    case uIntType:
                        return SimplifiedDataType.Integer;
                    // Names that no case lists, including "CHAR" and "STRING", reach this default
                    // and give String.
                    default:
                        return SimplifiedDataType.String;
                }
            }

            return SimplifiedDataType.String;
        }

        #endregion
    }
}
