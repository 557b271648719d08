namespace Syncfusion.Dashboard.Core.Connection
{
    /// <summary>
    /// Properties which are held by the client mode connection
    /// </summary>
    public class ClientModeConnectionProperties
    {
        /// <summary>
        /// Plain holder with no validation or change notification. Whatever is assigned, null
        /// included, is stored and returned as is.
        /// </summary>
        private string connectionType;
        private IClienModeConnectionParameters connectionParams;

        /// <summary>
        /// Gets or sets the type of the client mode connection
        /// </summary>
        public string ConnectionType
        {
            get { return connectionType; }
            set
            {
                connectionType=value;
            }
        }
        /// <summary>
        /// Gets or sets the parameters for client mode connection
        /// </summary>
        public IClienModeConnectionParameters ConnectionParams
        {
            get { return connectionParams; }
            set
            {
                connectionParams= value;
            }
        }
    }
}
