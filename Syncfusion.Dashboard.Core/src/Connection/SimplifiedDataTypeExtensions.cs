/*
 * Maps between SimplifiedDataType and CLR types and classifies types: only Integer and Real count
 * as measures, and every other type is a dimension. ToType covers five simplified types and throws
 * for the rest. ToSimplified maps in the other direction, so a round trip is not exact; for
 * example, long maps to Real, and Real maps back to double.
 */
using System;

namespace Syncfusion.Dashboard.Core.Connection
{
    public static class SimplifiedDataTypeExtensions
    {
        public static bool IsMeasure(this SimplifiedDataType type)
        {
            switch (type)
            {
                case SimplifiedDataType.Integer:
                case SimplifiedDataType.Real:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDimension(this SimplifiedDataType type)
        {
            return !type.IsMeasure();
        }

        public static bool IsDate(this SimplifiedDataType type)
        {
            return type == SimplifiedDataType.Date;
        }

        public static Type ToType(this SimplifiedDataType type)
        {
            switch (type)
            {
                case SimplifiedDataType.Boolean:
                    return typeof(bool);
                case SimplifiedDataType.Date:
                    return typeof(DateTime);
                case SimplifiedDataType.Integer:
                    return typeof(int);
                case SimplifiedDataType.Real:
                    return typeof(double);
                case SimplifiedDataType.String:
                    return typeof(string);
                default:
                    // Byte, Time and UnSupport have no mapping and throw NotImplementedException.
                    throw new NotImplementedException();
            }
        }

        #region static

        /// <summary>
        /// Checks run in order and the first match wins. Each check asks whether the given type can
        /// accept the candidate, so typeof(object) already matches at the Boolean test and maps to
        /// Boolean, and typeof(int?) matches int and maps to Integer. A null type, and any type
        /// that matches nothing, falls back to String.
        /// </summary>
        public static SimplifiedDataType ToSimplified(this Type type)
        {
            if (type == null)
                return SimplifiedDataType.String;

            if (type.IsAssignableFrom(typeof(Boolean)))
                return SimplifiedDataType.Boolean;

            if (type.IsAssignableFrom(typeof(DateTime)))
                return SimplifiedDataType.Date;

            if (type.IsAssignableFrom(typeof(int)))
                return SimplifiedDataType.Integer;

            if (type.IsAssignableFrom(typeof(byte)))
                return SimplifiedDataType.Integer;

            if (type.IsAssignableFrom(typeof(sbyte)))
                return SimplifiedDataType.Integer;

            if (type.IsAssignableFrom(typeof(short)))
                return SimplifiedDataType.Integer;

            if (type.IsAssignableFrom(typeof(ushort)))
                return SimplifiedDataType.Integer;

            if (type.IsAssignableFrom(typeof(decimal)))
                return SimplifiedDataType.Real;

            if (type.IsAssignableFrom(typeof(double)))
                return SimplifiedDataType.Real;

            // The wider integer types long, uint and ulong map to Real, not Integer.
            if (type.IsAssignableFrom(typeof(long)))
                return SimplifiedDataType.Real;

            if (type.IsAssignableFrom(typeof(uint)))
                return SimplifiedDataType.Real;

            if (type.IsAssignableFrom(typeof(float)))
                return SimplifiedDataType.Real;

            if (type.IsAssignableFrom(typeof(ulong)))
                return SimplifiedDataType.Real;

            if (type.IsAssignableFrom(typeof(string)))
                return SimplifiedDataType.String;

            // Only byte arrays map to Byte; a single byte maps to Integer above.
            if (type.IsAssignableFrom(typeof(byte[])))
                return SimplifiedDataType.Byte;

            return SimplifiedDataType.String;
        }
        #endregion
    }
}
