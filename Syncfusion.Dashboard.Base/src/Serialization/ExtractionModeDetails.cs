namespace Syncfusion.Dashboard.Base.Serialization
{
    using System.Collections.Generic;

    /// <summary>
    /// Extraction settings: a Mode string and the tables chosen for extraction. Both start as null,
    /// and nothing here creates the list.
    /// </summary>
    public class ExtractionModeDetails
    {
        /// <summary>
        /// Gets or sets the Mode
        /// </summary>
        public string Mode { get; set; }

        /// <summary>
        /// Gets or sets the SelectedTables
        /// </summary>
        public List<SelectedTables> SelectedTables { get; set; }
    }

    /// <summary>
    /// One table chosen for extraction. The lower-case property names are used as they stand for
    /// the stored names by default, so renaming one changes the saved format.
    /// </summary>
    public class SelectedTables
    {
        /// <summary>
        /// Defines RefrehSettingsEnum
        /// </summary>
        private RefreshInterval RefrehSettingsEnum;

        /// <summary>
        /// Defines RefrehSettings
        /// </summary>
        private string RefrehSettings;

        /// <summary>
        /// Gets or sets the tableName
        /// </summary>
        public string tableName { get; set; }

        /// <summary>
        /// Gets or sets the schemaName
        /// </summary>
        public string schemaName { get; set; }

        /// <summary>
        /// Gets or sets the type
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// Gets or sets the refreshColumn
        /// </summary>
        public string refreshColumn { get; set; }

        /// <summary>
        /// Gets or sets the parameters
        /// </summary>
        public List<Parameters> parameters { get; set; }

        /// <summary>
        /// Gets or sets the RefrehSettings
        /// </summary>
        public string refrehSettings
        {
            get
            {
                return RefrehSettings;
            }

            // Enum.TryParse is case-sensitive and accepts member names or numeric strings; "99"
            // gives (RefreshInterval)99 even when no such member exists. On failure, including for
            // null or an unknown name, the enum field is reset to default(RefreshInterval). The
            // string is still kept exactly as given.
            set
            {
                System.Enum.TryParse(value, out RefrehSettingsEnum);
                RefrehSettings = value;
            }
        }

        /// <summary>
        /// Gets the RefrehSettingsEnum
        /// </summary>
        public RefreshInterval refrehSettingsEnum
        {
            // Read-only and derived only from the refrehSettings setter. Before any set it holds
            // default(RefreshInterval).
            get
            {
                return RefrehSettingsEnum;
            }
        }

        /// <summary>
        /// Gets or sets the MaxRowLimit
        /// </summary>
        public int? maxRowLimit { get; set; }
    }

    /// <summary>
    /// One parameter entry for a column of a selected table. The lower-case names are stored as
    /// they stand.
    /// </summary>
    public class Parameters
    {
        /// <summary>
        /// Gets or sets the columnName
        /// </summary>
        public string columnName { get; set; }

        /// <summary>
        /// Gets or sets the paramter
        /// </summary>
        public string paramter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether isNull
        /// </summary>
        public bool isNull { get; set; }

        /// <summary>
        /// Gets or sets the dataType
        /// </summary>
        public string dataType { get; set; }
    }

    /// <summary>
    /// Defines the <see cref="ConnectionPrametersForExtraction" />
    /// </summary>
    public class ConnectionPrametersForExtraction
    {
        /// <summary>
        /// Defines conString
        /// </summary>
        private string conString;

        /// <summary>
        /// Defines extractionModeDetails
        /// </summary>
        private ExtractionModeDetails extractionModeDetails;

        /// <summary>
        /// Defines database
        /// </summary>
        private string database;

        /// <summary>
        /// Gets or sets the ConnectionString
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return this.conString;
            }

            set
            {
                this.conString = value;
            }
        }

        /// <summary>
        /// Gets or sets the ExtractionModeDetails
        /// </summary>
        public ExtractionModeDetails ExtractionModeDetails
        {
            get
            {
                return this.extractionModeDetails;
            }

            set
            {
                this.extractionModeDetails = value;
            }
        }

        /// <summary>
        /// Gets or sets the Database
        /// </summary>
        public string Database
        {
            get
            {
                return this.database;
            }

            set
            {
                this.database = value;
            }
        }
    }
}
