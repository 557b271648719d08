using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label
{
    /// <summary>
    /// LineProperties class.
    /// </summary>
    public class LineProperties
    {
        /// <summary>
        /// get and set TextCollections.
        /// </summary>
        public List<TextCollectionProperties> TextCollections { get; set; }

        /// <summary>
        /// get and set LineStyleProperties.
        /// </summary>
        public LineStyleProperties LineStyleProperties { get; set; }
    }

    /// <summary>
    /// LineStyleProperties class.
    /// </summary>
    public class LineStyleProperties
    {
        /// <summary>
        /// get and set LineTextAlignment.
        /// </summary>
        public string LineTextAlignment { get; set; }
    }
}
