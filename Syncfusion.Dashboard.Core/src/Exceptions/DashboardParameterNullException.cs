using Syncfusion.Dashboard.Core.Properties;
using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace Syncfusion.Dashboard.Core.Exceptions
{
    /// <summary>
    /// Only the parameter-name constructor sets an error code. The other constructors leave
    /// ErrorCode at its default.
    /// </summary>
    [Serializable]
    public class DashboardParameterNullException:DashboardException
    {
        /// <summary>
        /// The message comes from the localized template, formatted with CurrentCulture. For
        /// example, "userName" gives "The userName should not be null or empty".
        /// </summary>
        public DashboardParameterNullException(string parameterName)
            : base(DashboardErrorCode.IQ_ParameterNullOrEmpty, String.Format(CultureInfo.CurrentCulture, Resources.Err_ParameterShouldNotBeNullFormat, parameterName))
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public DashboardParameterNullException()
        { }

        /// <summary>
        /// constructor
        /// </summary>
        public DashboardParameterNullException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        protected DashboardParameterNullException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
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
            // This adds nothing of its own, and the base still writes ErrorCode.
            base.GetObjectData(info, context);
        }
    }
}
