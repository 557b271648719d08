namespace Syncfusion.Dashboard.CoreHelpers.Widget
{
    using System.Collections.Generic;
    using Core;
    using Core.Connection;
    using Core.DataSources;
    using Web.Serialization.Model.DataSources;
    using Web.Serialization.Model.DOM.Common;
    using DataSource = Syncfusion.Dashboard.Core.DataSources.DataSource;

    /// <summary>
    ///  It provides the data object for a widget.
    /// </summary>
    public interface IWidgetDataProvider
    {
        /// <summary>
        /// Gets the Data for widget
        /// </summary>
        /// <param name="queryOperationResult">QueryResultTable</param>
        /// <param name="fields">DataSourceField</param>
        /// <param name="columnBindings">columnBindings</param>
        /// <param name="widgetInfo">widget info</param>
        /// <param name="requiredDS">Required Data Source</param>
        /// <param name="DashboardObject">Dashboard Object</param>
        /// <param name="additionalColumn">Additional Column</param>
        /// <returns>return collection</returns>
        object GetWidgetData(
            QueryResultTable queryOperationResult,
            Dictionary<string, string> columnBindings,
            List<WidgetInfo> widgetInfo, List<DataSourceField> fields, DataSource requiredDS, DashboardContainer DashboardObject, Dictionary<string, object> additionalColumn = null);
    }
}
