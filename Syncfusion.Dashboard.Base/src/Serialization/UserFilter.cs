/*
 * Defines a user filter: what it is based on, its column, data source, mode, name, unique column
 * name, and user value mappings held as one string. Only IsSelected and IsDashboardParameter raise
 * PropertyChanged on set, so a bound list reflects those two flags at once. ToString returns Name,
 * which is what controls show when they render items through ToString.
 */
using System;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Filter;

namespace Syncfusion.Dashboard.Base.Serialization
{
    [Serializable]
    public class UserFilter : INotifyPropertyChanged
    {
        private bool isSelected;
        /// <summary>
        /// Backs IsDashboardParameter. The field name is spelled differently from the property.
        /// </summary>
        private bool isDashboardParmeter;

        public UserFilterBasedOn BasedOn { get; set; }
        public string Column { get; set; }
        public string DataSource { get; set; }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool IsDashboardParameter
        {
            get
            {
                return isDashboardParmeter;
            }

            set
            {
                isDashboardParmeter = value;
                OnPropertyChanged("IsDashboardParameter");
            }
        }

        public UserFilterMode Mode { get; set; }
        public string Name { get; set; }
        public string UniqueColumnName { get; set; }
        public string UserValueMappings { get; set; }

        public override string ToString()
        {
            return Name;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Raises only when a handler is attached. It is called after the backing field is
            // updated.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
