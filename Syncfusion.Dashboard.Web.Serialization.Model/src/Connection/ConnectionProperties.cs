using System;
using System.Web.Script.Serialization;
using Syncfusion.Dashboard.Web.Serialization.Model.DataSources.Common;

namespace Syncfusion.Dashboard.Web.Serialization.Model.Connection
{
    /// <summary>
    /// Connection settings of a designer data source.
    /// </summary>
    public class ConnectionProperties
    {
        /// <summary>
        /// get and set DataProvider: the ProviderType name (SQL, PostgreSQL, WEB, File...).
        /// </summary>
        public string DataProvider { get; set; }

        /// <summary>
        /// DataProvider as a ProviderType, read without regard to case; SQL when the name is none of its members.
        /// </summary>
        [ScriptIgnore]
        public ProviderType DataProviderType
        {
            get
            {
                ProviderType providerType;
                Enum.TryParse(DataProvider, true, out providerType);
                return providerType;
            }
        }

        /// <summary>
        /// get and set ConnectionString.
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// get and set ServerName.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// get and set Database.
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// get and set Port.
        /// </summary>
        public string Port { get; set; }

        /// <summary>
        /// get and set IntegratedSecurity.
        /// </summary>
        public bool IntegratedSecurity { get; set; }

        /// <summary>
        /// get and set UserName.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// get and set PassWord.
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// get and set Driver.
        /// </summary>
        public string Driver { get; set; }

        /// <summary>
        /// get and set CommandTimeout.
        /// </summary>
        public string CommandTimeout { get; set; }
    }
}
