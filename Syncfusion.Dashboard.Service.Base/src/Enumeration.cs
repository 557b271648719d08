namespace Syncfusion.Dashboard.Service.Base
{
    /// <summary>
    /// Specifies the report action.
    /// </summary>
    enum DesignerAction
    {
        /// <summary>
        /// Load report.
        /// </summary>
        ReportLoad,
        /// <summary>
        /// Create server report.
        /// </summary>
        CreateServerReport,
        /// <summary>
        /// Save report.
        /// </summary>
        SaveReport,
        /// <summary>
        /// Save server report.
        /// </summary>
        SaveServerReport,
        /// <summary>
        /// Open report.
        /// </summary>
        OpenReport,
        /// <summary>
        /// Open server report.
        /// </summary>
        OpenServerReport,
        /// <summary>
        /// Preview the report.
        /// </summary>
        PreviewReport,
        /// <summary>
        /// Image string.
        /// </summary>
        ImageLoad,
        /// <summary>
        /// DataBases constant.
        /// </summary>
        DataBases,
        /// <summary>
        /// ServerInstance constant.
        /// </summary>
        ServerInstance,
        /// <summary>
        /// TestConnection constant.
        /// </summary>
        TestConnection,
        /// <summary>
        /// DatabaseSchema constant.
        /// </summary>
        DatabaseSchema,
        /// <summary>
        /// QuerySchema constant.
        /// </summary>
        QuerySchema,
        /// <summary>
        /// DBUpload constant.
        /// </summary>
        DBUpload,
        /// <summary>
        /// DataBaseLoad constant.
        /// </summary>
        DataBaseLoad,
        /// <summary>
        /// ExecuteQuery constant.
        /// </summary>
        ExecuteQuery,
        /// <summary>
        /// RSGenerateToken constant.
        /// </summary>
        RSGenerateToken,
        /// <summary>
        /// DataSourceCatalog constant.
        /// </summary>
        DataSourceCatalog,
        /// <summary>
        /// DataSetCatalog constant.
        /// </summary>
        DataSetCatalog,
        /// <summary>
        /// ReportCatalog constant.
        /// </summary>
        ReportCatalog,
        /// <summary>
        /// CategoryCatalog constant.
        /// </summary>
        CategoryCatalog,
        /// <summary>
        /// SharedDataSource constant.
        /// </summary>
        SharedDataSource,
        /// <summary>
        /// SharedDataSet constant.
        /// </summary>
        SharedDataSet,
        /// <summary>
        /// SaveSharedDataSet constant.
        /// </summary>
        SaveSharedDataSet,
        /// <summary>
        /// DownloadSharedDataSet constant.
        /// </summary>
        DownloadSharedDataSet,
        /// <summary>
        /// CreateSharedDataSet constant.
        /// </summary>
        CreateSharedDataSet,
        /// <summary>
        /// Load ODBC Drivers constant.
        /// </summary>
        LoadODBCDrivers,
        /// <summary>
        /// Get ODBC Driver constant.
        /// </summary>
        GetODBCDriver,
        /// <summary>
        /// These actions have no summaries; the names are sent as strings by the client, so
        /// renaming a member changes the action name it matches.
        /// </summary>
        ReportParameters,
        FetchData,
        CodeView, 
        GetData,
        CancelDataSetEdit,
        EditDataSet,
        AddNewTable,
        ColumnFormatting,
        InitialFilterAction,
        DeleteDataSet,
        SwitchtoDesignView,
        EditDataSetName,
        GetTableFields,
        CancelJoin,
        GetColumnData,
        ReconnectDatabase,
        GetDateRange,
        RetainSchema,
        GetChildList,
        GetMinMax,
        GetColumnValues,
        /// <summary>
        /// Several members start with a lower-case letter; if actions are matched by name, this
        /// exact casing is the one that must be sent.
        /// </summary>
        checkNestedColumnAvailability,
        NodeExpandCollapseAction,
        updateDatasourceTableInfo,
        ColumnVisibilityAction
    }

    /// <summary>
    /// Kind of item an activity log entry refers to.
    /// </summary>
    enum ActivityLogItemType
    {
        Datasource,
        Dashboard,
        Widget
    }

    /// <summary>
    /// Action recorded in the activity log; Saved is the only value so far.
    /// </summary>
    enum ActivityLogAction
    {
        Saved
    }

    /// <summary>
    /// Specifies the Encrypt or Decrypt Mode
    /// </summary>
    public enum CryptoMode
    {
        /// <summary>
        /// Data encryption
        /// </summary>
        Encrypt,
        /// <summary>
        /// Data decryption
        /// </summary>
        Decrypt
    }

    /// <summary>
    /// Specifies the Dashboard supported file type
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Enum values are numbered by position, starting at 0; inserting or reordering members
        /// changes any stored or sent numeric value.
        /// </summary>
        Xml,
        Sdf,
        Image,
        RDL,
        RDLC,
        Mdb,  
        Accdb,
        Xls,      
        Xlsx,
        Xlsm,   
        Xlsb  

    }   

}
