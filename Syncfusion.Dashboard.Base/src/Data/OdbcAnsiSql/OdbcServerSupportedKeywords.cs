/*
 * Holds keyword-support flags for an ODBC server, all false until set, plus one flag derived from
 * them.
 */
namespace Syncfusion.Dashboard.Base.Data.OdbcAnsiSql
{
    public class OdbcServerSupportedKeywords
    {
        public bool HasLimitWithOffset { get; set; }
        public bool HasLimit { get; set; }
        public bool HasLimitInSubQuery { get; set; }
        public bool HasTop { get; set; }
        public bool HasTopInSubQuery { get; set; }
        public bool HasFetchFirstNRowsOnly { get; set; }
        public bool HasInbuiltRowNumber { get; set; }
        public bool HasRowNumberWithOverClauses { get; set; }
        /// <summary>
        /// True if HasLimitInSubQuery, HasTopInSubQuery or HasRowNumberWithOverClauses is set;
        /// HasLimit or HasTop alone leaves it false.
        /// </summary>
        public bool IsSupportForNormalTopN
        {
            get
            {
                return HasLimitInSubQuery || HasTopInSubQuery || HasRowNumberWithOverClauses;
            }
        }
    }
}
