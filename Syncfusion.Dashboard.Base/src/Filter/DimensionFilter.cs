using System;
using System.Collections.Generic;

namespace Syncfusion.Dashboard.Base.Filter
{
    /// <summary>
    /// Dimension (text or boolean) filter of a column.
    /// </summary>
    public class DimensionFilter : ICloneable
    {
        #region Private Members
        private List<string> text = new List<string>();
        private List<string> selectedBoolValues = new List<string>();
        #endregion

        #region Public Properties

        public TextFilterOption Conditions { get; set; }

        /// <summary>
        /// Values to filter; starts empty, so values can be added without a null check.
        /// </summary>
        public List<string> Text
        {
            get { return text; }
            set { text = value; }
        }

        public List<string> SelectedBoolValues
        {
            get { return selectedBoolValues; }
            set { selectedBoolValues = value; }
        }

        public bool IsBoolean { get; set; }

        public bool IsDeSelectedAll { get; set; }

        public bool ClearAllSelection { get; set; }

        public int SelectedIndex { get; set; }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// The lists are copied, so changing them on the clone leaves this instance alone.
        /// </summary>
        public object Clone()
        {
            return new DimensionFilter
            {
                Conditions = Conditions,
                Text = Text != null ? new List<string>(Text) : null,
                SelectedBoolValues = SelectedBoolValues != null ? new List<string>(SelectedBoolValues) : null,
                IsBoolean = IsBoolean,
                IsDeSelectedAll = IsDeSelectedAll,
                ClearAllSelection = ClearAllSelection,
                SelectedIndex = SelectedIndex
            };
        }

        #endregion
    }
}
