namespace Syncfusion.Dashboard.Core.DataSources
{
    using System;

    using Syncfusion.Dashboard.Core.Connection;

    public class ParameterColumnItem : IItem
    {
        #region Properties

        public FunctionType DateFormat
        {
            get;
            set;
        }
        public FunctionType SummaryType
        {
            get;
            set;
        }

        public string ColumnName
        {
            get;
            set;
        }

        public FunctionType ColumnType
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the match text.
        /// </summary>
        public string MatchText
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the data source identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get;
            set;
        }
        #endregion

        public IItem Clone(bool newId = false)
        {
            // Cloning is not supported, and every call throws.
            throw new NotSupportedException();
        }

        public ParameterColumnItem(DashboardContainer dashboard)
        {
            // A null dashboard is rejected when the object is built.
            this.Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));

        }

        public DashboardContainer Dashboard { get; set; }
    }
}
