/*
 * Adds per-row styling columns to a DataTable, driven by a set of custom color settings.
 * FillColorValue sends each setting down one of two paths. The measure path tests each row's
 * numeric value against ordered range conditions. The dimension path colors rows by matching
 * category names or by cycling a fixed palette. Both paths build string columns named
 * "<column>_<property>" through GetDataColumn, add them to the table and write colors, border
 * values, icons or image strings into the rows. The table is changed in place and returned, and
 * percent-based ranges have their bounds rewritten to absolute values on the settings objects
 * during the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Syncfusion.Dashboard.Core.CustomColor;
using System.Globalization;


namespace Syncfusion.Dashboard.Service.Base.CoreHelpers
{
    /// <summary>
    /// Keeps no instance state: every method works only on the DataTable and settings it is given,
    /// plus the shared static palette.
    /// </summary>
    public class ColorCustomizationBase
    {
        /// <summary>
        /// Fifteen fallback colors, picked by row position modulo the array length, so row 0 and
        /// row 15 get the same color.
        /// </summary>
        internal static string[] colorPalette = new string[] { "#77A7FB", "#E57368", "#FBCB43", "#34B67A", "#F1AB68", "#6CC2D9", "#195962", "#E18878",
            "#1AA27D", "#BFAAC7", "#89695e", "#a5c77f", "#f48fb1", "#90caf9", "#cc4452"};

        /// <summary>
        /// The IsMeasure flag on the ColorSets applies to every setting in its list. MinMaxValues
        /// is used only on the measure path and IsValid only on the dimension path. The returned
        /// table is the same instance that was passed in.
        /// </summary>
        public DataTable FillColorValue(DataTable datatable, ColorSets colorSettings, Dictionary<string, double> MinMaxValues, bool IsValid)
        {
            foreach (CustomColorSettings colorSettingList in colorSettings.ColorSettingsList)
            {
                if (colorSettings.IsMeasure)
                {
                    GetMeasureBasedColoring(datatable, colorSettingList, MinMaxValues);
                }
                else
                {
                    GetDimensionBasedColoring(datatable, colorSettingList, IsValid);
                }
            }
            return datatable;
        }
        private void GetMeasureBasedColoring(DataTable dataTable, CustomColorSettings colorSettingList, Dictionary<string, double> minMaxValues)
        {

            // Without advanced settings there are no conditions to test, so the whole column gets
            // one color.
            if (colorSettingList.AdvancedColorSettings != null)
            {
                FillAdvancedMeasureColor(dataTable, colorSettingList, minMaxValues);
            }
            else
            {
                string uniqueColumnName = colorSettingList.SelectedColumn.UniqueColumnName;
                string widgetPropertyItem = WidgetProperty.FillColor.ToString();
                DataColumn dataColumn = GetDataColumn(dataTable, uniqueColumnName, widgetPropertyItem);
                // Requires DefaultColors to hold at least one entry. The first entry becomes the
                // column's default, so rows already in the table read that color once the column
                // is added.
                dataColumn.DefaultValue = colorSettingList.DefaultSettings.DefaultColors.First().Color;
                dataTable.Columns.Add(dataColumn);
            }
        }


        /// <summary>
        /// Advanced range coloring runs only when isValid is true. Otherwise control goes to the
        /// default path, which paints every row gray when isValid is false.
        /// </summary>
        public void GetDimensionBasedColoring(DataTable dataTable, CustomColorSettings colorSettingList, bool isValid)
        {
            if (colorSettingList.AdvancedColorSettings != null && isValid)
            {
                FillAdvancedColorForDimension(dataTable, colorSettingList, isValid);
            }
            else
            {
                string uniqueColumnName = colorSettingList.SelectedColumn.UniqueColumnName;
                string widgetPropertyItem = WidgetProperty.FillColor.ToString();
                SetDefaultDimensionColor(dataTable, uniqueColumnName, widgetPropertyItem, colorSettingList.DefaultSettings, isValid);
            }
        }
        /// <summary>
        /// On the valid path, colors come from the row's value in uniqueColumnName. Rows with no
        /// name match fall back to the palette by row index.
        /// </summary>
        public void SetDefaultDimensionColor(DataTable dataTable, string uniqueColumnName, string widgetPropertyItem, DefaultColorSettings defaultColorSettings, bool isValid)
        {

            DataColumn dataColumn = GetDataColumn(dataTable, uniqueColumnName, widgetPropertyItem);

            // Invalid data gets one gray for every row through the column default, with no per-row
            // loop.
            if (!isValid)
            {
                dataColumn.DefaultValue = Color.Gray.Name;
                dataTable.Columns.Add(dataColumn);
            }
            else
            {
                // The column is added before the loop so that row[dataColumn] can be assigned.
                dataTable.Columns.Add(dataColumn);
                int count = 0;
                // Starts null so that when DefaultColors is null every row takes a palette
                // color.
                DefaultColorSet defaultColorSet = null;
                foreach (DataRow row in dataTable.Rows)
                {
                    if (defaultColorSettings.DefaultColors != null)
                    {
                        // Matches by substring: a row value "East" picks the first default entry
                        // whose Name contains "East", such as "North East". This is looser than
                        // the exact Equals match used elsewhere in this class.
                        defaultColorSet = defaultColorSettings.DefaultColors.FirstOrDefault(i => i.Name.Contains(row[uniqueColumnName].ToString()));
                    }

                    // The palette index uses the row's position, not its value. For example, the
                    // 17th row (count 16) takes colorPalette[16 % 15], the second palette color.
                    row[dataColumn] = defaultColorSet != null ? defaultColorSet.Color : colorPalette[count % colorPalette.Count()];
                    count++;
                }
            }
        }

        /// <summary>
        /// Only creates the property columns and fills empty fill cells from the palette. The range
        /// conditions are not evaluated for dimensions here.
        /// </summary>
        private void FillAdvancedColorForDimension(DataTable dataTable, CustomColorSettings colorSettingList, bool isValid)
        {
            List<ColorRangeSettings> colorRangeSettingList = colorSettingList.AdvancedColorSettings.Ranges;
            string uniqueColumnName = colorSettingList.SelectedColumn.UniqueColumnName;
            string basedon = colorSettingList.AdvancedColorSettings.BasedOn.UniqueColumnName;
            Dictionary<String, String> columnSchema = new Dictionary<string, string>();

            // Flattens the property/color pairs of all ranges. Several ranges can name the same
            // property, which maps to the same column.
            foreach (PropertyColorPair pair in colorRangeSettingList.SelectMany(i => i.PropertyColorPair).ToList())
            {
                string property = ((WidgetProperty)pair.WidgetProperties).ToString();
                DataColumn dataColumn = GetDataColumn(dataTable, basedon, property);
                // The check keeps one column and one schema entry per property, so a second range
                // with the same property neither re-adds the column nor adds a duplicate
                // dictionary key.
                if (!columnSchema.Values.Contains(dataColumn.ColumnName))
                {
                    dataTable.Columns.Add(dataColumn);
                    columnSchema.Add(pair.WidgetProperties.ToString(), dataColumn.ColumnName);
                }
            }
            int count = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                // A freshly added string column holds DBNull, whose ToString() is empty. Such a
                // cell therefore takes a palette color by row position.
                if (colorRangeSettingList.Any(i => i.PropertyColorPair.Any(j => j.WidgetProperties == WidgetProperty.FillColor)) && string.IsNullOrEmpty(row[columnSchema["Fill"]].ToString()))
                    row[columnSchema["Fill"]] = colorPalette[count % colorPalette.Count()];
                count++;

            }

        }

        private void GetColorValueForDimension(ColorRangeSettings range, string uniqueColumnName, string selectedColumn,
            Dictionary<String, String> colorSchemas, DataRow row, DefaultColorSettings defaultSettings, bool isConditionSatisfied)
        {
            foreach (PropertyColorPair property in range.PropertyColorPair)
            {
                switch (property.WidgetProperties)
                {
                    case WidgetProperty.FillColor:
                        if (isConditionSatisfied)
                        {
                            row[colorSchemas[property.WidgetProperties.ToString()]] = property.RangeColor.StartColor;
                        }
                        else if (string.IsNullOrEmpty(row[colorSchemas[property.WidgetProperties.ToString()]].ToString()) && defaultSettings.DefaultColors != null)
                        {
                            if (defaultSettings.DefaultColors.Any(i => i.Name.Equals(row[selectedColumn].ToString())))
                            {
                                row[colorSchemas[property.WidgetProperties.ToString()]] = defaultSettings.DefaultColors.FirstOrDefault(i => i.Name.Equals(row[selectedColumn].ToString())).Color;
                            }
                        }
                        break;
                    case WidgetProperty.BorderColor:
                    case WidgetProperty.BorderType:
                    case WidgetProperty.BorderWidth:
                        row[colorSchemas[property.WidgetProperties.ToString()]] = isConditionSatisfied ? property.RangeColor.StartColor : string.Empty;
                        break;

                    case WidgetProperty.Icon:
                        row[colorSchemas[property.WidgetProperties.ToString()]] = isConditionSatisfied ? property.RangeColor.StartColor : string.Empty;
                        break;
                    case WidgetProperty.Image:
                        row[colorSchemas[property.WidgetProperties.ToString()]] = isConditionSatisfied ? property.Image.ImageURL : string.Empty;
                        break;

                }
            }
        }
        /// <summary>
        /// Ranges are applied in list order and each matching row is overwritten. Later ranges
        /// therefore win over earlier ones for the same property, and rows that match no range keep
        /// whatever the column already held.
        /// </summary>
        public void FillAdvancedMeasureColor(DataTable dataTable, CustomColorSettings colorSettingList, Dictionary<string, double> minMaxValues)
        {
            // With IsPercent set, bounds are treated as percentages of the based-on column's
            // maximum. MinMaxValues must contain a "<column>_Max" key.
            List<ColorRangeSettings> colorRangeSettingList = colorSettingList.AdvancedColorSettings.IsPercent ? UpdatePercentValues(colorSettingList.AdvancedColorSettings.Ranges, minMaxValues, colorSettingList.AdvancedColorSettings.BasedOn.UniqueColumnName) : colorSettingList.AdvancedColorSettings.Ranges;
            string basedon = colorSettingList.AdvancedColorSettings.BasedOn.UniqueColumnName;
            Dictionary<String, String> columnSchema = new Dictionary<string, string>();
            // Builds the same one-column-per-property schema as the dimension path, keyed by the
            // property's enum name.
            foreach (PropertyColorPair pair in colorRangeSettingList.SelectMany(i => i.PropertyColorPair).ToList())
            {
                string property = ((WidgetProperty)pair.WidgetProperties).ToString();
                DataColumn dataColumn = GetDataColumn(dataTable, basedon, property);
                if (!columnSchema.Values.Contains(dataColumn.ColumnName))
                {
                    dataTable.Columns.Add(dataColumn);
                    columnSchema.Add(pair.WidgetProperties.ToString(), dataColumn.ColumnName);
                }
            }

            // Each row's value is rounded to two decimals before comparison. A row holding 3.456
            // counts as 3.46, so an Equals range with StartRange 3.46 matches it.
            foreach (ColorRangeSettings range in colorRangeSettingList)
            {
                switch (range.MeasureCondition)
                {
                    case CMeasureConditionType.Equals:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) == range.StartRange);
                        }
                        break;
                    case CMeasureConditionType.GreaterThan:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) > range.StartRange);
                        }
                        break;
                    case CMeasureConditionType.GreaterThanOrEqualTo:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) >= range.StartRange);
                        }
                        break;
                    case CMeasureConditionType.LessThan:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) < range.StartRange);
                        }
                        break;
                    case CMeasureConditionType.LessThanOrEqalTo:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) <= range.StartRange);
                        }
                        break;
                    case CMeasureConditionType.Between:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            // Both bounds are inclusive. With 10 to 20, a value of 20.004 rounds
                            // to 20 and matches.
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, ((Math.Round(Convert.ToDouble(data[basedon]), 2) >= range.StartRange) && (Math.Round(Convert.ToDouble(data[basedon]), 2) <= range.EndRange)));
                        }
                        break;
                    case CMeasureConditionType.NotBetween:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            // This is the exact complement of Between: true when the rounded value
                            // is below StartRange or above EndRange. With 10 to 20, the value 9.99
                            // matches and 10 does not.
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, (!(Math.Round(Convert.ToDouble(data[basedon]), 2) >= range.StartRange) || !(Math.Round(Convert.ToDouble(data[basedon]), 2) <= range.EndRange)));
                        }
                        break;
                    case CMeasureConditionType.NotEquals:
                        foreach (DataRow data in dataTable.Rows)
                        {
                            GetColorValueForMeasure(range, basedon, columnSchema, data, colorSettingList.DefaultSettings, Math.Round(Convert.ToDouble(data[basedon]), 2) != range.StartRange);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Writes only when isValid is true, so a failed condition never clears a value set by an
        /// earlier range. The row is returned as the same instance.
        /// </summary>
        private DataRow GetColorValueForMeasure(ColorRangeSettings rangeSettings, string basedOnColumn,
            Dictionary<String, String> columnSchema, DataRow row, DefaultColorSettings defaultSettings, bool isValid)
        {
            foreach (PropertyColorPair property in rangeSettings.PropertyColorPair)
            {
                switch (property.WidgetProperties)
                {
                    // Fill, border and icon properties all store the range's StartColor string.
                    // Only Image stores a composed value.
                    case WidgetProperty.FillColor:
                        if (isValid)
                        {
                            row[columnSchema[property.WidgetProperties.ToString()]] = property.RangeColor.StartColor;
                        }
                        break;
                    case WidgetProperty.BorderColor:
                    case WidgetProperty.BorderType:
                    case WidgetProperty.BorderWidth:
                        if (isValid)
                        {
                            row[columnSchema[property.WidgetProperties.ToString()]] = property.RangeColor.StartColor;
                        }
                        break;
                    case WidgetProperty.Icon:
                        if (isValid)
                        {
                            row[columnSchema[property.WidgetProperties.ToString()]] = property.RangeColor.StartColor;
                        }
                        break;
                    case WidgetProperty.Image:
                        if (isValid)
                        {
                            // Stores the packed type/URL(/color) string that GetImageURL builds,
                            // rather than the bare URL.
                            row[columnSchema[property.WidgetProperties.ToString()]] = GetImageURL(property.Image);
                        }
                        break;
                }
            }
            return row;
        }

        /// <summary>
        /// Joins the image type name and URL, and also the icon color when the type is Icon, with a
        /// single separator character between each part. An icon yields three parts; any other type
        /// yields two.
        /// </summary>
        private string GetImageURL(ImageSettings imageItem)
        {
            string value = string.Empty;
            // Character 127 is the ASCII DEL control character, used here only as the field
            // separator.
            char d = (char)127;
            if (imageItem.ImageType == ImageType.Icon)
            {
                value = imageItem.ImageType.ToString() + d + imageItem.ImageURL + d + imageItem.ImageColor;

            }
            else
            {
                value = imageItem.ImageType.ToString() + d + imageItem.ImageURL;
            }
            return value;
        }

        private string SetDefaultOrPaletteColor(DataRow row, DefaultColorSettings defaultSettings, string uniqueColumnName, int count)
        {
            string colorValue = string.Empty;
            if (defaultSettings.DefaultColors != null && defaultSettings.DefaultColors.Any(i => i.Name.Equals(row[uniqueColumnName].ToString())))
            {
                colorValue = defaultSettings.DefaultColors.FirstOrDefault(i => i.Name.Equals(row[uniqueColumnName].ToString())).Color;
            }
            else
            {
                colorValue = colorPalette[count % colorPalette.Count()];
            }
            return colorValue;
        }

        /// <summary>
        /// Mutates each range object in place and returns the same list. The settings therefore
        /// hold absolute bounds after this runs. Only the maximum is used, so the column minimum
        /// has no effect.
        /// </summary>
        private List<ColorRangeSettings> UpdatePercentValues(List<ColorRangeSettings> ranges, Dictionary<string, double> MinMaxValues, string basedon)
        {

            foreach (ColorRangeSettings range in ranges)
            {
                // For example, StartRange 25 with a maximum of 200 becomes 50, and EndRange 75
                // becomes 150.
                range.StartRange = GetPercentValue(range.StartRange, MinMaxValues[basedon + "_Max"]);
                range.EndRange = GetPercentValue(range.EndRange, MinMaxValues[basedon + "_Max"]);
            }
            return ranges;
        }

        /// <summary>
        /// Returns the table's existing "&lt;column&gt;_&lt;property&gt;" column if one exists.
        /// Otherwise it returns a new, unattached string column that the caller must add to the
        /// table.
        /// </summary>
        private DataColumn GetDataColumn(DataTable dataTable, string uniqueColumnName, string colorProperty)
        {
            // Building the name with the invariant culture keeps it identical to the plain
            // concatenation used in the Contains lookup.
            return dataTable.Columns.Contains(uniqueColumnName + "_" + colorProperty) ? dataTable.Columns[uniqueColumnName + "_" + colorProperty] : new DataColumn(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", uniqueColumnName, colorProperty), typeof(string));
        }

        /// <summary>
        /// Converts a percentage into an absolute value: (40 / 100) * 500 gives 200.
        /// </summary>
        private double GetPercentValue(double range, double max)
        {
            return ((range / 100) * max);
        }
    }
}
