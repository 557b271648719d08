using System;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the TrendLine class.
    /// </summary>
    public class TrendLine : INotifyPropertyChanged
    {
        /// <summary>
        /// occurs when any property in trend line is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region internal properties
        /// <summary>
        /// Name and CustomName use separate fields. Name is backed by name, while CustomName is
        /// backed by trendLineName.
        /// </summary>
        private string name;
        private string trendLineColor;

        private string trendLineType;

        private string trendLineName;

        private bool trendLineVisible;

        private string trendLineStyle;

        private string uniqueName;

        /// <summary>
        /// Order is a plain int with no range check here, so negative or duplicate values are
        /// accepted.
        /// </summary>
        private int order;
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets the name of the custom.
        /// </summary>
        public string CustomName
        {
            get
            {
                // Reads trendLineName rather than name, so CustomName changes independently of
                // Name.
                return trendLineName;
            }
            set
            {
                trendLineName = value;
                // Each setter raises PropertyChanged with the public property name, not the field
                // name, so bindings on CustomName, LineColor, LineType and the rest update. The
                // event fires even when the value is unchanged.
                OnPropertyChanged("CustomName");
            }
        }

        /// <summary>
        /// Gets or sets the color of the line.
        /// </summary>
        /// <value>
        /// The color of the line.
        /// </value>
        public string LineColor
        {
            get
            {
                return trendLineColor;
            }
            set
            {
                trendLineColor = value;
                OnPropertyChanged("LineColor");
            }
        }

        /// <summary>
        /// Gets or sets the line style.
        /// </summary>
        /// <value>
        /// The line style.
        /// </value>
        public string LineStyle
        {
            get
            {
                return trendLineStyle;
            }
            set
            {
                trendLineStyle = value;
                OnPropertyChanged("LineStyle");
            }
        }

        /// <summary>
        /// Gets or sets the type of the line.
        /// </summary>
        /// <value>
        /// The type of the line.
        /// </value>
        public string LineType
        {
            get
            {
                return trendLineType;
            }
            set
            {
                trendLineType = value;
                OnPropertyChanged("LineType");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is line visible.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is line visible; otherwise, <c>false</c>.
        /// </value>
        public bool LineVisible
        {
            get
            {
                return trendLineVisible;
            }
            set
            {
                trendLineVisible = value;
                OnPropertyChanged("LineVisible");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>
        /// The order.
        /// </value>
        public int Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
                OnPropertyChanged("Order");
            }
        }

        /// <summary>
        /// Gets or sets the name of the unique.
        /// </summary>
        /// <value>
        /// The name of the unique.
        /// </value>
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

        #region public members
        /// <summary>
        /// Returns the name of trend line
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // Returns Name rather than CustomName, and null while Name is unset.
            return Name;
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
