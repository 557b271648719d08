using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Syncfusion.Dashboard.Core.Exceptions
{
    /// <summary>
    /// Any added state must be written in GetObjectData and read back in the protected
    /// serialization constructor.
    /// </summary>
    [Serializable]
    public class DashboardException : Exception
    {
        ///<summary>
        /// Constructor
        ///</summary>
        public DashboardException(DashboardErrorCode errorCode, string message, bool traceError = true, Exception exception = null, MethodBase methodType = null) : base(message)
        {
            // This is the only constructor that sets ErrorCode. The others leave it at the enum's
            // default.
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Get the Url of the request.
        /// </summary>
        public string GetRequestUrl()
        {
            try
            {
                // Returns only the scheme, host and port of the referring page, with no path or
                // query.
                return System.Web.HttpContext.Current.Request.UrlReferrer.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped);
            }
            catch (Exception)
            {
                // Any failure, including no current HTTP context or no referrer, yields an empty
                // string instead of throwing.
                return string.Empty;
            }
        }

        /// <summary>
        /// Error code of the dashboard.
        /// </summary>
        public DashboardErrorCode ErrorCode { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DashboardException()
        { }

        /// <summary>
        /// constructor
        /// </summary>
        public DashboardException(string message)
            : base(message)
        {}

        /// <summary>
        /// constructor
        /// </summary>
        public DashboardException( string message, Exception innerException)
            : base(message, innerException)
        {}

        /// <summary>
        /// constructor
        /// </summary>
        protected DashboardException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.ErrorCode = (DashboardErrorCode)info.GetValue("ErrorCode", typeof(DashboardErrorCode));
        }

        /// <summary>
        /// When overridden in a derived class, sets the <see cref="T:System.Runtime.Serialization.SerializationInfo" /> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo" /> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is a null reference (Nothing in Visual Basic).</exception>
        /// <filterpriority>2</filterpriority>
        /// <PermissionSet>
        ///   <IPermission class="System.Security.Permissions.FileIOPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Read="*AllFiles*" PathDiscovery="*AllFiles*" />
        ///   <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.3600.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter" />
        /// </PermissionSet>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Base data is written first, then ErrorCode under the key "ErrorCode". Any reader
            // must use that same key.
            info.AddValue("ErrorCode", this.ErrorCode);
        }
    }  

}
