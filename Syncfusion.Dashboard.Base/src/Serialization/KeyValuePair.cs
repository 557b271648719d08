namespace Syncfusion.Dashboard.Base.Serialization
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// The Keys Values pair.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "KeysValues", Namespace = "KeyValues")]
    public class KeyValuePair<K, V>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValuePair{K, V}"/> class.
        /// </summary>
        public KeyValuePair()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValuePair{K, V}"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyValuePair(K key, V value)
        {
            // Inside this namespace the name resolves to this class rather than the
            // System.Collections.Generic struct, as it does for WebConnectParameters.Parameters
            // and Headers. The settable Key and Value and the parameterless constructor let
            // XmlSerializer write and read it.
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public K Key { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public V Value { get; set; }
    }
}
