namespace Syncfusion.Dashboard.Sql.Extraction.Model
{
    using Syncfusion.Dashboard.Base.Serialization;

    /// <summary>
    /// A database to extract tables from, or to extract them into (the tables then go into the schema ParentSchemaName).
    /// </summary>
    public class ExtractConnectionBuilder
    {
        /// <summary>
        /// Gets or sets the connection string; when empty it is made from the other properties.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the kind of database.
        /// </summary>
        public ProviderType ProviderType { get; set; }

        public string Server { get; set; }

        public string Database { get; set; }

        public int Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool IntegratedSecurity { get; set; }

        /// <summary>
        /// Gets or sets the schema the extracted tables are written to.
        /// </summary>
        public string ParentSchemaName { get; set; }
    }
}
