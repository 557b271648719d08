using System;
using System.Collections.Generic;
using System.Linq;
namespace Syncfusion.Dashboard.Base.Data
{
    #region OdbcDriver

    /// <summary>
    /// This class describes the identifiers used to identify the ODBC drivers.
    /// </summary>
    public class OdbcDriver
    {
        /// <summary>
        /// The names must match the installed ODBC driver names exactly, because GetDbmsType
        /// compares with case-sensitive Equals.
        /// </summary>
        private readonly string[] microsoftAccess = new string[] { "Microsoft Access Driver (*.mdb, *.accdb)", "Microsoft Access Driver (*.mdb)" };

        private readonly string[] microsoftSql = new string[] { "SQL Server" };

        private readonly string[] mySql = new string[] { "MySQL ODBC 5.3 Unicode Driver" };

        private readonly string[] oracle = new string[] { "Microsoft ODBC for Oracle", "Oracle in OraClient11g_home1" };

        private readonly string[] hive = new string[] { "Syncfusion Hive ODBC" };

        /// <summary>
        /// Gets the type of the dbms.
        /// </summary>
        /// <param name="driverName">Name of the driver.</param>
        /// <returns>Odbc dbms type</returns>
        public OdbcDbmsType GetDbmsType(string driverName)
        {
            // The checks run in a fixed order, but the lists do not overlap, so order does not
            // change the result. A null or unlisted name gives None.
            if (this.GetMicrosoftSqlDrivers().Any(i => i.Equals(driverName)))
            {
                return OdbcDbmsType.MsSql;
            }

            if (this.GetMySqlDrivers().Any(i => i.Equals(driverName)))
            {
                return OdbcDbmsType.MySql;
            }

            if (this.GetMicrosoftAccessDrivers().Any(i => i.Equals(driverName)))
            {
                return OdbcDbmsType.MsAccess;
            }

            if (this.GetHiveDrivers().Any(i => i.Equals(driverName)))
            {
                return OdbcDbmsType.Hive;
            }

            if (this.GetOracleDrivers().Any(i => i.Equals(driverName)))
            {
                return OdbcDbmsType.Oracle;
            }

            return OdbcDbmsType.None;
        }

        /// <summary>
        /// This method retrieves the list of ANS ODBC drivers supported for microsoft access dbms.
        /// </summary>
        public string[] GetMicrosoftAccessDrivers()
        {
            // The internal array itself is returned, so a caller that writes to it changes lookups
            // for this instance.
            return this.microsoftAccess;
        }

        /// <summary>
        /// This method retrieves the list of ANS ODBC drivers supported for microsoft sql dbms.
        /// </summary>
        public string[] GetMicrosoftSqlDrivers()
        {
            return this.microsoftSql;
        }

        /// <summary>
        /// This method retrieves the list of ANS ODBC drivers supported for mysql dbms.
        /// </summary>
        public string[] GetMySqlDrivers()
        {
            return this.mySql;
        }

        /// <summary>
        /// This method retrieves the list of ANS ODBC drivers supported from oracle dbms.
        /// </summary>
        public string[] GetOracleDrivers()
        {
            return this.oracle;
        }

        /// <summary>
        /// This method retrieves the list of ODBC drivers supported from Apache Hive dbms.
        /// </summary>
        public string[] GetHiveDrivers()
        {
            return this.hive;
        }

        /// <summary>
        /// This method retrieves the supported drivers based upon the selected dbms type.
        /// </summary>
        /// <returns>Supported Odbc Drivers</returns>
        public List<string> GetSupportedDrivers(bool callFromPublish, OdbcDbmsType selectedDbmsType)
        {
            List<string> driverNames = new List<string>();
            switch (selectedDbmsType)
            {
                // None means every family. Access drivers are left out when the list is built for
                // publishing.
                case OdbcDbmsType.None:
                    driverNames.AddRange(this.GetMicrosoftSqlDrivers());
                    driverNames.AddRange(this.GetMySqlDrivers());
                    driverNames.AddRange(this.GetOracleDrivers());
                    driverNames.AddRange(this.GetHiveDrivers());
                    if (!callFromPublish)
                    {
                        driverNames.AddRange(this.GetMicrosoftAccessDrivers());
                    }
                    break;

                case OdbcDbmsType.MsSql:
                    driverNames.AddRange(this.GetMicrosoftSqlDrivers());
                    break;

                case OdbcDbmsType.MySql:
                    driverNames.AddRange(this.GetMySqlDrivers());
                    break;
                case OdbcDbmsType.Oracle:
                    driverNames.AddRange(this.GetOracleDrivers());
                    break;
                case OdbcDbmsType.Hive:
                    driverNames.AddRange(this.GetHiveDrivers());
                    break;
                case OdbcDbmsType.MsAccess:
                    driverNames.AddRange(this.GetMicrosoftAccessDrivers());
                    break;
            }
            
            // A dbms type with no case gives an empty list, never null.
            return driverNames;
        }
    }
    #endregion
}
