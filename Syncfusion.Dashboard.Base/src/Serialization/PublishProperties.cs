/*
 * Groups the publish metadata for a dashboard, its data sources and its widgets as lists of name,
 * title, category and description entries. DatasourceProperty is an input-only alias: a non-null
 * list assigned to it becomes DataSources itself. ShouldSerializeDatasourceProperty returns false,
 * so only DataSources is written.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Dashboard.Base.Serialization
{
    /// <summary>
    /// Represents the PublishProperties class.
    /// </summary>
    public class PublishProperties
    {
        private List<PublishItemProperty> dashboardProperty = new List<PublishItemProperty>();
        /// <summary>
        /// Gets or sets the DashboardProperty
        /// </summary>        
        public List<PublishItemProperty> DashboardProperty
        {
            get
            {
                return dashboardProperty;
            }

            set
            {
                dashboardProperty = value;
            }
        }

        /// <summary>
        /// Starts null, unlike the other lists here. Its getter returns only what was last assigned
        /// through this alias.
        /// </summary>
        private List<PublishItemProperty> datasourceProperty;
        public List<PublishItemProperty> DatasourceProperty
        {
            get
            {
                return datasourceProperty;
            }

            set
            {
                datasourceProperty = value;
                if (datasourceProperty != null)
                {
                    // The list is shared, not copied, so later edits through either property
                    // appear in both. A null assignment leaves DataSources unchanged.
                    dataSources = datasourceProperty;
                }
            }
        }

        private List<PublishItemProperty> dataSources = new List<PublishItemProperty>();
        public List<PublishItemProperty> DataSources
        {
            get
            {
                return dataSources;
            }

            set
            {
                dataSources = value;
            }
        }

        private List<PublishItemProperty> widgetProperty = new List<PublishItemProperty>();
        /// <summary>
        /// Gets or sets the WidgetProperty
        /// </summary>
        public List<PublishItemProperty> WidgetProperty
        {
            get
            {
                return widgetProperty;
            }

            set
            {
                widgetProperty = value;
            }
        }

        /// <summary>
        /// The XmlSerializer ShouldSerialize pattern: the alias is never emitted.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeDatasourceProperty()
        {
            return false;
        }
    }
}
