namespace Syncfusion.Dashboard.Web.OAuth.Model
{
    /// <summary>
    /// OAuth validation response
    /// </summary>
    public class OAuthValidationResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether the authorization was valid or not
        /// </summary>
        /// <value>
        /// <c>true</c> if success; otherwise, <c>false</c> 
        /// </value>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the message information in error
        /// </summary>
        /// <value>
        /// The message.
        /// </value>
        public string Data { get; set; }

        /// <summary>
        /// Name tied to the validated account.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// API address returned with the validation result.
        /// </summary>
        public string ApiUrl { get; set; }
    }
}
