namespace Syncfusion.Dashboard.Web.Data.Handler
{
    using System.Collections.Generic;

    /// <summary>
    /// A table or column the user selected in the designer's schema tree; Items holds the columns or nested fields.
    /// </summary>
    public class SelectedTableSchema
    {
        public string Name { get; set; }

        public string DataType { get; set; }

        public string FiniteArraySchemaType { get; set; }

        public int InnerArrayCount { get; set; }

        public bool IsAnonymousSchema { get; set; }

        public string ParentSchemaName { get; set; }

        public string SchemaType { get; set; }

        public string ValueType { get; set; }

        public bool HasChild { get; set; }

        public List<SelectedTableSchema> Items { get; set; } = new List<SelectedTableSchema>();
    }
}
