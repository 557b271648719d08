using System;
using System.Collections.Generic;
using Syncfusion.Dashboard.Core;

namespace Syncfusion.Dashboard.Core.CustomColor
{
    /// <summary>
    /// Model for custom color settings
    /// </summary>
    public class CustomColorSettings
    {
        /// <summary>
        /// Settings for column
        /// </summary>
        public ColumnType SelectedColumn { get; set; }

        /// <summary>
        /// default colors used for dashboard
        /// </summary>
        public DefaultColorSettings DefaultSettings { get; set; }

        /// <summary>
        /// Advanced color settings with range
        /// </summary>
        public AdvancedSettings AdvancedColorSettings { get; set; }
    }
    /// <summary>
    /// Model for default colors
    /// </summary>
    public class DefaultColorSettings
    {
        /// <summary>
        /// List of default colors
        /// </summary>
        public List<DefaultColorSet> DefaultColors { get; set; }
    }

    /// <summary>
    /// Model for default color
    /// </summary>
    public class DefaultColorSet
    {
        /// <summary>
        /// Name of default color
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        public string Color { get; set; }

        /// <summary>
        /// Whether its edited or default settings
        /// </summary>
        public bool IsEdited { get; set; }
    }
    /// <summary>
    /// Range Color model
    /// </summary>
    public class RangeColor
    {
        /// <summary>
        /// Startcolor value
        /// </summary>
        public string StartColor { get; set; }
        /// <summary>
        /// EndColor value
        /// </summary>
        public string EndColor { get; set; }
        /// <summary>
        /// Whether gradient or not
        /// </summary>
        public bool IsGradient { get; set; }
    }
    /// <summary>
    /// Color className
    /// </summary>
    public class PropertyColorPair
    {
        /// <summary>
        /// RangeColor
        /// </summary>
        public RangeColor RangeColor { get; set; }

        /// <summary>
        /// Image settings
        /// </summary>
        public ImageSettings Image { get; set; }
        /// <summary>
        /// Font Settings
        /// </summary>
        public FontSettings FontStyle { get; set; }

        /// <summary>
        /// Widget properties
        /// </summary>
        public WidgetProperty WidgetProperties { get; set; }
    }
    /// <summary>
    /// Fonts
    /// </summary>
    public class FontSettings
    {
        /// <summary>
        /// Whether bold or not
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// Whether Italic or not
        /// </summary>
        public bool IsItalic { get; set; }
        /// <summary>
        /// Whether Underline or not
        /// </summary>
        public bool IsUnderLine { get; set; }
        /// <summary>
        /// whether strikethrough or not
        /// </summary>
        public bool IsStrikeThrough { get; set; }
    }
    /// <summary>
    /// Image Settings
    /// </summary>
    public class ImageSettings
    {
        /// <summary>
        /// Image color
        /// </summary>
        public string ImageColor { get; set; }
        /// <summary>
        /// ImageType
        /// </summary>
        public ImageType ImageType { get; set; }
        /// <summary>
        /// Image URL
        /// </summary>
        public string ImageURL { get; set; }
    }
}
