namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines the <see cref="CustomWidgetElements" />
    /// </summary>
    public class CustomWidgetElements
    {
        /// <summary>
        /// Defines elementName
        /// </summary>
        private string elementName;

        /// <summary>
        /// Defines customElements
        /// </summary>
        private List<FieldInfo> customElements;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomWidgetElements"/> class.
        /// </summary>
        public CustomWidgetElements()
        {
            // The list is created here, so a new instance always starts with an empty, non-null
            // CustomElements. Only the setter can make it null.
            this.customElements = new List<FieldInfo>();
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
        /// Gets or sets the CustomElements
        /// </summary>
        public List<FieldInfo> CustomElements
        {
            get
            {
                return this.customElements;
            }

            // Assigns the given list itself, null included.
            set
            {
                this.customElements = value;
            }
        }
    }
}
