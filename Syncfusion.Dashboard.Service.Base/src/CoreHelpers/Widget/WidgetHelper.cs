namespace Syncfusion.Dashboard.Service.Base.CoreHelpers.Widget
{
    using System.Collections.Generic;
    using System.Linq;
    using Core.Connection;
    using Core.DataSources;
    using Core;
    using Web.Serialization.Helpers;
    using Web.Serialization.Model.DataSources;
    using Web.Serialization.Model.DataSources.Common;
    using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;

    /// <summary>
    /// This class provides helper methods for other classes.
    /// </summary>
    public class WidgetHelper
    {
        /// <summary>
        /// Gets minimum and maximum value for range Filter.
        /// </summary>
        /// <param name="requiredDS"> Datasource</param>
        /// <param name="fields">DataSourceField</param>
        /// <param name="DashboardObject">DashboardObject</param>
        /// <returns>Query result object</returns>
        public static Dictionary<string, string> GetMinMaxValue(DataSource requiredDS, FieldInfo fields, DashboardContainer DashboardObject)
        {
            // Runs two aggregate queries, one for Min and one for Max; either value is null when
            // the field is in no table or expression.
            return new Dictionary<string, string>() { { "Min", GetValues(FunctionType.MIN, requiredDS, fields, DashboardObject) }, { "Max", GetValues(FunctionType.MAX, requiredDS, fields, DashboardObject) } };
        }

        private static string GetValues(FunctionType functionType, DataSource requiredDS, FieldInfo fields, DashboardContainer DashboardObject)
        {
            DataSourceField updatedField = null;
            foreach (DataSourceTable table in requiredDS.Tables)
            {
                // Table fields are cloned so the filter and expression set below do not change the
                // data source's own field; expression fields found next are cloned likewise.
                updatedField = table.Fields.Where(i => i.Name.Equals(fields.Name)).FirstOrDefault()?.Clone();
                if (updatedField == null)
                {
                    // Within each table, calculated expressions of the data source are tried when
                    // the table has no field of that name.
                    updatedField = requiredDS.Expressions.Where(i => i.Name.Equals(fields.Name)).FirstOrDefault()?.Clone();
                }

                if (updatedField != null)
                {
                    if (fields.FilterInfo != null)
                    {
                        // The widget's filter on this field is applied so the range reflects the
                        // filtered data.
                        updatedField.SourceQueryField.Filter = new DataFetchHelper(DashboardObject).BuildDimenstionFilter(updatedField, fields);
                    }

                    var dsField = new List<DataSourceField>();
                    var aggregationInfo = updatedField.BuildAggregateFunction(functionType).Expression as OneArgFunctionInfo;
                    updatedField.SourceQueryField.Expression = aggregationInfo.ToExpressionField();
                    dsField.Add(updatedField);
                    // Blocks on the async query by reading Result; the first cell of the first row
                    // is the aggregate, and an empty result throws here.
                    return requiredDS.GetDataTableAsync(dsField, int.MaxValue, 0, null).Result.Result.Data.Rows.FirstOrDefault().ItemArray()[0].ToString();
                }
            }

            return null;
        }
    }
}
