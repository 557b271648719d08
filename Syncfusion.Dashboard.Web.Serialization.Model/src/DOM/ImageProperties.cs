using Syncfusion.Dashboard.Web.Serialization.Model.DOM.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM
{
    /// <summary>
    /// ImageProperties class.
    /// </summary>
    public class ImageProperties : WidgetProperties
    {

        #region Properties

        /// <summary>
        /// get and set ImageName.
        /// </summary>
        public string ImageName { get; set; }

        /// <summary>
        /// get and set ImagePath.
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// get and set IsInPackage.
        /// </summary>
        public bool IsInPackage { get; set; }

        /// <summary>
        /// get and set Stretch.
        /// </summary>
        public string Stretch { get; set; }

        /// <summary>
        /// get and set BindDataIsChecked.
        /// </summary>
        public bool BindDataIsChecked { get; set; }

        /// <summary>
        /// get and set IsURL.
        /// </summary>
        public bool IsURL { get; set; }

        /// <summary>
        /// get and set URLPattern.
        /// </summary>
        public string URLPattern { get; set; }

        /// <summary>
        /// get and set IsImageExist.
        /// </summary>
        public bool IsImageExist { get; set; }

        /// <summary>
        /// get and set UrlLink.
        /// </summary>
        public UrlLink UrlLink { get; set; }

        /// <summary>
        /// get and set ImageUrl.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// get and set ImageSource.
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// IgnoreFilterActions.
        /// </summary>
        public bool IgnoreFilterActions { get; set; }


        /// <summary>
        /// get and set EnableImageExport.
        /// </summary>
        public bool EnableImageExport { get; set; }


        /// <summary>
        /// get and set EnablePdfExport.
        /// </summary>
        public bool EnablePdfExport { get; set; }
        #endregion
    }
}
