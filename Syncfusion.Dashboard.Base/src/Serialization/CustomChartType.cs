using System;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the Custom Chart Item.
    /// </summary>
    public class CustomChartType : INotifyPropertyChanged
    {
        #region internal property
        ///<summary>
        /// PropertyChanged event to notify the changes in CustomChartType
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Holds the value of chart type in custom chart.
        /// </summary>
        private string chartType;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the chart type.
        /// </summary>
        public string ChartType
        {
            get { return chartType; }
            set
            {
                // The change event fires on every set, even when the value is unchanged.
                chartType = value;
                OnPropertyChanged("ChartType");
            }
        }

        /// <summary>
        /// Gets or sets the key of custom chart
        /// </summary>
        public string Key { get; set; }
        #endregion

        #region public member methods
        /// <summary>
        /// Returns the Key of CustomChartType
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns Key, which is null until set. ChartType plays no part in the text.
            return Key;
        }
        #endregion

        #region private members
        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
