namespace Syncfusion.Dashboard.Core.Helpers
{
    /// <summary>
    /// Holds a named, typed parameter value. DataType is a string, and IsNull is a flag kept
    /// separately from Value.
    /// </summary>
    public class DesignParameter
    {
        ///<summary>
        /// Get or Set the Name.
        ///</summary>
        public string Name { get; set; }

        ///<summary>
        /// Get or Set the IsNull.
        ///</summary>
        public bool IsNull { get; set; }

        ///<summary>
        /// Get or Set the Value.
        ///</summary>
        public object Value { get; set; }

        ///<summary>
        ///  Get or Set the DataType.
        ///</summary>
        public string DataType { get; set; }
    }
}
