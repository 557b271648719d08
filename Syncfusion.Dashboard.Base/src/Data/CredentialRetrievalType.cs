namespace Syncfusion.Dashboard.Base.Data
{
    /// <summary>
    /// Enum for CredentialRetrievalType
    /// </summary>
    public enum CredentialRetrievalType
    {
        /// <summary>
        /// Embedded is 0, so an unset retrieval type reads Embedded.
        /// </summary>
        Embedded,
        EmbeddedWithCredentials,
        Prompt,
        Impersonate
    }
}
