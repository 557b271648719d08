using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.DataSources;
using System.Linq;
using System.Web.Script.Serialization;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo
{
    /// <summary>
    /// Specifies KPI information
    /// </summary>
    public partial class KpiInformation
    {
        /// <summary>
        /// Specifies KpiInformation  constructor
        /// </summary>
        public KpiInformation()
        {
            // A parameterless instance starts with empty column infos, so ActualColumn and
            // TargetColumn are never null here.
            ActualColumn = new KpiColumnInfo();
            TargetColumn = new KpiColumnInfo();
        }

        /// <summary>
        /// Specifies KpiInformation  constructor
        /// </summary>
        /// <param name="actualColumn"></param>
        /// <param name="targetColumn"></param>
        public KpiInformation(KpiColumnInfo actualColumn, KpiColumnInfo targetColumn)
        {
            // A null argument leaves that column unset (null), unlike the parameterless
            // constructor; BuildKpiColumnField then throws when it reads UniqueColumnName.
            if (actualColumn != null)
            {
                ActualColumn = actualColumn;
            }

            if (targetColumn != null)
            {
                TargetColumn = targetColumn;
            }

        }
        /// <summary>
        /// Specifies actual column information
        /// </summary>
        public KpiColumnInfo ActualColumn { get; set; }

        /// <summary>
        /// Specifies target column information
        /// </summary>
        public KpiColumnInfo TargetColumn { get; set; }
        
        /// <summary>
        /// Specifies indication type
        /// </summary>
        [ScriptIgnore]
        public IndicationType IndicationEnum { get; set; }

        /// <summary>
        /// Specifies indication type string
        /// </summary>
        public string Indication
        {
            get
            {
                // The string form is what JavaScriptSerializer writes, because the enum property
                // carries ScriptIgnore.
                return IndicationEnum.ToString();
            }
            set
            {
                // Parsing is case-sensitive and throws on null or on a name not in IndicationType.
                IndicationEnum = (IndicationType) Enum.Parse(typeof (IndicationType), value);
            }
        }
        
        /// <summary>
        /// Specifies KPIdisplaytype
        /// </summary>
        [ScriptIgnore]
        public DisplayType KpiDisplayTypeEnum { get; set; }

        /// <summary>
        /// Specifies kpi display type
        /// </summary>
        public string KpiDisplayType
        {
            get
            {
                return KpiDisplayTypeEnum.ToString();
            }
            set
            {
                // Case-sensitive parse; an unknown or null display type name throws instead of
                // keeping the old value.
                KpiDisplayTypeEnum = (DisplayType) Enum.Parse(typeof (DisplayType), value);
            }
        }
        
        /// <summary>
        /// Specifies Kpi Calculation type
        /// </summary>
        [ScriptIgnore]
        public KpiCalculationType KpiCalculationTypeEnum { get; set; }

        /// <summary>
        /// Specifies Kpi calculation type
        /// </summary>
        public string KpiCalculationType
        {
            get
            {
                return KpiCalculationTypeEnum.ToString();
            }
            set
            {
                // Case-sensitive parse; BuildExpression switches on the enum set here.
                KpiCalculationTypeEnum = (KpiCalculationType) Enum.Parse(typeof (KpiCalculationType), value);
            }
        }

        /// <summary>
        /// Specifies whether to apply background
        /// </summary>
        public bool SetBackground { get; set; }

        /// <summary>
        /// Specifies display column name
        /// </summary>
        public string DisplayColumnName { get; set; }

        /// <summary>
        /// Specifies display expression
        /// </summary>
        public string DisplayExpression { get; set; }      

        /// <summary>
        /// Specifies Build  KPI Column Field
        /// </summary>
        /// <param name="dataSourceId"></param>
        /// <param name="baseUsedFields"></param>
        /// <param name="dashboard"></param>
        /// <returns></returns>
        public DataSourceExpressionField BuildKpiColumnField(string dataSourceId, IEnumerable<DataSourceField> baseUsedFields, DashboardContainer dashboard)
        {
            // First throws InvalidOperationException when no used field has the actual column's
            // unique name, so both KPI columns must appear in baseUsedFields.
            var valueField = baseUsedFields.First(f => f.UniqueColumnName == ActualColumn.UniqueColumnName);
            var targetField = baseUsedFields.First(f => f.UniqueColumnName == TargetColumn.UniqueColumnName);
            // The caption reads like "Sales Vs Target" and is formatted with the current culture.
            var displayText = string.Format(CultureInfo.CurrentCulture, "{0} Vs {1}", valueField.Name, targetField.Name);
            var dataSet = dashboard.DataSources?.Get(dataSourceId);
            var expression = BuildExpression(dataSourceId, KpiCalculationTypeEnum, valueField, targetField, dashboard);
            // The connection is matched by data source name, not id; when nothing matches,
            // connectionId is null.
            var connectionId = dashboard.Connections.FirstOrDefault(i => i.Name.Equals(dataSet?.Name))?.Id;
            // The built expression goes into the displayText parameter and the caption into
            // expressionName, so the argument order does not follow the parameter names.
            return BuildKPIExpressionString(expression, dataSourceId, baseUsedFields, dashboard, connectionId, displayText);
        }

        /// <summary>
        /// Build KPI ExpressionString
        /// </summary>
        /// <param name="displayText"></param>
        /// <param name="dataSourceId"></param>
        /// <param name="baseUsedFields"></param>
        /// <param name="dashboard"></param>
        /// <param name="connectionId"></param>
        /// <param name="expressionName"></param>
        /// <returns></returns>
        private DataSourceExpressionField BuildKPIExpressionString(string displayText, string dataSourceId, IEnumerable<DataSourceField> baseUsedFields, DashboardContainer dashboard , string connectionId, string expressionName)
        {
            // dataSet is null when DataSources is null or the id is unknown, and the
            // BuildExpression call below would then throw.
            var dataSet = dashboard.DataSources?.Get(dataSourceId);
            (dataSet?.Clone(false) as Syncfusion.Dashboard.Core.DataSources.DataSource)?.MainFilters?.Clear();
            // Connections are matched by Id here, after BuildKpiColumnField matched them by name.
            var connection = dashboard?.Connections?.FirstOrDefault(i => i.Id.Equals(connectionId));
            return dataSet.BuildExpression(connection, expressionName, displayText);
        }

        /// <summary>
        /// Build Expression
        /// </summary>
        /// <param name="dataSourceId"></param>
        /// <param name="valueType"></param>
        /// <param name="fValue"></param>
        /// <param name="fTarget"></param>
        /// <param name="dashboard"></param>
        /// <returns></returns>
        private string BuildExpression(string dataSourceId, KpiCalculationType valueType, DataSourceField fValue, DataSourceField fTarget, DashboardContainer dashboard)
        {
            // v and t are query-ready column references, spliced unchanged into the expression
            // text below.
            var v = GetQueryFieldString(fValue);
            var t = GetQueryFieldString(fTarget);

            switch (valueType)
            {
                case Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.KpiCalculationType.ActualValue:
                    return v;
                case Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.KpiCalculationType.AbsoluteVariation:
                    // Example: actual 120, target 100 gives 20; actual 80 gives -20.
                    return "(" + v + " - " + t + ")";
                case Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.KpiCalculationType.PercentageVariation:
                    // The sign factor is 1 only when actual exceeds target; equal values give -1.
                    var condition = "IF(" + v + "-" + t + " > 0,1,-1)";
                    var @else = "ABS((" + v + " / (" + t + ")) * 100)-100";
                    // Example: actual 120, target 100 gives (120 / 100 * 100 - 100) * 1 = 20;
                    // actual 80 gives (80 - 100) * -1 = 20, because ABS covers only the ratio. A
                    // zero target gives 0.
                    return "IF(" + t + "=0,0," + @else + ") * " + condition;
                case Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.KpiCalculationType.PercentageOfTarget:
                    var per = "IF(" + v + "-" + t + " > 0,1,-1)";
                    var perelse = "ABS((" + v + " / (" + t + ")) * 100)";
                    // Example: actual 120, target 100 gives 120; actual 80 gives -80. A zero
                    // target gives 100 with the sign applied.
                    return "IF(" + t + "=0,100," + perelse + ") * " + per;

                case Syncfusion.Dashboard.Web.Serialization.Model.DataSources.KpiInfo.KpiCalculationType.ValueAndPercentage:
                    var valPer = "IF(" + v + "-" + t + " > 0,1,-1)";
                    var valPerelse = "ABS(((" + v + "-" + t + ") / (" + t + ")) * 100)";
                    // Example: actual 80, target 100 gives ABS(-20 / 100 * 100) * -1 = -20. A zero
                    // target yields 100 with the sign applied, not a division.
                    return "IF(" + t + "=0,100," + valPerelse + ") * " + valPer;
                default:
                    // Any other calculation type falls back to the plain actual value, as
                    // ActualValue does.
                    return GetQueryFieldString(fValue);
            }

        }

        /// <summary>
        /// Get the field as expression text: [Name] for a column and (text) for an expression
        /// field, wrapped in the field's summary function when one is applied, as SUM([Sales]).
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        private string GetQueryFieldString(DataSourceField field)
        {
            var queryField = field.SourceQueryField;
            var text = queryField?.CustomExpression != null ? "(" + queryField.CustomExpression.DisplayText + ")" : "[" + field.Name + "]";
            var function = queryField?.Expression?.Expression as Syncfusion.Dashboard.Core.Connection.FunctionInfo;
            return function != null ? function.Type.ToString().ToUpperInvariant() + "(" + text + ")" : text;
        }
    }
}
