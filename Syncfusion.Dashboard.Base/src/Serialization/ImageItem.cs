namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Image widget. ImagePath, ImageUrl, URLPattern and ImageSource are independent stored values.
    /// This model does not choose between them, and it does not keep IsURL, IsInPackage or
    /// IsImageExist consistent with them. The export flags default to false.
    /// </summary>
    public class ImageItem:DashboardItem
    {
        /// <summary>
        /// Gets or sets the image name
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// Gets or sets the image path
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// Gets or sets whether the image is a part of the a package
        /// </summary>
        public bool IsInPackage { get; set; }

        /// <summary>
        /// Gets or sets the stretch of the image
        /// </summary>
        public string Stretch { get; set; }

        /// <summary>
        /// Gets or sets whether the binding to URL should be enabled or not
        /// </summary>
         public bool BindDataIsChecked { get; set; }

        /// <summary>
        /// Gets or sets whether the image is URL or not
        /// </summary>
         public bool IsURL { get; set; }

        /// <summary>
        /// Gets or sets the value of the URL Pattern
        /// </summary>
         public string URLPattern { get; set; }

        /// <summary>
        /// Gets or sets the value of whether the image exists or not
        /// </summary>
        public bool IsImageExist { get; set; }

        /// <summary>
        /// Gets or sets the image URL
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the image as string
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Gets or sets weather image to respect filter
        /// </summary>
        public bool IgnoreFilter { get; set; }

        /// <summary>
        /// Gets or sets weather image can be exported to pdf
        /// </summary>
        public bool ExporttoPdf { get; set; }

        /// <summary>
        /// Gets or sets weather image can be exported to image
        /// </summary>
        public bool ExporttoImage { get; set; }
    }
}
