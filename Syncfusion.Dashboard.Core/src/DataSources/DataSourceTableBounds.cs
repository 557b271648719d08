namespace Syncfusion.Dashboard.Core.DataSources
{
    /// <summary>
    /// Used to keep track of the DataSource table bounds.
    /// </summary>
    public class DataSourceTableBounds : ICloneable<DataSourceTableBounds>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>
        /// The x.
        /// </value>
        public double X
        {
            // Position and size on the design canvas are stored as given, with no range check.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>
        /// The y.
        /// </value>
        public double Y
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        public double Width
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        public double Height
        {
            get;
            set;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies to DataSourceTableBounds.
        /// </summary>
        /// <returns></returns>
        public DataSourceTableBounds Clone()
        {
            // A new instance, so a copied table can be moved or resized without changing the
            // original.
            return new DataSourceTableBounds
            {
                X = this.X,
                Y = this.Y,
                Width = this.Width,
                Height = this.Height
            };
        }

        #endregion
    }

}
