using System;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// CustomLegend class is used to display the series Name in grid in  custom legend dialog.
    /// this is contain the DisplayName,Name,CustomName properties.
    /// </summary>
    public class CustomLegend : INotifyPropertyChanged, ICloneable
    {
        #region Private Fields

        /// <summary>
        /// Holds the custom name.
        /// </summary>
        private string customerName;
        #endregion

        #region public event
        /// <summary>
        /// occurs when any property in custom legend is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the name of the custom.
        /// </summary>
        public string CustomName
        {
            // The backing field is named customerName, but it holds the CustomName value.
            get { return customerName; }
            set { customerName = value; OnPropertyChanged("CustomName"); }
        }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CustomLegend" /> is edited.
        /// </summary>
        public bool? IsEdited { get; set; }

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
            // Copies the four values into a new object, and PropertyChanged subscribers are not
            // carried over. IsEdited is nullable, so null, true and false all survive the copy.
            return new CustomLegend()
            {
                Name = Name,
                DisplayName = DisplayName,
                CustomName = CustomName,
                IsEdited = IsEdited
            };

        }

        /// <summary>
        /// Returns the Display Name of COlumn
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns null while DisplayName is unset. Name and CustomName are not part of the
            // text.
            return DisplayName;
        }
        #endregion

        #region private method.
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
