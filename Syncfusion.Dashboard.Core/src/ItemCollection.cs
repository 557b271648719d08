using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using System.Globalization;
using Syncfusion.Dashboard.Core.Variable;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Collection for items belonging to a DashboardContainer
    /// </summary>
    /// <typeparam name="T">Any item that implements ICloneable</typeparam>
    public class ItemCollection<T> : IEnumerable<T> where T : class, IItem
    {
        /// <summary>
        /// Keys are upper-cased Ids, so every Id lookup upper-cases first and matching ignores
        /// case.
        /// </summary>
        private readonly IDictionary<string, T> source;
        private readonly string newNameBase;

        /// <summary>
        /// Constructor for ItemCollection
        /// </summary>
        public ItemCollection(IEnumerable<T> source, string newNameBase, DashboardContainer dashboard)
        {
            this.Dashboard = dashboard ?? throw new ArgumentNullException(nameof(dashboard));
            // ToDictionary throws if two items share an Id that differs only by case, or if any Id
            // is null.
            this.source = source == null ? new Dictionary<string, T>() : source.ToDictionary(i => i.Id.ToUpperInvariant());
            this.newNameBase = newNameBase;
        }

        /// <summary>
        /// Gets the count of the collection
        /// </summary>
        public int Count
        {
            get
            {
                return source.Count;
            }
        }

        /// <summary>
        /// Gets the <see cref="DashboardContainer"/>.
        /// </summary>
        public DashboardContainer Dashboard { get; }

        /// <summary>
        /// Adds an item to the backing collection
        /// </summary>
        /// <param name="item">Item to add</param>
        /// <returns>Boolean to denote whether addition succeeded</returns>
        public bool Add(T item)
        {
            if (item != null)
            {
                string id = item.Id?.ToUpperInvariant();
                // A null, empty or whitespace Id is replaced by a new upper-case GUID, which also
                // becomes the key.
                if (string.IsNullOrWhiteSpace(item.Id))
                {
                    item.Id = id = Guid.NewGuid().ToString().ToUpperInvariant();
                }

                // The name is made unique before the duplicate-Id check, so Name and a generated
                // Id are changed even when Add returns false.
                item.Name = GetNewName(item.Name, false);

                // An existing Id leaves the stored item in place and returns false.
                if (!this.source.ContainsKey(id))
                {
                    this.source[id] = item;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Updates an item in the backing collection if an item with the same Id id present
        /// </summary>
        /// <param name="item">Item to update</param>
        /// <returns>boolean to denote whether update succeeded</returns>
        public bool Update(T item)
        {
            // Unlike Get, a null Id reaches the dictionary lookup.
            string id = item.Id?.ToUpperInvariant();
            if (source.ContainsKey(id))
            {
                // The replacement's Name is not checked for uniqueness.
                source[id] = item;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes an item in the backing collection given its Id
        /// </summary>
        /// <param name="id">Id of the item to be removed</param>
        /// <returns>boolean to denote whether removal succeeded</returns>
        public virtual bool Remove(string id)
        {
            return source.Remove(id?.ToUpperInvariant());
        }

        /// <summary>
        /// Gets whether an item exists in the backing collection given its Id
        /// </summary>
        /// <param name="id">Id of the item to be check</param>
        /// <returns>boolean to denote whether the item exists</returns>
        public bool Exists(string id)
        {
            return source.ContainsKey(id?.ToUpperInvariant());
        }

        /// <summary>
        /// Gets the item in the backing collection with the given Id
        /// </summary>
        /// <param name="id">Id of the item to be get</param>
        /// <returns>item with the given Id if it exists, null otherwise</returns>
        public T Get(string id)
        {
            return id == null || !source.TryGetValue(id.ToUpperInvariant(), out T result) ? null : result;
        }

        /// <summary>
        /// Gets the item in the backing collection with the given Name
        /// </summary>
        /// <param name="name">Name of the item to be get</param>
        /// <returns>item with the given Name if it exists, null otherwise</returns>
        public T GetByName(string name)
        {
            if (name == null)
            {
                return null;
            }

            // Names compare case-insensitively; if several match, the first in enumeration order
            // wins.
            return this.source.Values.FirstOrDefault(v => v.Name.ToUpperInvariant() == name.ToUpperInvariant());
        }


        /// <summary>
        /// Clears the backing collection
        /// </summary>
        public void Clear()
        {
            source.Clear();
        }

        /// <summary>
        /// Gets a unique name starting from the given name provided in order to add extra item with unqiue name
        /// </summary>
        /// <param name="name">Name from which to check uniqueness, newNameBase is used if this is null or blank</param>
        /// <param name="addDefaultSuffix">Boolean to denote whether the default suffix should be added to the starting name</param>
        /// <returns>Unique name starting with given name</returns>
        public string GetNewName(string name = null, bool addDefaultSuffix = true)
        {
            // Only null falls back to newNameBase; an empty string is used as given.
            name = name ?? this.newNameBase;
            int suffix = 1;
            // With names "Widget_1" and "Widget_2" present and newNameBase "Widget", the default
            // call tries Widget_1, then Widget_2, and returns Widget_3. With addDefaultSuffix
            // false, a free name is returned unchanged, otherwise the suffix starts at 1.
            string uniqueName = addDefaultSuffix ? GetName(name, suffix++) : name;
            // This check is case-sensitive, unlike GetByName, and each probe scans every item.
            while (source.Any(c => c.Value.Name == uniqueName))
            {
                uniqueName = GetName(name, suffix++);
            }

            return uniqueName;
        }

        /// <summary>
        /// Get Enumerator for collections
        /// </summary>
        /// <returns>Enumerator instance for backing source collection</returns>
        public IEnumerator<T> GetEnumerator()
        {
            return this.source.Values.GetEnumerator();
        }

        /// <summary>
        /// Get Enumerator for collections
        /// </summary>
        /// <returns>Enumerator instance for backing source collection</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.source.Values.GetEnumerator();
        }

        /// <summary>
        /// Gets a name with a sufix in order to check for uniqueness
        /// </summary>
        /// <param name="name">Name for which uniqueness needs to be checked</param>
        /// <param name="index">Suffix to use</param>
        /// <returns>New unique name</returns>
        private string GetName(string name, int index)
        {
            // Invariant culture keeps the suffix format independent of the current culture.
            return string.Format(CultureInfo.InvariantCulture, "{0}_{1}", name, index);
        }
    }
}
