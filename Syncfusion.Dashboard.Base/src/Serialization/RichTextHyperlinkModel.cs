using System.ComponentModel;
using System.Linq;
namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the Richtext Hyperlink's model
    /// </summary>
    public class RichTextHyperlinkModel
    {
        /// <summary>
        /// Older names: URL forwards into NavigateUrl and IsUnderScore into IsUnderlined. Neither
        /// old name is written back.
        /// </summary>
        private string tempUrl;
        private bool isUnderScore;
        /// <summary>
        /// Gets or Sets the alias of the hyperlink
        /// </summary>
        public string Alias { get; set;} 

        /// <summary>
        /// Gets or Sets the color of the text
        /// </summary>
        public string Color { get; set; }
        
        /// <summary>
        /// gets oe Sets the value to 'true' if the hyperlink text is highlighted
        /// </summary>
        public bool IsUnderlined { get; set; }

        /// <summary>
        /// gets or sets the value to 'true' if the hyperlink text is highlighted
        /// </summary>
        public bool IsUnderScore
        {
            get { return isUnderScore; }
            set
            {
                isUnderScore = value;
                // Only true is forwarded; setting false leaves IsUnderlined as it was. If
                // IsUnderlined is read after this property, its own value wins.
                if (isUnderScore)
                {
                    this.IsUnderlined = this.isUnderScore;
                }
            }
        }

        /// <summary>
        /// Gets or Sets the target from where the hyperlink text is launched
        /// </summary>
        public string Target{ get; set; }


        /// <summary>
        /// Gets or Sets the URL from where the hyperlink text launches
        /// </summary>
        public string NavigateUrl { get; set; }

        /// <summary>
        /// Gets or Sets the URL from where the hyperlink text launches
        /// </summary>
        public string URL
        {
            get
            {
                return tempUrl;
            }
            set
            {
                tempUrl = value;
                // The old value stays in tempUrl, and assigning null leaves NavigateUrl unchanged.
                if (tempUrl != null)
                {
                    this.NavigateUrl = tempUrl;
                }
            }
        }
        
        /// <summary>
        /// XmlSerializer skips a property whose ShouldSerialize&lt;Name&gt; method returns false.
        /// URL and IsUnderScore can therefore be read from older layouts but are never saved.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeURL()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeIsUnderScore()
        {
            return false;
        }
    }
}
