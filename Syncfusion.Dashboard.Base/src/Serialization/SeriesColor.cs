using System;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{  
    /// <summary>
    /// SeriesColor class is used to display the series Name in grid in Color dialog.
    /// this is contain the DisplayName, and CustomColor.
    /// </summary>
    public class SeriesColor : INotifyPropertyChanged, ICloneable
    {
        #region Private Fields

        /// <summary>
        /// Holds the custom color.
        /// </summary>
        private string customColor;
        #endregion

        /// <summary>
        /// occurs when any property in Series color is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Properties
        /// <summary>
        /// Gets or sets the color of the custom.
        /// </summary>
        public string CustomColor
        {
            get
            { return customColor; }
            set
            {
                customColor = value;
                // Raised on every assignment, including one that sets the same color again.
                OnPropertyChanged("CustomColor");
            }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edited.
        /// </summary>
        /// <value><c>true</c> if this instance is edited; otherwise, <c>false</c>.</value>
        public bool IsEdited { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>        
        public object Clone()
        {
            // Builds a fresh copy with the same four values but no event subscribers. Setting
            // CustomColor in the initializer raises PropertyChanged on the new object, which has
            // no listeners yet.
            return new SeriesColor()
            {
                Name = Name,
                DisplayName = DisplayName,
                CustomColor = CustomColor,
                IsEdited = IsEdited
            };
        }

        /// <summary>
        /// Returns the display name of the series color
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Shows the display name only. Name and CustomColor are not part of the text, and the
            // result is null while DisplayName is unset.
            return DisplayName;
        }
        #endregion

        #region Private Methods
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
