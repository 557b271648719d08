/*
 * Error codes carried by DashboardException; for example, QueryTable.Validate raises
 * IQ_ConnectionNotFound when a query's connection is missing. Most codes are grouped by the
 * prefixes IC, IQ, IS, IO, DS and OA. A few general codes, such as ApplicationError, None and
 * RecordSetOutOfRange, stand outside those groups.
 */
using System.Web;

namespace Syncfusion.Dashboard.Core.Exceptions
{
    public enum DashboardErrorCode
    {
        /// <summary>
        /// ApplicationError is the zero value, so an unset code reads as ApplicationError rather
        /// than None.
        /// </summary>
        ApplicationError,
        IC_ConnectionFailed,
        IC_WrongParameterType,
        IC_ConnectionNull,
        IC_BufferizedParametersRequired,
        IC_BufferConnectionNull,
        IC_BufferConnectionNonAvailable,
        IC_UnableToRetrieveSchema,
        IC_UnableToBuildConnectionInfo,
        IC_BufferConnectionFailed,
        IC_ParametersInvalid,
        IC_FailedToCreateTableId,
        IQ_QueryNull,
        IQ_MissingTable,
        IQ_NoField,
        IQ_InvalidTableOrField,
        IQ_ConnectionNotFound,
        IQ_ParameterNullOrEmpty,
        IQ_MissingField,
        IQ_BadQuery,
        IQ_OperatorShouldBeComparison,
        IQ_OperatorShouldBeFilterFunction,
        IQ_CustomQueryNull,
        IQ_CustomQueryFailedOrNoFields,
        IQ_ProgrammabilityFailedNoFields,
        IQ_QueryExecuteError,
        IQ_UnableToCreateTableSchema,
        IQ_UnableToCreateTable,
        IQ_UnableToUpdateBuffer,
        IQ_UnableToCreateBuffer,
        IQ_UnableToRetrieveDataTable,
        IQ_UnableToRetrieveTableIds,
        IQ_UnableToRemoveTable,
        IQ_UnableToCheckIfTableExists,
        IQ_ValidationError,
        IQ_VariableNotFound,
        IS_ConnectionNull,
        IS_ConnectionFactoryNull,
        IS_ConnectionTypeNotAvailable,
        IS_CouldNotBuildConnection,
        IS_MissingSourceTable,
        IS_BufferNull,
        IS_UnableToRetrieveSchemaFieldsFromCustomQuery,
        IS_UnableToRetrieveSchemaFieldsFromStoreProcedure,
        IS_UnableToGetDataTable,
        IS_BufferizationFailed,
        IS_SwitchCaseMismatch,
        IO_LoadFailed,
        DS_DashboardServiceLoad,
        DS_DashboardDataNotficationEvalution,
        DS_CommunicationError,
        OA_Exception,
        InvalidDashboardProperty,
        InvalidType,
        SourceFieldConversionError,
        /// <summary>
        /// None sits near the end, so it is not the default value. Inserting a member before it
        /// shifts the numbers of all later codes.
        /// </summary>
        None,
        RecordSetOutOfRange
    }
}
