namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Defines the <see cref="BindingDetail" />
    /// </summary>
    public class BindingDetail
    {
        /// <summary>
        /// Gets or sets the SourceColumnName
        /// </summary>
        public string SourceColumnName { get; set; }

        /// <summary>
        /// Gets or sets the SourceControlName
        /// </summary>
        public string SourceControlName { get; set; }

        /// <summary>
        /// Gets or sets the SourceDetail
        /// </summary>
        public Source SourceDetail { get; set; }

        /// <summary>
        /// Gets or sets the TargetColumnName
        /// </summary>
        public string TargetColumnName { get; set; }

        /// <summary>
        /// Gets or sets the TargetColumnUniqueName
        /// </summary>
        public string TargetColumnUniqueName { get; set; }

        /// <summary>
        /// Gets or sets the TargetDetail
        /// </summary>
        public Target TargetDetail { get; set; }

        /// <summary>
        /// The Clone
        /// </summary>
        /// <returns>The <see cref="object"/></returns>
        public object Clone()
        {
            // SourceDetail, TargetDetail and the four column and control
            // name properties are carried over to the new instance.
            return new BindingDetail()
            {
                SourceColumnName = this.SourceColumnName,
                SourceControlName = this.SourceControlName,
                SourceDetail = this.SourceDetail,
                TargetColumnName = this.TargetColumnName,
                TargetColumnUniqueName = this.TargetColumnUniqueName,
                TargetDetail = this.TargetDetail
            };
        }
    }
}
