using Syncfusion.Dashboard.Base.Data;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents custom widget properties.
    /// </summary>
    public class CustomWidgetProperties
    {
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CustomWidgetProperties"/> is checked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if checked; otherwise, <c>false</c>.
        /// </value>
        public bool IsChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CustomWidgetProperties"/> is in edit mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if edit mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditMode { get; set; }
        
        /// <summary>
        /// Gets or sets the edited name of the category.
        /// </summary>
        /// <value>
        /// The name of the edited category.
        /// </value>
        public string EditedCategoryName { get; set; }

        /// <summary>
        /// Gets or sets the name of the edited display.
        /// </summary>
        /// <value>
        /// The name of the edited display.
        /// </value>
        public string EditedDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the name of the widget.
        /// </summary>
        /// <value>
        /// The name of the widget.
        /// </value>
        [JsonProperty(PropertyName = "widgetName ")]
        public string WidgetName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [enable I frame].
        /// </summary>
        /// <value>
        /// <c>true</c> if [enable I frame]; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty(PropertyName = "enableIFrame")]
        public bool EnableIFrame { get; set; }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [JsonProperty(PropertyName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [JsonProperty(PropertyName = "displayName ")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        [JsonProperty(PropertyName = "guid")]
        public Guid Guid { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [JsonProperty(PropertyName = "category")]
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the data fields.
        /// </summary>
        /// <value>
        /// The data fields.
        /// </value>
        [JsonProperty(PropertyName = "dataFields")]
        public List<DataFields> DataFields { get; set; }

        /// <summary>
        /// Gets or sets the functionalities.
        /// </summary>
        /// <value>
        /// The functionalities.
        /// </value>
        [JsonProperty(PropertyName = "functionalities")]
        public List<Functionalities> Functionalities { get; set; }

        /// <summary>
        /// Gets or sets the filter settings.
        /// </summary>
        /// <value>
        /// The filter settings.
        /// </value>
        [JsonProperty(PropertyName = "filterSettings")]
        public CustomToolBar FilterSettings { get; set; }

        /// <summary>
        /// Gets or sets the source file.
        /// </summary>
        /// <value>
        /// The source file.
        /// </value>
        [JsonProperty(PropertyName = "srcFile")]
        public string SrcFile { get; set; }

        /// <summary>
        /// Gets or sets the publisher.
        /// </summary>
        /// <value>
        /// The publisher.
        /// </value>
        [JsonProperty(PropertyName = "publisher")]
        public string Publisher { get; set; }

        /// <summary>
        /// Gets or sets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        [JsonProperty(PropertyName = "dependencies")]
        public WidgetDependency Dependencies { get; set; }
    }

    /// <summary>
    /// Represents datafields in custom widget.
    /// </summary>
    public class DataFields
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        [JsonProperty(PropertyName = "valueType")]
        public FieldType ValueType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>
        /// The minimum value.
        /// </value>
        [JsonProperty(PropertyName = "min")]
        public int Min { get; set; }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        [JsonProperty(PropertyName = "max")]
        public int Max { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DataFields"/> is optional.
        /// </summary>
        /// <value>
        ///   <c>true</c> if optional; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty(PropertyName = "optional")]
        public bool Optional { get; set; }
    }

    /// <summary>
    /// Represents the functionalities of custom widget.
    /// </summary>
    public class Functionalities
    {
        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        [JsonProperty(PropertyName = "header")]
        public string Header { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>
        /// The properties.
        /// </value>
        [JsonProperty(PropertyName = "properties")]
        public List<Property> Properties { get; set; }
    }

    /// <summary>
    /// Represents properties of custom widget.
    /// </summary>
    public class Property
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        [JsonProperty(PropertyName = "displayName")]
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the type of the control.
        /// </summary>
        /// <value>
        /// The type of the control.
        /// </value>
        [JsonProperty(PropertyName = "controlType")]
        public string ControlType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the default value.
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        [JsonProperty(PropertyName = "defaultValue")]
        public object DefaultValue { get; set; }

        /// <summary>
        /// Gets or sets the list items.
        /// </summary>
        /// <value>
        /// The list items.
        /// </value>
        [JsonProperty(PropertyName = "listItems")]
        public List<string> ListItems { get; set; }

        /// <summary>
        /// Gets or sets the minimum.
        /// </summary>
        /// <value>
        /// The minimum.
        /// </value>
        [JsonProperty(PropertyName = "min")]
        public int Min { get; set; }

        /// <summary>
        /// Gets or sets the maximum.
        /// </summary>
        /// <value>
        /// The maximum.
        /// </value>
        [JsonProperty(PropertyName = "max")]
        public int Max { get; set; }

        /// <summary>
        /// Gets or sets the water mark.
        /// </summary>
        /// <value>
        /// The water mark.
        /// </value>
        [JsonProperty(PropertyName = "waterMark")]
        public string WaterMark { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }
    }
    
    /// <summary>
    /// Represents custom toolbar.
    /// </summary>
    public class CustomToolBar
    {
        /// <summary>
        /// Gets or sets the master filter.
        /// </summary>
        /// <value>
        /// The master filter.
        /// </value>
        [JsonProperty(PropertyName = "masterFilter")]
        public ToolBarProperties MasterFilter { get; set; }

        /// <summary>
        /// Gets or sets the ignore master filter.
        /// </summary>
        /// <value>
        /// The ignore master filter.
        /// </value>
        [JsonProperty(PropertyName = "ignoreMasterFilter")]
        public ToolBarProperties IgnoreMasterFilter { get; set; }
    }

    /// <summary>
    /// Represents toolbar properties.
    /// </summary>
    public class ToolBarProperties
    {
        /// <summary>
        /// Gets or sets a value indicating whether [visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [visible]; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty(PropertyName = "visible")]
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [default value].
        /// </summary>
        /// <value>
        /// <c>true</c> if [default value]; otherwise, <c>false</c>.
        /// </value>
        [JsonProperty(PropertyName = "defaultValue")]
        public bool DefaultValue { get; set; }
    }

    /// <summary>
    /// Represents widget dependencies.
    /// </summary>
    public class WidgetDependency
    {
        /// <summary>
        /// Gets or sets the scripts.
        /// </summary>
        /// <value>
        /// The scripts.
        /// </value>
        [JsonProperty(PropertyName = "scripts")]
        public List<string> Scripts { get; set; }

        /// <summary>
        /// Gets or sets the styles.
        /// </summary>
        /// <value>
        /// The styles.
        /// </value>
        [JsonProperty(PropertyName = "styles")]
        public List<string> Styles { get; set; }
    }

    /// <summary>
    /// Represents custom column info.
    /// </summary>
    public class CustomColumnInfo
    {
        /// <summary>
        /// Gets or sets the name of the unique column.
        /// </summary>
        /// <value>
        /// The name of the unique column.
        /// </value>
        [JsonProperty(PropertyName = "uniqueColumnName")]
        public string UniqueColumnName { get; set; }

        /// <summary>
        /// Gets or sets the column name.
        /// </summary>
        /// <value>
        /// The name of the column.
        /// </value>
        [JsonProperty(PropertyName = "columnName")]
        public string ColumnName { get; set; }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>
        /// The type of the data.
        /// </value>
        [JsonProperty(PropertyName = "dataType")]
        public string DataType { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>
        /// The type of the value.
        /// </value>
        [JsonProperty(PropertyName = "valueType")]
        public string ValueType { get; set; }

        /// <summary>
        /// Gets or sets the date time format.
        /// </summary>
        /// <value>
        /// The date time format.
        /// </value>
        [JsonProperty(PropertyName = "dateTimeFormat")]
        public string DateTimeFormat { get; set; }

        /// <summary>
        /// Gets or sets the date time component.
        /// </summary>
        /// <value>
        /// The date time component.
        /// </value>
        [JsonProperty(PropertyName = "dateTimeComponent")]
        public string DateTimeComponent { get; set; }
    }
}
