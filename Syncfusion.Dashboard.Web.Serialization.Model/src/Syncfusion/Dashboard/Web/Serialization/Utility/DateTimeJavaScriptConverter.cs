using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Utility
{
    /// <summary>
    /// DateTimeJavaScriptConverter class: makes JavaScriptSerializer write a DateTime as plain
    /// "yyyy-MM-dd HH:mm:ss" text instead of "\/Date(ticks)\/".
    /// </summary>
    public class DateTimeJavaScriptConverter : JavaScriptConverter
    {
        /// <summary>
        /// SupportedTypes property.
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return new[] { typeof(DateTime) }; }
        }

        /// <summary>
        /// Serialize method.
        /// </summary>
        /// <param name="obj">DateTime value</param>
        /// <param name="serializer">serializer</param>
        /// <returns></returns>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            // A converter can only return a dictionary; the serializer writes a Uri as its text, so
            // the date travels as a Uri that is also an (empty) dictionary.
            return new DateText(((DateTime)obj).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Deserialize method.
        /// </summary>
        /// <param name="dictionary">dictionary</param>
        /// <param name="type">type</param>
        /// <param name="serializer">serializer</param>
        /// <returns></returns>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            return new JavaScriptSerializer().ConvertToType(dictionary, type);
        }

        private class DateText : Uri, IDictionary<string, object>
        {
            public DateText(string text) : base(text, UriKind.Relative)
            {
            }

            public object this[string key] { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

            public ICollection<string> Keys { get { return new string[0]; } }

            public ICollection<object> Values { get { return new object[0]; } }

            public int Count { get { return 0; } }

            public bool IsReadOnly { get { return true; } }

            public void Add(string key, object value) { throw new NotSupportedException(); }

            public void Add(KeyValuePair<string, object> item) { throw new NotSupportedException(); }

            public void Clear() { throw new NotSupportedException(); }

            public bool Contains(KeyValuePair<string, object> item) { return false; }

            public bool ContainsKey(string key) { return false; }

            public void CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) { }

            public bool Remove(string key) { throw new NotSupportedException(); }

            public bool Remove(KeyValuePair<string, object> item) { throw new NotSupportedException(); }

            public bool TryGetValue(string key, out object value) { value = null; return false; }

            public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { yield break; }

            IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }
        }
    }
}
