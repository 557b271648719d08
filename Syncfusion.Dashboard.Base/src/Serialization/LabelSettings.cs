using System;
using System.ComponentModel;
using Syncfusion.Dashboard.Base.Serialization;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents a model class for Label Settings
    /// </summary>
    public class LabelSettings
    {

        /// <summary>
        /// Backing fields for the two nullable export flags. Null is never exposed; it stands for
        /// true.
        /// </summary>
        private System.Nullable<bool> enableExcelExport;
        private System.Nullable<bool> enablePdfExport;
        /// <summary>
        /// Gets or sets the padding bottom for the content part of the Label
        /// </summary>
        public double ContentPaddingBottom { get; set; }

        /// <summary>
        /// Gets or sets the padding left for the content part of the Label
        /// </summary>
        public double ContentPaddingLeft { get; set; }

        /// <summary>
        /// Gets or sets the padding right for the content part of the Label
        /// </summary>
        public double ContentPaddingRight { get; set; }

        /// <summary>
        /// Gets or sets the padding top for the content part of the Label
        /// </summary>
        public double ContentPaddingTop { get; set; }

        /// <summary>
        /// Gets or sets the padding bottom for the whole label widget
        /// </summary>
        public double ControlPaddingBottom { get; set; }

        /// <summary>
        /// Gets or sets the padding left for the whole label widget
        /// </summary>
        public double ControlPaddingLeft { get; set; }

        /// <summary>
        /// Gets or sets the padding right for the whole label widget
        /// </summary>
        public double ControlPaddingRight { get; set; }

        /// <summary>
        /// Gets or sets the padding top for the whole label widget
        /// </summary>
        public double ControlPaddingTop { get; set; }

        /// <summary>
        /// Gets or sets the corner radius of the label widget
        /// </summary>
        public double CornerRadius { get; set; }

        /// <summary>
        /// Gets or sets the description of the label
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets whether the label should be enabled for comments
        /// </summary>
        public bool EnableComment { get; set; }

        /// <summary>
        /// Gets or sets whether export to csv should be enabled
        /// </summary>
        public bool EnableCsvExport { get; set; }

        /// <summary>
        /// Gets or sets whether export to excel is a available option for the label
        /// </summary>
        public System.Nullable<bool> EnableExcelExport
        {
            get
            {
                // A missing value reads as true, so Excel export stays on unless explicitly turned
                // off. CSV and image export are plain bools and default to off.
                return enableExcelExport ?? true;
            }
            set
            {
                // Null is stored as true, so assigning null turns the option on rather than
                // clearing it. Because the getter never returns null, the saved layout always
                // holds an explicit true or false.
                enableExcelExport = value ?? true;
            }
        }

        /// <summary>
        /// Gets or sets whether export to image should be enabled
        /// </summary>
        public bool EnableImageExport { get; set; }

        /// <summary>
        /// Gets or sets the option to export to PDF
        /// </summary>
        public System.Nullable<bool> EnablePdfExport
        {
            get
            {
                // Same rule as EnableExcelExport: absent or null means true.
                return enablePdfExport ?? true;
            }
            set
            {
                enablePdfExport = value ?? true;
            }
        }

        /// <summary>
        /// Gets or sets the header height of the label widget
        /// </summary>
        public double HeaderHeight { get; set; }

        /// <summary>
        /// Gets or sets the background color of the header of label widget
        /// </summary>
        public string HeaderLabelBackground { get; set; }

        /// <summary>
        /// Gets or sets the foreground color of the header of label widget
        /// </summary>
        public string HeaderLabelForeground { get; set; }

        /// <summary>
        /// Gets or sets the header text of the label widget
        /// </summary>
        public string HeaderText { get; set; }

        /// <summary>
        /// Gets or sets the sub title
        /// </summary>
        public string SubTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the label text should be bold or not
        /// </summary>
        public bool IsBold { get; set; }

        /// <summary>
        /// Gets or sets whether the label text should be italic or not
        /// </summary>
        public bool IsItalic { get; set; }

        /// <summary>
        /// Gets or sets the label text alignment
        /// </summary>
        public string LabelAlignment { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the label widget should show border of not
        /// </summary>
        public bool ShowBorder { get; set; }

        /// <summary>
        /// Gets or sets whether the label should show description
        /// </summary>
        public bool ShowDescription { get; set; }

        /// <summary>
        /// Gets or sets whether the label should show header
        /// </summary>
        public bool ShowHeader { get; set; }

        /// <summary>
        /// Gets or sets whether the label should show hand cursor at maximize button
        /// </summary>
        public bool ShowMaximize { get; set; }

        /// <summary>
        /// Gets or sets the text alignment of the label widget
        /// </summary>
        public string TextAlignment { get; set; }

        /// <summary>
        /// Gets or sets the Link Widget Icon
        /// </summary>
        public bool ShowLinkIcon { get; set; }

        /// <summary>
        /// Gets or sets the Drillthrough Widget Icon
        /// </summary>
        public bool ShowDrillThroughIcon { get; set; }
    }
}
