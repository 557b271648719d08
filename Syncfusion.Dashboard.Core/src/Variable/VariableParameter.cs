using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Syncfusion.Dashboard.Core.Variable
{
    /// <summary>
    /// Class VariableParameter
    /// </summary>
    public class VariableParameter : IItem
    {
        /// <summary>
        /// The bindings
        /// </summary>
        private readonly List<VariableBinding> bindings = new List<VariableBinding>();

        /// <summary>
        /// The values
        /// </summary>
        private readonly List<string> values = new List<string>();

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableParameter"/> class.
        /// </summary>
        public VariableParameter()
        {
            // The parameterless form gets a fresh 32-character hex id without dashes, a string
            // type and single-value mode.
            Id = Guid.NewGuid().ToString("N");
            Type = SimplifiedDataType.String;
            CanReturnMultipleValues = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableParameter"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="defaultValues">The default values.</param>
        /// <param name="canReturnMultipleValues">if set to <c>true</c> [can return multiple values].</param>
        /// <param name="allowAUrlValues">if set to <c>true</c> [allow a URL values].</param>
        /// <param name="bindings">The bindings.</param>
        public VariableParameter(string id, string name, SimplifiedDataType type, IEnumerable<string> defaultValues, bool canReturnMultipleValues, bool allowAUrlValues, IEnumerable<VariableBinding> bindings)
        {
            Id = id;
            Name = name;
            Type = type;
            DefaultValues = defaultValues;
            CanReturnMultipleValues = canReturnMultipleValues;
            AllowUrlValues = allowAUrlValues;
            // The bindings are copied into a new list, so later changes to the caller's sequence
            // do not affect this parameter; null gives an empty list.
            this.bindings = (bindings != null ? bindings.ToList() : null) ?? new List<VariableBinding>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public SimplifiedDataType Type { get; set; }

        /// <summary>
        /// Gets or sets the default values.
        /// </summary>
        /// <value>The default values.</value>
        public IEnumerable<string> DefaultValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow a URL values].
        /// </summary>
        /// <value><c>true</c> if [allow a URL values]; otherwise, <c>false</c>.</value>
        public bool AllowUrlValues { get; set; }

        /// <summary>
        /// Gets the bindings.
        /// </summary>
        /// <value>The bindings.</value>
        public IEnumerable<VariableBinding> Bindings
        {
            get
            {
                return this.bindings;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can return multiple values.
        /// </summary>
        /// <value><c>true</c> if this instance can return multiple values; otherwise, <c>false</c>.</value>
        public bool CanReturnMultipleValues { get; set; }

        /// <summary>
        /// Adds the binding.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <returns><c>true</c> if the binding was added; otherwise, <c>false</c>.</returns>
        public bool AddBinding(VariableBinding binding)
        {
            // Duplicates are detected with VariableBinding.Equals, so a second binding with the
            // same type, key and sender is refused.
            if (!this.bindings.Contains(binding))
            {
                this.bindings.Add(binding);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes the binding.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <returns>true if item is successfully removed; otherwise, false. This method also returns false if item was not found.</returns>
        public bool RemoveBinding(VariableBinding binding)
        {
            return this.bindings.Remove(binding);
        }

        /// <summary>
        /// Invalidates the values.
        /// </summary>
        /// <param name="binding">The binding.</param>
        /// <param name="newValues">The new values.</param>
        /// <returns><c>true</c> if successully updated <c>false</c> otherwise.</returns>
        public bool InvalidateValues(VariableBinding binding, IEnumerable<string> newValues)
        {
            // Only the stored binding's IsEnabled is checked, not the argument's, because Equals
            // ignores that flag; a disabled or unknown binding leaves the values untouched.
            if (this.bindings.Contains(binding) && this.bindings[this.bindings.IndexOf(binding)].IsEnabled)
            {
                // Existing values are cleared before the check on newValues, so passing null
                // empties the values and GetValues then returns the defaults.
                this.values.Clear();
                if (newValues != null)
                {
                    // In single-value mode only the first incoming value is kept; nulls become the
                    // DBNull text.
                    this.values.AddRange((this.CanReturnMultipleValues ? newValues : newValues.Take(1)).Select(v => GetStringValue(v)));
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns>IEnumerable of string.</returns>
        public IEnumerable<string> GetValues()
        {
            // When there are no stored values, or only null ones, the defaults are returned
            // instead; the result can itself be null if no defaults were set.
            return !(this.values?.Any(v => v != null) ?? false) ? this.DefaultValues : this.values;
        }

        /// <summary>
        /// Clones the specified new id.
        /// </summary>
        /// <param name="newId">if set to <c>true</c> [new id].</param>
        /// <returns>IItem.</returns>
        /// <inheritdoc />
        public IItem Clone(bool newId = false)
        {
            // Bindings are cloned one by one, so the copy does not share binding objects and every
            // cloned binding is disabled. DefaultValues is passed by reference and is shared.
            return new VariableParameter(
                newId ? Guid.NewGuid().ToString("N", CultureInfo.InvariantCulture) : this.Id,
                this.Name,
                this.Type,
                this.DefaultValues,
                this.CanReturnMultipleValues,
                this.AllowUrlValues,
                this.Bindings?.Select(b => b.Clone()));
        }

        /// <summary>
        /// Gets the string value.
        /// </summary>
        /// <param name="o">The object to be parsed into String.</param>
        /// <returns>string.</returns>
        private static string GetStringValue(object o)
        {
            if (o == null)
            {
                // Null is stored as the DBNull text rather than as null, so the entry still counts
                // as present in GetValues.
                return DBNull.Value.ToString();
            }

            return o.ToString();
        }
    }
}
