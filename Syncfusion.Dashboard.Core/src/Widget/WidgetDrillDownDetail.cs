namespace Syncfusion.Dashboard.Core.Widget
{
    /// <summary>
    /// class to handle the drilldown detail of widget
    /// </summary>
    public class WidgetDrillDownDetail
    {
        /// <summary>
        /// Pairs a listener widget ID with the value selected on the source widget. Neither field
        /// is checked for null.
        /// </summary>
        private string id;
        private string selectedValue;

        /// <summary>
        /// Gets or sets Id for the listener widget.
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        /// <summary>
        /// Gets or sets selected value for the source widget.
        /// </summary>
        public string SelectedValue
        {
            get
            {
                return selectedValue;
            }
            set
            {
                selectedValue = value;
            }
        }
    }
}
