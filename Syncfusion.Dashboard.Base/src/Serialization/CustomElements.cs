namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="CustomElements" />
    /// </summary>
    public class CustomElements
    {
        /// <summary>
        /// Defines elementName
        /// </summary>
        private string elementName;

        /// <summary>
        /// Defines customElement
        /// </summary>
        private List<FieldInfo> customElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomElements"/> class.
        /// </summary>
        public CustomElements()
        {
            // The list is created here, so a new instance always starts with an empty, non-null
            // CustomElement. Only the setter can make it null.
            this.customElement = new List<FieldInfo>();
        }

        /// <summary>
        /// Gets or sets the ElementName
        /// </summary>
        public string ElementName
        {
            get
            {
                return this.elementName;
            }

            set
            {
                this.elementName = value;
            }
        }

        /// <summary>
        /// Gets or sets the CustomElement
        /// </summary>
        public List<FieldInfo> CustomElement
        {
            get
            {
                return this.customElement;
            }

            // Assigns the given list itself, null included.
            set
            {
                this.customElement = value;
            }
        }
    }
}
