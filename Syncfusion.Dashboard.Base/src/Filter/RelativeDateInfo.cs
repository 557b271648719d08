/*
 * Holds a relative-date filter choice for data binding. Only DisplayText raises PropertyChanged
 * when set; Filter and IsCustomRange change silently.
 */
using System;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Filter
{
    [Serializable]
    public class RelativeDateInfo : INotifyPropertyChanged
    {
        #region Private Members                  
        private string displayText;
        #endregion

        #region Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Members

        public string DisplayText
        {
            get
            {
                return displayText;
            }
            set
            {
                displayText = value;
                // Raised on every set, even when the new text equals the old one.
                OnPropertyChanged("DisplayText");
            }
        }
        public RelativeDateFilter Filter { get; set; }
        public bool IsCustomRange { get; set; }
        #endregion


        #region Methods
        public void OnPropertyChanged(string propertyName)
        {
            // The event is null when no handler is attached, so this check keeps the raise from
            // throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    
    }
}
