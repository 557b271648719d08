namespace Syncfusion.Dashboard.Core.DataSources.Expression
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Security;

    /// <summary>
    /// Exception thrown when an invalid expression is specified.
    /// </summary>
    public class InvalidEvaluationException : Exception
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the InvalidEvaluationException class with a 
        /// specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a null reference if no inner exception is specified.</param>
        public InvalidEvaluationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        /// <summary>
        /// Initializes a new instance of the InvalidEvaluationException class.
        /// </summary>
        public InvalidEvaluationException()
        {
        }
        /// <summary>
        /// Initializes a new instance of the InvalidEvaluationException class with a specified error message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public InvalidEvaluationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the InvalidEvaluationException class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">The object that holds the serialized object data.</param>
        /// <param name="context">The contextual information about the source or destination.</param>
        protected InvalidEvaluationException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the column position of the expression.
        /// </summary>
        public int Column { get; set; }

        /// <summary>
        /// Gets the error message.
        /// </summary>
        public override string Message
        {
            // Returns the base message unchanged; Column is not part of it.
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}", base.Message); 
            }
        }
        #endregion

        #region Overriden members
        /// <summary>
        /// When overridden in a derived class, sets the SerializationInfo with information about the exception.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion
    }
}
