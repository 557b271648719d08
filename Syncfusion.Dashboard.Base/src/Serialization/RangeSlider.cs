using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Syncfusion.Dashboard.Base.Filter;
using Syncfusion.Dashboard.Base.Serialization.Widgets.RangeControl;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that defines the properties of RangeSlider
    /// </summary>
    public class RangeSliderItem : DashboardItem
    {
        /// <summary>
        /// Gets or sets the properties values of range slider to be serialized
        /// </summary>
        public RangeSliderItemSettings Properties { get; set; }
    }

    /// <summary>
    /// Class that contains the properties of range slider
    /// </summary>
    public class RangeSliderItemSettings
    {
        private List<SelectedRangeValue> selectedRanges = new List<SelectedRangeValue>();

        /// <summary>
        /// Backing field for the lowercase start property, which is read from XML and never written
        /// back.
        /// </summary>
        private string startValue;

        /// <summary>
        /// Backing field for Type, which is read from XML and never written back; its value is kept
        /// in RangeType.
        /// </summary>
        private string type;

        /// <summary>
        /// Gets or sets value indicating the maximum value of the range slider
        /// </summary>
        public string End { get; set; }

        /// <summary>
        /// Gets or sets value indicating the orientation
        /// </summary>
        public string Orientation { get; set; }

        /// <summary>
        /// Gets or sets value indicating the range type
        /// </summary>
        public string RangeType { get; set; }

        /// <summary>
        /// Gets or sets the selected ranges
        /// </summary>
        public List<SelectedRangeValue> SelectedRanges
        {
            get
            {
                return this.selectedRanges;
            }

            set
            {
                this.selectedRanges = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating the first value
        /// </summary>
        public string start
        {
            get
            {
                return this.startValue;
            }

            // The lowercase start name only exists to read the older element; a non-null value is
            // copied into StartValue.
            set
            {
                this.startValue = value;

                // Null is skipped so a missing start element does not clear a StartValue that was
                // already read.
                if (this.startValue != null)
                {
                    this.StartValue = startValue;
                }
            }
        }

        /// <summary>
        /// Gets or sets value indicating the start numeric value
        /// </summary>
        public string StartValue { get; set; }

        /// <summary>
        /// Gets or sets value indicating the slider type
        /// </summary>
        public string Type
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;

                // Null is skipped so an absent Type does not wipe a RangeType read from its own
                // element.
                if (this.type != null)
                {
                    this.RangeType = this.type;
                }
            }
        }

        /// <summary>
        /// Check weather to serialize start property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializestart()
        {
            // Always false, so start is never written; saved files carry StartValue only.
            return false;
        }

        /// <summary>
        /// Check weather to serialize Type property
        /// </summary>
        /// <returns>True if the property is serialized. Otherwise, false.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeType()
        {
            // Always false, so Type is never written; saved files carry RangeType only.
            return false;
        }
    }
}
