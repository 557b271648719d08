/*
 * Holds the settings of a MongoDB source: server and port, the database and the authentication
 * database, the IsScaramAuthEnabled flag, and the user name and password.
 */
namespace Syncfusion.Dashboard.Web.Data.Handler.ConnectionParameters
{
    /// <summary>
    /// A MongoDB source.
    /// </summary>
    public class MongoDBConnectionParameters
    {
        public string ServerName { get; set; }

        public int Port { get; set; }

        public string AuthenticationDatabase { get; set; }

        public string Database { get; set; }

        public bool IsScaramAuthEnabled { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
