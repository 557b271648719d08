using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// ImageSrc forwards non-null values to ImageSource, and Type forwards them to PropertyType.
    /// The ShouldSerialize methods keep ImageSrc and Type out of saved XML, so only ImageSource and
    /// PropertyType are written.
    /// </summary>
    public class CardItemsSettings
    {
        #region Private Fields
        private string imageSrc;
        private string type;
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the ImageSource
        /// </summary>
        public string ImageSource { get; set; }

        /// <summary>
        /// Gets or sets the ImageSrc
        /// </summary>
        public string ImageSrc
        {
            get
            {
                return imageSrc;
            }

            // Null leaves ImageSource unchanged. If XML holds both names, the one read later wins.
            set
            {
                imageSrc = value;
                if (imageSrc != null)
                {
                    ImageSource = imageSrc;
                }
            }
        }

        /// <summary>
        /// Gets or sets the OpaCity of BackGround
        /// </summary>
        public string Opacity { get; set; }

        /// <summary>
        /// Gets or sets the PropertyType
        /// </summary>
        public string PropertyType { get; set; }

        /// <summary>
        /// Gets or sets the Type
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }

            // Same rule as ImageSrc, into PropertyType.
            set
            {
                type = value;
                if (type != null)
                {
                    PropertyType = type;
                }
            }
        }

        #endregion

        #region Methods

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeImageSrc()
        {
            return false;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeType()
        {
            return false;
        }

        #endregion

    }
}
