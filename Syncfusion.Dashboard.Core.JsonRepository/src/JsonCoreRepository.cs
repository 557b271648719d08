using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.Widget;
using Syncfusion.Dashboard.Core.Variable;
using Syncfusion.Dashboard.Core.DataSources;

namespace Syncfusion.Dashboard.Core.JsonRepository
{
    /// <summary>
    /// Represents the core JSON representation
    /// </summary>
    public sealed class JsonCoreRepository : ICoreRepository
    {
        #region "Attributes"

        /// <summary>
        /// Synchro for serialization
        /// </summary>
        private static readonly object Synclock = new object();

        #endregion

        #region "Private methods"

        /// <summary>
        /// Save an object into a json file
        /// </summary>
        /// <param name="obj">Object to save</param>
        /// <param name="filePath">output json file</param>
        /// <param name="useItemTemplate">true to store the data using JsonItemTemplate</param>
        /// <returns></returns>
        private static bool SaveInternal(object obj, string filePath, bool useItemTemplate = true)
        {
            if (obj != null)
            {
                string serializedObject = null;

                if (useItemTemplate)
                {
                    serializedObject = JsonConvert.SerializeObject(new JsonItemTemplate() { Template = obj }, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
                }
                else
                {
                    serializedObject = JsonConvert.SerializeObject(obj, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
                }

                lock (Synclock)
                {
                    File.WriteAllText(filePath, serializedObject, Encoding.UTF8);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Load an object from a json file
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="filePath">Input json file</param>
        /// <returns>Instance of object type</returns>
        private static T LoadInternal<T>(string filePath) where T : class
        {
            T result = null;

            if (File.Exists(filePath))
            {
                string serializedObject = File.ReadAllText(filePath);

                if (!string.IsNullOrWhiteSpace(serializedObject))
                {
                    result = JsonConvert.DeserializeObject<T>(serializedObject, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new DashboardTypeBinder() });

                }
            }

            return result;
        }

        /// <summary>
        /// Binds the type names of a stored item only to the dashboard's own types, and to values, lists,
        /// dictionaries and arrays of them, so that a loaded file creates no other type
        /// </summary>
        private sealed class DashboardTypeBinder : DefaultSerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = base.BindToType(assemblyName, typeName);
                if (!IsDashboardType(type))
                {
                    throw new JsonSerializationException("Type '" + typeName + "' is not a dashboard type.");
                }

                return type;
            }

            private static bool IsDashboardType(Type type)
            {
                if (type.IsArray)
                {
                    return IsDashboardType(type.GetElementType());
                }

                if (type.IsGenericType && (type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel" || type.GetGenericTypeDefinition() == typeof(Nullable<>)))
                {
                    return type.GetGenericArguments().All(IsDashboardType);
                }

                return type == typeof(string) || (type.IsValueType && type.Assembly == typeof(object).Assembly) || type.Assembly.GetName().Name.StartsWith("Syncfusion.Dashboard.", StringComparison.Ordinal);
            }
        }

        #endregion

        #region "Public properties"

        /// <summary>
        /// Gets the dashboard file filter.
        /// </summary>
        /// <value>The dashboard file filter.</value>
        public string DashboardFileFilter
        {
            get { return "Fichier Json|*.json"; }
        }

        /// <summary>
        /// Gets the item template file filter.
        /// </summary>
        /// <value>The item template file filter.</value>
        public string ItemTemplateFileFilter
        {
            get { return "Fichier Json|*.json"; }
        }

        #endregion

        #region "Public methods"

        /// <summary>
        /// Saves the template.
        /// </summary>
        /// <param name="savedObject">The template.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public bool SaveTemplate(object savedObject, string filePath)
        {
            var widget = savedObject as WidgetConfigurationBase;
            if (widget != null)
            {
                return SaveInternal(widget.ToJson(), filePath);
            }

            var dataSource = savedObject as DataSource;
            if (dataSource != null)
            {
                return SaveInternal(dataSource.ToJson(), filePath);
            }

            var connectionSource = savedObject as ConnectionBase;
            if (connectionSource != null)
            {
                return SaveInternal(connectionSource.ToJson(), filePath);
            }

            var variable = savedObject as VariableParameter;
            if (variable != null)
            {
                return SaveInternal(variable.ToJson(), filePath);
            }

            return false;
        }

        /// <summary>
        /// Loads the template.
        /// </summary>
        /// <typeparam name="T">The type of model (<see cref="WidgetConfigurationBase"/>, DataSource, connection or variable).</typeparam>
        /// <param name="filePath">The file path.</param>
        /// <param name="dashboard">The dashboard.</param>
        /// <returns></returns>
        public T LoadTemplate<T>(string filePath, DashboardContainer dashboard) where T : class
        {
            var templateJson = LoadInternal<JsonItemTemplate>(filePath);
            if (templateJson == null)
            {
                return null;
            }

            if (typeof(WidgetConfigurationBase).IsAssignableFrom(typeof(T)))
            {
                var widget = templateJson.Template as JsonWidgetConfigurationBase;
                if (widget != null)
                {
                    return widget.ToModelWidgetConfigurationBase(dashboard) as T;
                }
            }
            else if (typeof(DataSource).IsAssignableFrom(typeof(T)))
            {
                var dataSource = templateJson.Template as JsonDataSource;
                if (dataSource != null)
                {
                    return dataSource.ToModelDataSource(dashboard) as T;
                }
            }
            else
            {
                var connection = templateJson.Template as JsonConnectionBase;
                if (connection != null)
                {
                    return connection.ToModelConnectionBase(dashboard) as T;
                }

                var variable = templateJson.Template as JsonVariableParameter;
                if (variable != null)
                {
                    return variable.ToModelVariableParameter(dashboard) as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the specified object. 
        /// </summary>
        /// <param name="savedObject">The object.</param>
        /// <param name="filePath">The file path.</param>
        public bool Save(DashboardContainer savedObject, string filePath)
        {
            JsonDashboardContainer objToSave = null;
            if (savedObject != null)
            {
                objToSave = savedObject.ToJson();
            }

            return SaveInternal(objToSave, filePath, false);
        }

        /// <summary>
        /// Loads the dashboard.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public DashboardContainer LoadDashboard(string filePath)
        {
            var dashboard = LoadInternal<JsonDashboardContainer>(filePath);
            if (dashboard == null)
            {
                return null;
            }

            return dashboard.ToModelDashboardContainer();
        }

        /// <summary>
        /// Saves the specified default buffer.
        /// </summary>
        /// <param name="savedObject">The default buffer.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="dashboard">The dashboard.</param>
        public bool Save(BufferUpdateManager savedObject, string filePath, DashboardContainer dashboard)
        {
            JsonBufferUpdateManager objToSave = null;
            if (savedObject != null)
            {
                objToSave = savedObject.ToJson(dashboard.DefaultBuffer);
            }

            return SaveInternal(objToSave, filePath, false);
        }

        /// <summary>
        /// Loads the buffer.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        public BufferUpdateManager LoadBuffer(string filePath)
        {
            var bufferUpdateManager = LoadInternal<JsonBufferUpdateManager>(filePath);
            if (bufferUpdateManager == null)
            {
                return null;
            }

            return bufferUpdateManager.ToModelBufferUpdateManager();
        }

        /// <summary>
        /// Loads buffer default connection.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="dashboard">The dashboard.</param>
        /// <returns></returns>
        public BufferConnectionBase LoadBufferDefaultConnection(string filePath, DashboardContainer dashboard)
        {
            var bufferUpdateManager = LoadInternal<JsonBufferUpdateManager>(filePath);
            if (bufferUpdateManager != null && bufferUpdateManager.DefaultBuffer != null)
            {
                return bufferUpdateManager.DefaultBuffer.ToModelConnectionBase(dashboard) as BufferConnectionBase;
            }

            return null;
        }

        /// <summary>
        /// Save dashboard into string
        /// </summary>
        /// <param name="saveObj">dashboard</param>
        public string Save(DashboardContainer saveObj)
        {
            string jsonString = null;
            JsonDashboardContainer jsonObj = null;

            if (saveObj != null)
            {
                jsonObj = saveObj.ToJson();
            }

            if (jsonObj != null)
            {
                jsonString = JsonConvert.SerializeObject(jsonObj, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
            }

            return jsonString;
        }

        /// <summary>
        /// Loads the dashboard instance from string.
        /// </summary>
        public DashboardContainer LoadDashboardFromString(string jsonString)
        {
            JsonDashboardContainer jsonObj = null;
            if (!string.IsNullOrEmpty(jsonString))
            {
                jsonObj = JsonConvert.DeserializeObject<JsonDashboardContainer>(jsonString, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto, SerializationBinder = new DashboardTypeBinder() });
            }

            return jsonObj.ToModelDashboardContainer();
        }

        #endregion
    }
}
