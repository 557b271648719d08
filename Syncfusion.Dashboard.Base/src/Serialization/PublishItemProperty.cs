namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the PublishItemProperty class.
    /// </summary>
    public class PublishItemProperty
    {
        /// <summary>
        /// Gets or sets the CategoryName
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// Gets or sets the Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the Title
        /// </summary>
        public string Title { get; set; }
    }
}
