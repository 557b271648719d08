namespace Syncfusion.Dashboard.Core.DataSources
{
    using System.Linq;

    /// <summary>
    /// Object used for DataSource view table representation. 
    /// </summary>
    public class DataSourceViewTable : DataSourceTable
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSourceViewTable"/> class.
        /// </summary>
        /// <param name="id">The table identifier.</param>
        public DataSourceViewTable(string id) : base(id)
        {
        }

        /// <summary>
        /// Leaves Id unset. Clone assigns it afterwards.
        /// </summary>
        public DataSourceViewTable()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Copies to DataSourceTable.
        /// </summary>
        /// <returns></returns>
        public override DataSourceTable Clone()
        {
            // Bounds is copied value by value because its setter is private to DataSourceTable.
            var table = new DataSourceViewTable
            {
                Id = this.Id,
                Name = this.Name,
                Schema = this.Schema,
                ConnectionId = this.ConnectionId
            };
            // Each field goes through its own Clone, so the copy gets new field objects.
            table.Fields.AddRange(this.Fields?.Select(f => f.Clone()).ToList());
            table.Bounds.X = this.Bounds.X;
            table.Bounds.Y = this.Bounds.Y;
            table.Bounds.Width = this.Bounds.Width;
            table.Bounds.Height = this.Bounds.Height;
            return table;
        }

        #endregion
    }
}
