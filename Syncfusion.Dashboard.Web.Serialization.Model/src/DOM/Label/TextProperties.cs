using System.Collections.Generic;

namespace Syncfusion.Dashboard.Web.Serialization.Model.DOM.Label
{
    /// <summary>
    /// TextProperties class.
    /// </summary>
    public class TextProperties
    {
        /// <summary>
        /// get and set Content.
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// get and set TextStyle.
        /// </summary>
        public TextStyleProperties TextStyle { get; set; }
    }

    /// <summary>
    /// TextCollectionProperties class.
    /// </summary>
    public class TextCollectionProperties
    {
         /// <summary>
        /// get and set Text.
        /// </summary>
        public List<TextProperties> Text { get; set; }
    }
}
