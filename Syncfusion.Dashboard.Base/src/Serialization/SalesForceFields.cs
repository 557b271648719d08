namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;

    /// <summary>
    /// Defines the <see cref="SalesForceFields" />
    /// </summary>
    [Serializable]
    public class SalesForceFields
    {
        /// <summary>
        /// Gets or sets the Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the FieldName
        /// </summary>
        public string FieldName { get; set; }
    }
}
