using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents custom widget item.
    /// </summary>
    public class CustomWidgetItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        public CustomWidgetItemSettings Properties { get; set; }
    }

    /// <summary>
    /// Represents custom widget item settings.
    /// </summary>
    public class CustomWidgetItemSettings
    {
        /// <summary>
        /// Gets or sets the custom properties.
        /// </summary>
        /// <value>
        /// The custom properties.
        /// </value>
        public ObservableCollection<CustomProperty> CustomProperties { get; set; }
    }

    /// <summary>
    /// Represents custom property
    /// </summary>
    public class CustomProperty : INotifyPropertyChanged
    {        
        /// <summary>
        /// New custom properties start as "Visible".
        /// </summary>
        private string visibility = "Visible";

        private string propertyName;
        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>
        /// The name of the property.
        /// </value>
        public string PropertyName 
        {
            get
            {
                return this.propertyName;
            }

            set
            {
                this.propertyName = value;
                this.OnPropertyChanged("PropertyName");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event for the given property.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        public void OnPropertyChanged(string propertyName)
        {
            // Public, so callers can raise the event for any name. Nothing checks that the name
            // matches a real property.
            if (this.PropertyChanged != null)
            {                
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private object propertyValue;

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>
        /// The value of the property.
        /// </value>
        public object PropertyValue
        {
            get
            {
                return this.propertyValue;
            }

            set
            {
                // PropertyValue is typed as object. Any value is accepted and reported as changed
                // without conversion.
                this.propertyValue = value;
                this.OnPropertyChanged("PropertyValue");
            }
        }

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        /// <value>
        /// The visibility.
        /// </value>
        public string Visibility
        {
            get { return visibility; }
            // This setter raises no PropertyChanged, unlike PropertyName and PropertyValue. Bound
            // views do not see visibility changes made through it.
            set { visibility = value; }
        }
    }
}
