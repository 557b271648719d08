using System;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Class that updates the widget name in dashboard widget xml.
    /// </summary>
    public static class VersionCompatibility
    {
        private static string filterComboBox = "ComboBox";
        private static string card = "Card";

        /// <summary>
        /// Access the control name in xml and update as required.
        /// </summary>
        /// <param name="controlName"> serialized control name.</param>
        /// <returns>Updated control name if required.</returns>
        public static string UpdateControlName(string controlName)
        {
            // The name must contain '_'; with none, Split returns one part and index 1 throws
            // IndexOutOfRangeException. Only the text up to the first '_' is the control type.
            string controlItem = controlName.Split('_')[0];
            // Everything after the first '_' is kept, so "FilterCombobox_A_B" becomes "ComboBox_A_B".
            string uniqueColumnName = controlName.Split(new[] { '_' }, 2)[1];
            // The match is case sensitive; e.g. "CardControl_Sales" gives "Card_Sales", while
            // "cardcontrol_Sales" comes back unchanged.
            switch (controlItem)
            {
                case "FilterCombobox":
                    return filterComboBox + "_" + uniqueColumnName;
                case "CardControl":
                    return card + "_" + uniqueColumnName;
                default:
                    return controlName;
            }
        }
    }
}
