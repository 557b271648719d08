using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Represents a row of data in a <see cref="QueryResultTable"/>.
    /// </summary>
    #region Code

    public class QueryResultRow
    {

        #region Fields

        /// <summary>
        /// Rows belong to a single table, and column names and indexes are resolved against that
        /// table's current column list.
        /// </summary>
        private readonly QueryResultTable table;
        /// <summary>
        /// This array may be shorter than the column count. Reads past its end return null, and a
        /// write grows it.
        /// </summary>
        private object[] values;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a <see cref="QueryResultRow"/>.
        /// </summary>
        /// <param name="table">The table this DataRow object has a reference to.</param>
        public QueryResultRow(QueryResultTable table, params object[] row)
        {
            // The passed array is stored as is, not copied, so the caller and the row share the
            // same values.
            this.table = table;
            values = row;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the table this row is associated with.
        /// </summary>
        /// <value>The table this row is associated with.</value>
        public QueryResultTable Table
        {
            get { return table; }
        }

        /// <summary>
        /// Gets/sets the value at the specified index.
        /// </summary>
        /// <param name="index">The column index.</param>
        /// <returns>The value of the column.</returns>
        public object this[int index]
        {
            get
            {
                return GetValue(index);
            }
            set
            {
                SetValue(index, value);
            }
        }

        /// <summary>
        /// Gets/sets the value in the specified column.
        /// </summary>
        /// <param name="columnId">The column id.</param>
        /// <returns>The value of the column.</returns>
        public object this[string columnId]
        {
            get
            {
                return GetValue(columnId);
            }
            set
            {
                SetValue(columnId, value);
            }
        }

        /// <summary>
        /// Gets/sets the value in the specified column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>The value of the column.</returns>
        public object this[QueryResultColumn column]
        {
            get
            {
                return GetValue(column);
            }
            set
            {
                SetValue(column, value);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets all the columns in the row as an array.
        /// </summary>
        /// <returns>The array of the column values in the row.</returns>
        public object[] ItemArray()
        {
            // This is the live backing array, so writes through it change the row until SetValue
            // has to replace the array.
            return values;
        }

        /// <summary>
        /// Gets the column value with the specifie column name.
        /// </summary>
        /// <param name="columnId">The column name to look up.</param>
        /// <returns>The column value.</returns>
        public object GetValue(string columnId)
        {
            // Names are compared case-insensitively through ToUpperInvariant and the first match
            // wins. A null id matches a column whose name is null. No match gives null.
            var column = table.Columns.FirstOrDefault(c => c.ColumnName?.ToUpperInvariant() == columnId?.ToUpperInvariant());
            return GetValue(column);
        }

        /// <summary>
        /// Gets the column value with the specifie name.
        /// </summary>
        /// <param name="column">The column whose value should be returned.</param>
        /// <returns>The column value.</returns>
        public object GetValue(QueryResultColumn column)
        {
            if (column != null)
            {
                // The position comes from the table's current column order. A column not in this
                // table gives -1, and the row returns null.
                var columnIndex = table.Columns.ToList().IndexOf(column);
                if (columnIndex >= 0 && columnIndex < values.Length)
                {
                    return values[columnIndex];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the value in the specified column index.
        /// </summary>
        /// <param name="index">The column index whose value should be returned.</param>
        /// <returns>The column value.</returns>
        public object GetValue(int index)
        {
            // A null or short value array returns null instead of throwing.
            if (index >= 0 && index < (values?.Length ?? 0))
            {
                return values[index];
            }

            return null;
        }

        /// <summary>
        /// Sets the value in the specified column id.
        /// </summary>
        /// <param name="columnId">The column id.</param>
        /// <param name="value">The value of the column.</param>
        public void SetValue(string columnId, object value)
        {
            // This uses the same case-insensitive first-match lookup as GetValue. An unknown name
            // leaves the row unchanged.
            var column = table.Columns.FirstOrDefault(c => c.ColumnName?.ToUpperInvariant() == columnId?.ToUpperInvariant());
            SetValue(column, value);
        }

        /// <summary>
        /// Sets the value in the specified column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <param name="value">The value of the column.</param>
        public void SetValue(QueryResultColumn column, object value)
        {
            if (column != null)
            {
                var columnIndex = table.Columns.ToList().IndexOf(column);
                SetValue(columnIndex, value);
            }
        }

        /// <summary>
        /// Sets the value in the specified column index.
        /// </summary>
        /// <param name="index">The index of the column.</param>
        /// <param name="value">The value of the column.</param>
        public void SetValue(int index, object value)
        {
            // The bound is the table's column count, not the array length. Writes outside it are
            // ignored without an error.
            if (index >= 0 && index < (table?.Columns.Count ?? 0))
            {
                // The array is grown to the full column count. For example, 2 stored values, 5
                // columns and a write to index 3 give a 5-slot array with the 2 values copied and
                // the rest null.
                if (index >= (values?.Length ?? 0))
                {
                    var temp = new object[table.Columns.Count];
                    if (values != null)
                    {
                        for (var ix = 0; ix < values.Length; ix++)
                        {
                            temp[ix] = values[ix];
                        }
                    }
                    // After this swap, arrays handed out earlier by ItemArray no longer share
                    // values with the row.
                    values = temp;
                }
                values[index] = value;
            }
        }

        /// <summary>
        /// Makes a dictionary from all the columns in this row.
        /// </summary>
        /// <param name="dateFormat">The date format to be used when converting a date value column.</param>
        /// <returns>Returns a <see cref="IDictionary" /> of all the columns keyed on their unqualified column name.</returns>
        public Dictionary<string, object> ToDictionary(string dateFormat = null)
        {
            if (table == null)
            {
                return null;
            }

            var result = new Dictionary<string, object>();
            foreach (var column in table.Columns)
            {
                var value = GetValue(column);

                // Without a format, the current culture decides the text. Otherwise the format
                // string goes to DateTime.ToString.
                if (value is DateTime) //All DateTime values will be parsed as a string values
                {
                    var dateTimeValue = (DateTime)value;
                    if (string.IsNullOrWhiteSpace(dateFormat))
                    {
                        value = dateTimeValue.ToString(CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        value = dateTimeValue.ToString(dateFormat);
                    }
                }
                else if (value is byte[])
                {
                    // Bytes become hyphen-separated hex. For example, {0x0A, 0xFF} gives "0A-FF".
                    value = BitConverter.ToString((byte[])value);
                }

                // Keys are the exact column names. Every column gets an entry, with null where the
                // row has no value.
                result[column.ColumnName] = value;
            }

            return result;
        }

        /// <summary>
        /// Converts null and blank values according to columns' DataType.
        /// </summary>
        /// <param name="requiredDSFields">the list of requested datasourcefields for the QueryResult</param>
        public void ConvertNullAndBlanks(List<DataSourceField> requiredDSFields)
        {
            var temptable = this.table;
            if (temptable == null)
            {
                return;
            }
            temptable.Columns.ToList().ForEach(column =>
            {
                var value = this.GetValue(column);
                // A field that is missing from requiredDSFields also fails both DesiredType
                // checks, so its DBNull becomes "(Null)".
                if (value is DBNull)
                {
                    //Integer and Real desired fields are not converted to '(Null)'.
                    if (requiredDSFields.ToList()?.FirstOrDefault(i => i.UniqueColumnName == column.FieldId)?.DesiredType != SimplifiedDataType.Integer &&
                        requiredDSFields.ToList()?.FirstOrDefault(i => i.UniqueColumnName == column.FieldId)?.DesiredType != SimplifiedDataType.Real)
                    {
                        this.SetValue(column, "(Null)");
                        // Returning here keeps "(Null)" from also going through the blank check.
                        return;
                    }
                }

                // DBNull left in Integer or Real fields has an empty ToString, so it ends up as
                // "(Blanks)", as do empty strings.
                if (string.IsNullOrEmpty(value?.ToString()))
                {
                    this.SetValue(column, "(Blanks)");
                }
            });
        }

        #endregion
    }
    #endregion
}
