/*
 * Holds a column's display name and unique name for data binding. Each setter stores the value and
 * then raises PropertyChanged with the property's own name, so a bound view refreshes after either
 * name changes. ToString returns the display name, so controls that show items through ToString
 * display that name.
 */
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the AxisColumn class
    /// </summary>
    public class AxisColumn : INotifyPropertyChanged
    {
        #region Fields

        private string displayName;
        private string uniqueName;

        #endregion

        #region Implementation

        #region Public Properties

        /// <summary>
        /// Gets or sets the DisplayName
        /// </summary>
        public string DisplayName
        {
            get
            {
                return displayName;
            }
            set
            {
                // The field is assigned before the event is raised, so handlers read the new
                // value. The event fires on every set, even when the value is unchanged.
                displayName = value;
                OnPropertyChanged("DisplayName");
            }
        }

        /// <summary>
        /// Gets or sets the UniqueName
        /// </summary>
        public string UniqueName
        {
            get
            {
                return uniqueName;
            }
            set
            {
                uniqueName = value;
                OnPropertyChanged("UniqueName");
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns null while DisplayName has not been set.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The null check skips the raise when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
