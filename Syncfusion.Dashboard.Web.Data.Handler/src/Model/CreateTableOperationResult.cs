namespace Syncfusion.Dashboard.Web.Data.Handler.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// The outcome of creating and filling tables in the intermediate database.
    /// </summary>
    public class CreateTableOperationResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether every table was created and filled.
        /// </summary>
        public bool Result { get; set; }

        /// <summary>
        /// Gets or sets the reason of a failure.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the created tables, as "schema"."table" names.
        /// </summary>
        public List<string> CreatedTableNames { get; set; } = new List<string>();
    }
}
