namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;

    /// <summary>
    /// Defines the <see cref="SalesForceObjects" />
    /// </summary>
    [Serializable]
    public class SalesForceObjects
    {
        /// <summary>
        /// Gets or sets the Label
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the ObjectName
        /// </summary>
        public string ObjectName { get; set; }
    }
}
