namespace Syncfusion.Dashboard.Core.Variable
{
    /// <summary>
    /// Class VariableBinding
    /// </summary>
    public class VariableBinding
    {
        /// <summary>
        /// Gets or sets the sender id.
        /// </summary>
        /// <value>The sender id.</value>
        public string SenderId { get; set; }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the type of the binding.
        /// </summary>
        /// <value>The type of the binding.</value>
        public VariableBindingType BindingType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>VariableBinding.</returns>
        public VariableBinding Clone()
        {
            // IsEnabled is copied as well, so a clone starts in the same state as the source.
            return new VariableBinding
            {
                BindingType = this.BindingType,
                Key = this.Key,
                SenderId = this.SenderId,
                IsEnabled = this.IsEnabled
            };
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><c>true</c> if the specified object  is equal to the current
        /// object; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as VariableBinding);
        }

        /// <summary>
        /// Determines whether the specified binding is equal to this instance.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <returns><c>true</c> if the specified object  is equal
        /// to the current object; otherwise, <c>false</c>.</returns>
        public bool Equals(VariableBinding binding)
        {
            // Equality ignores IsEnabled; List.Contains, IndexOf and Remove in VariableParameter
            // rely on this, so an enabled and a disabled binding with the same key count as one.
            return binding != null &&
                   binding.BindingType == this.BindingType &&
                   binding.Key == this.Key &&
                   binding.SenderId == this.SenderId;
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns>An <see cref="T:System.Int32"/> which provides a hash code
        /// of the current object suitable for indexing.</returns>
        public override int GetHashCode()
        {
            // Throws when SenderId is null, although Equals accepts a null SenderId. A null Key
            // contributes 1 to the hash.
            return this.BindingType.GetHashCode() ^ this.SenderId.GetHashCode() ^ (this.Key == null ? 1 : this.Key.GetHashCode());
        }
    }
}
