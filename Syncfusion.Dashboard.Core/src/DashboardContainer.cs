using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.UI;
using Syncfusion.Dashboard.Core.AutoRefreshConfiguration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Exceptions;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Core.Properties;
using Syncfusion.Dashboard.Core.Variable;
using Syncfusion.Dashboard.Core.Widget;

namespace Syncfusion.Dashboard.Core
{
    /// <summary>
    /// Container object for all the Datasources, widgets, filters, variables present in a particular Dashboard
    /// </summary>
    public sealed class DashboardContainer
    {
        #region [variable declaration]

        private BufferConnectionBase bufferParameters;

        #endregion [variable declaration]

        #region [Properties]

        /// <summary>
        /// Gets the Filter used for Serialization Deserialization
        /// </summary>
        public static string SaveFileFilter
        {
            get { return Resources.DashboardFileFilter; }
        }

		/// <summary>
		/// Gets a value indicating whether this dashboard is loaded on the designer or deployed.
		/// </summary>
		public static bool IsDesignTime { get; set; }

		/// <summary>
		/// Gets the file extension for widget item
		/// </summary>
		public static string WidgetFileExtension
        {
            get { return Resources.DashboardContainer_WidgetFileFilter.Substring(Resources.DashboardContainer_WidgetFileFilter.IndexOf('.')); }
        }

		/// <summary>
		/// Gets the file extension for dashboard item
		/// </summary>
		public static string DashboardFileExtension
        {
            get { return Resources.DashboardFileFilter.Substring(Resources.DashboardFileFilter.IndexOf('.')); }
        }

        /// <summary>
        /// Gets the file extension of a datasource item template
        /// </summary>
        public static string DataSourceFileExtension
        {
            get { return Resources.DataSourceFileFilter.Substring(Resources.DataSourceFileFilter.IndexOf('.')); }
        }

        /// <summary>
        /// Gets and sets the default buffer connection to be used to perform DataSource related operations.
        /// </summary>
        public BufferConnectionBase DefaultBuffer
        {
            get
            {
                if (bufferParameters == null)
                {
                    bufferParameters = CoreConfiguration.Instance.CoreRepository.LoadBufferDefaultConnection(BufferUpdateManager.FilePath, this);
                    if (bufferParameters == null)
                    {
                        bufferParameters = CoreConfiguration.Instance.ConnectionFactory.GetPlugins().FirstOrDefault(p => p.IsRelational)?.BuildNewConnection(this) as BufferConnectionBase;
                        if (bufferParameters is IFileBased)
                        {
                            var defaultSqliteFilePath = Path.ChangeExtension(Path.Combine(ConfigFileResolver.ConfigInfo.AppDataPath, "default_buffer"), "sqlite");
                            if (!File.Exists(defaultSqliteFilePath))
                            {
                                var parentFolder = Path.GetDirectoryName(defaultSqliteFilePath);
                                if (!Directory.Exists(parentFolder))
                                {
                                    Directory.CreateDirectory(parentFolder);
                                }
                            }
                            (bufferParameters as IFileBased).FileProperties.FilePath = defaultSqliteFilePath;
                        }
                    }
                }
                return bufferParameters;
            }

            set
            {
                bufferParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets the ID of the backing DashboardContainer
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// Gets or sets the Name of the backing DashboardContainer
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description of the backing DashboardContainer
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets a bool value indicating whether or not to enable comments in drilldown widgets belonging to a Dashboard
        /// </summary>
        public bool EnableComment { get; set; }

        /// <summary>
        /// Gets or sets the collection of ParameterColumn belonging to backing DashboardContainer
        /// </summary>
        public ItemCollection<ParameterColumn> ParameterColumns { get; set; }

        /// <summary>
        /// Gets or sets the Automatic Refresh setting
        /// </summary>
        public AutoRefreshSetting RefreshSettings { get; set; }

        /// <summary>
        /// Gets the collection of connections belonging to the backing DashboardContainer
        /// </summary>
        public ItemCollection<ConnectionBase> Connections { get; private set; }

        /// <summary>
        /// Gets the collection of datasources belonging to the backing DashboardContainer
        /// </summary>
        public ItemCollection<DataSource> DataSources { get; private set; }

        /// <summary>
        /// Gets the collection of widgets belonging to the backing DashboardContainer
        /// </summary>
        public ItemCollection<WidgetConfigurationBase> Widgets { get; private set; }

        /// <summary>
        /// Gets the collection of parameters belonging to the backing DashboardContainer
        /// </summary>
        public ItemCollection<VariableParameter> Parameters { get; private set; }

        /// <summary>
        /// Gets or sets the file path of the backing DashboardContainer
        /// </summary>
        public string FilePath { get; set; }

        #endregion [Properties]

        #region [Methods]

        /// <summary>
        /// Creates a new DashboardContainer with a new GUID
        /// </summary>
        /// <returns>New instance of the DashboardContainer</returns>
        public static DashboardContainer New()
        {
            var container = new DashboardContainer(Guid.NewGuid(), Resources.Dashboard_NewName);
            return container;
        }

        /// <summary>
        /// Loads a DashboardContainer from the parameters provided
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="enableComment"></param>
        public static DashboardContainer Load(Guid id, string name, string description, bool enableComment, AutoRefreshSetting refreshConfigurations)
        {
            return new DashboardContainer(id, name, description,enableComment, refreshConfigurations);
        }

        /// <summary>
        /// Loads a dashboard from the given file
        /// </summary>
        /// <param name="filePath">File Path</param>
        /// <returns>OperationResult of loaded dashboard of type <see cref="DashboardContainer"/></returns>
        public static async Task<OperationResult<DashboardContainer>> LoadAsync(string filePath)
        {
            return await LoadAsync(filePath, CancellationToken.None);
        }

        /// <summary>
        /// Loads a dashboard from the given file
        /// </summary>
        /// <param name="filePath">File Path</param>
        /// <returns>OperationResult of loaded dashboard of type <see cref="DashboardContainer"/></returns>
        public static async Task<OperationResult<DashboardContainer>> LoadAsync(string filePath, CancellationToken token)
        {
            OperationResult<DashboardContainer> orResult = new OperationResult<DashboardContainer>();
            if (token.IsCancellationRequested)
            {
                orResult.WasCancelled = true;
                return orResult;
            }

            if (IsFilePathTemplate(filePath))
            {
                orResult.Result = DashboardContainer.New();
                var loadResult = await orResult.Result.LoadTemplateAsync(filePath, token);
                if (loadResult.HasError)
                {
                    orResult.Exception = loadResult.Exception;
                }

                return orResult;
            }

            var tempFolder = Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetTempFileName(), String.Empty).TrimEnd(".".ToCharArray()));
            Directory.CreateDirectory(tempFolder);
            string tempFilePath = Path.Combine(tempFolder, Path.GetFileName(filePath));

            try
            {
                File.Copy(filePath, tempFilePath);

                await Task.Run(() =>
                {
                    ZipFile.ExtractToDirectory(tempFilePath, tempFolder);
                });

                if (token.IsCancellationRequested)
                {
                    orResult.WasCancelled = true;
                    return orResult;
                }

                var depSourceFolderPath = Path.Combine(tempFolder, Settings.Default.DepenciesFolder);
                if (Directory.Exists(depSourceFolderPath))
                {
                    var updateResult = UpdateDependencyFolderAsync(depSourceFolderPath, token);
                    if (updateResult.HasError)
                    {
                        orResult.Exception = updateResult.Exception;
                    }
                }

                if (token.IsCancellationRequested)
                {
                    orResult.WasCancelled = true;
                    return orResult;
                }

                var dashboard = CoreConfiguration.Instance.CoreRepository.LoadDashboard(Path.Combine(tempFolder, Settings.Default.DashboardSaveFileName));

                orResult.Result = dashboard;
            }
            catch (Exception e) when (e is OperationCanceledException || e is TaskCanceledException)
            {
                orResult.WasCancelled = true;
            }
            catch (Exception)
            {
                //// FOR backward compatibility condition failed , so load it as file.
                var tempDsFilePath = Path.Combine(tempFolder, Path.GetFileName(filePath));
                try
                {
                    using (var source = File.Open(filePath, FileMode.Open))
                    {
                        using (var target = File.Create(tempDsFilePath))
                        {
                            await source.CopyToAsync(target);
                        }
                    }
                }
                catch (Exception)
                {
                    //// The load failure is reported through the result below.
                }

                orResult.Exception = new DashboardException(DashboardErrorCode.IO_LoadFailed, String.Format(CultureInfo.InvariantCulture, Resources.DashboardContainer_LoadFileFailFormat, filePath), false);
            }
            finally
            {
                Directory.Delete(tempFolder, true);
            }

            if (orResult.Result != null && !orResult.WasCancelled)
            {
                orResult.Result.FilePath = filePath;
            }

            if (!orResult.WasCancelled)
            {
                orResult.Result = orResult.Result ?? New();
            }

            return orResult;
        }

        /// <summary>
        /// Returns the File filter to be used for the given template type.
        /// </summary>
        /// <param name="templateType"></param>
        /// <returns></returns>
        public static string GetTemplateFileFilter(Type templateType)
        {
            if (typeof(DataSource).IsAssignableFrom(templateType))
            {
                return Resources.DataSourceFileFilter;
            }
            else if (typeof(WidgetConfigurationBase).IsAssignableFrom(templateType))
            {
                return Resources.DashboardContainer_WidgetFileFilter;
            }
            else if (typeof(DashboardContainer).IsAssignableFrom(templateType))
            {
                return Resources.DashboardFileFilter;
            }
            else
            {
                return CoreConfiguration.Instance.CoreRepository.ItemTemplateFileFilter;
            }
        }

        public static string GetTemplateExtension(Type templateType)
        {
            if (typeof(DataSource).IsAssignableFrom(templateType))
            {
                return DataSourceFileExtension;
            }
            else if (typeof(WidgetConfigurationBase).IsAssignableFrom(templateType))
            {
                return WidgetFileExtension;
            }
            else
            {
                return CoreConfiguration.Instance.CoreRepository.ItemTemplateFileFilter.Substring(CoreConfiguration.Instance.CoreRepository.ItemTemplateFileFilter.IndexOf('.'));
            }
        }

        private static bool IsFilePathTemplate(string filePath)
        {
            var extension = Path.GetExtension(filePath);
            return extension.Equals(DataSourceFileExtension, StringComparison.OrdinalIgnoreCase) ||
                extension.Equals(WidgetFileExtension, StringComparison.OrdinalIgnoreCase);
        }

        private static OperationResult<bool> UpdateDependencyFolderAsync(string depdencySourceFolderPath, CancellationToken token)
        {
            OperationResult<bool> orResult = new OperationResult<bool>();
            if (token.IsCancellationRequested)
            {
                orResult.WasCancelled = true;
                return orResult;
            }

            try
            {
                var destinationDependencyFolder = Path.Combine(DependencyManager.RootFolderPath, Settings.Default.DepenciesFolder);

                foreach (string folderPath in Directory.GetDirectories(depdencySourceFolderPath, "*", SearchOption.AllDirectories))
                {
                    Directory.CreateDirectory(folderPath.Replace(depdencySourceFolderPath, destinationDependencyFolder));
                }

                foreach (string filePath in Directory.GetFiles(depdencySourceFolderPath, "*.*", SearchOption.AllDirectories))
                {
                    string destination = filePath.Replace(depdencySourceFolderPath, destinationDependencyFolder);
                    System.IO.File.Copy(filePath, destination, overwrite: true);
                }

                orResult.Result = true;
            }
            catch (Exception e) when (e is OperationCanceledException || e is TaskCanceledException)
            {
                orResult.WasCancelled = true;
            }
            catch (Exception)
            {
                orResult.Result = false;
                orResult.Exception = new DashboardException(DashboardErrorCode.IO_LoadFailed, Resources.Err_UpdateDependencyFolderUser, false);
            }

            return orResult;
        }

        #endregion [Methods]

        #region [Constructors]

        /// <summary>
        /// Constructor for DashboardContainer, is private because instance should be created via static methods only
        /// </summary>
        /// <param name="id">ID for the DashboardContainer</param>
        /// <param name="name">Name for the DashboardContainer</param>
        private DashboardContainer(Guid id, string name)
            : this(id, name, string.Empty,true, new AutoRefreshSetting())
        { }

        /// <summary>
        /// Constructor for DashboardContainer, is private because instance should be created via static methods only
        /// </summary>
        /// <param name="id">ID for the DashboardContainer</param>
        /// <param name="name">Name for the DashboardContainer</param>
        /// <param name="description">Description for the DashboardContainer</param>
        /// <param name="enableComment">Comments to be enabled or not for Drilldown widgets in a DashboardContainer</param>
        private DashboardContainer(Guid id, string name, string description, bool enableComment, AutoRefreshSetting refreshConfig)
        {
            Id = id;
            Name = name;
            Description = description;
            EnableComment = enableComment;
            RefreshSettings = refreshConfig;
            Init(Enumerable.Empty<ConnectionBase>(), Enumerable.Empty<DataSource>(), Enumerable.Empty<VariableParameter>(), Enumerable.Empty<WidgetConfigurationBase>(), Enumerable.Empty<ParameterColumn>());
        }

        #endregion [Constructors]

        #region [Implementation]

        /// <summary>
        /// Initializes all the members of the DashboardContainer 
        /// (invoked while loading dashboard from file)
        /// </summary>
        /// <param name="connections">Connections of the datasource.</param>
        /// <param name="datasources">Datasource to be added to the backing dashboardcontainer.</param>
        /// <param name="variables">Variables of the datasource.</param>
        /// <param name="widgets">Widget</param>
        /// <param name="parameterColumns">collection of parameter </param>
        public void Init(IEnumerable<ConnectionBase> connections, IEnumerable<DataSource> datasources, IEnumerable<VariableParameter> variables, IEnumerable<WidgetConfigurationBase> widgets, IEnumerable<ParameterColumn> parameterColumns)
        {
            Connections = new ItemCollection<ConnectionBase>(connections, Resources.Connection_NewNameBase, this);
            DataSources = new ItemCollection<DataSource>(datasources, Resources.DataSource_NewNameBase, this);
            Widgets = new ItemCollection<WidgetConfigurationBase>(widgets, Resources.Widget_NewNameBase, this);
            Parameters = new ItemCollection<VariableParameter>(variables, Resources.Variable_NewNameBase, this);
            ParameterColumns = new ItemCollection<ParameterColumn>(parameterColumns, Resources.DataSource_LabelParameter, this);
        }

        /// <summary>
        /// Gets the CommonVariable with same name as parameter provided
        /// </summary>
        /// <param name="parameterName">control name of the CommonVariable</param>
        /// <returns>returns CommonVariable with same name as parameter provided</returns>
        public VariableParameter GetParameterByName(string parameterName)
        {
            return Parameters.GetByName(parameterName);
        }

        /// <summary>
        /// This method returns back widgets that needs to be refresh on variable bindings value changes
        /// </summary>
        /// <param name="binding"></param>
        /// <param name="newValues"></param>
        /// <returns></returns>
        public IEnumerable<string> InvalidatedWidgets(VariableBinding binding, IEnumerable<string> newValues)
        {

            return null;

        }

        /// <summary>
        /// Clears Master Filter of a Widget.
        /// </summary>
        /// <param name="masterWidgetId"></param>
        /// <returns>List of effected widgets</returns>
        public IEnumerable<string> ClearMasterFilter(string masterWidgetId)
        {

            return null;
        }

        /// <summary>
        /// Saves a Dashboard.
        /// </summary>
        /// <param name="filePath">Path to the Dashboard file</param>
        /// <param name="token">CancellationToken</param>
        /// <param name="rememberFilePath">Flag to save the dashboard file path after save.</param>
        /// <returns>True if saved successfully else false.</returns>
        public async Task<bool> SaveAsync(string filePath, CancellationToken token, bool rememberFilePath = false)
        {
            var dependencies = GetDependencies();
            bool result = await SaveItemAsArchiveAsync(filePath, dependencies, async tempFolder => await Task.Factory.StartNew(() => CoreConfiguration.Instance.CoreRepository.Save(this, Path.Combine(tempFolder, Settings.Default.DashboardSaveFileName))), token);

            if (result && rememberFilePath)
            {
                FilePath = filePath;
            }

            return result;
        }

        /// <summary>
        /// Loads a Dashboard template.
        /// </summary>
        /// <param name="filePath">Path to the template</param>
        /// <returns>OperationResult to indicate whether loaded successfully.</returns>
        public async Task<OperationResult<bool>> LoadTemplateAsync(string filePath)
        {
            return await LoadTemplateAsync(filePath, CancellationToken.None);
        }

        /// <summary>
        /// Loads a Dashboard template.
        /// </summary>
        /// <param name="filePath">Path to the template</param>
        /// <returns>OperationResult to indicate whether loaded successfully.</returns>
        public async Task<OperationResult<bool>> LoadTemplateAsync(string filePath, CancellationToken token)
        {
            return new OperationResult<bool>();
        }

        /// <summary>
        /// Saves a Template.
        /// </summary>
        /// <param name="template">Object subjected to saving</param>
        /// <param name="filePath">File Path to save.</param>
        /// <returns>Async task returned indicating whether the operationis complete.</returns>
        public async Task<bool> SaveTemplateAsync<T>(T template, string filePath, CancellationToken token)  where T : IItem
        {
            token.ThrowIfCancellationRequested();
            IItem item = template;
            if (item != null)
            {
                if (item is DataSource dataSource)
                {
                    return await SaveDataSourceAsync(dataSource, filePath, token);
                }

                if (item is WidgetConfigurationBase widget)
                {
                    return await SaveWidgetAsync(widget, filePath, token);
                }
            }

            return CoreConfiguration.Instance.CoreRepository.SaveTemplate(template, filePath);
        }

        /// <summary>
        /// Saves an Item as an archive file.
        /// </summary>
        /// <param name="filePath">File path to save.</param>
        /// <param name="dependencies">dependencies of the item that need to saved along.</param>
        /// <param name="saveAction">Action to be performed to save the Item into its file.</param>
        /// <param name="token">CancellationToken.</param>
        /// <returns>Async task returned indicating whether the operationis complete.</returns>
        private async Task<bool> SaveItemAsArchiveAsync(string filePath, IEnumerable<DependencyInfo> dependencies, Func<string, Task<bool>> saveAction, CancellationToken token)
        {
            return false;
        }

        /// <summary>
        /// Saves a file into its own DataSource file.
        /// </summary>
        /// <param name="ds">Datasource to be saved.</param>
        /// <param name="filePath">File path in which to save.</param>
        /// <param name="token">CancellationToken.</param>
        /// <returns>True if saved succssfully else false.</returns>
        private async Task<bool> SaveDataSourceAsync(DataSource ds, string filePath, CancellationToken token)
        {
            return false;
        }

        /// <summary>
        /// Saves a widget.
        /// </summary>
        /// <param name="widget">Widget template to be saved.</param>
        /// <param name="filePath">File path of template file.</param>
        /// <param name="token">CancellationToken.</param>
        /// <returns>True if saved successfully else false.</returns>
        private async Task<bool> SaveWidgetAsync(WidgetConfigurationBase widget, string filePath, CancellationToken token)
        {
            return false;
        }

        /// <summary>
        /// Clones the backing DashboardContainer.
        /// </summary>
        /// <param name="newId">Flag denoting whether the cloned object should have new Id</param>
        /// <returns></returns>
        public DashboardContainer Clone(bool newId = false)
        {
            var clone = new DashboardContainer(newId ? Guid.NewGuid() : this.Id, newId ? Resources.Dashboard_NewName : this.Name);
            clone.DefaultBuffer = this.DefaultBuffer;
            clone.Description = this.Description;
            clone.EnableComment = this.EnableComment;
            clone.FilePath = this.FilePath;
            clone.RefreshSettings = this.RefreshSettings;
            this.Connections?.ToList().ForEach(connection => clone.Connections.Add(connection.Clone(false) as ConnectionBase));
            this.DataSources?.ToList().ForEach(datasource => clone.DataSources.Add(datasource.Clone(false) as DataSource));
            this.ParameterColumns?.ToList().ForEach(param => clone.ParameterColumns.Add(param.Clone(false) as ParameterColumn));
            this.Parameters?.ToList().ForEach(param => clone.Parameters.Add(param.Clone(false) as VariableParameter));
            this.Widgets?.ToList().ForEach(widget => clone.Widgets.Add(widget.Clone(false) as WidgetConfigurationBase));
            return clone;
        }

        /// <summary>
        /// Gets the list of dependent files used by widgets, datasources and parameter states
        /// </summary>
        /// <returns>IEnumerable of DependencyInfo.</returns>
        private IEnumerable<DependencyInfo> GetDependencies()
        {
            List<DependencyInfo> dependentFiles = new List<DependencyInfo>();
            foreach (var connection in this.Connections.OfType<IDependent>())
            {
                dependentFiles.AddRange(connection.GetDependencies());
            }

            foreach (var datasource in this.DataSources.OfType<IDependent>())
            {
                dependentFiles.AddRange(datasource.GetDependencies());
            }

            foreach (var widget in this.Widgets.OfType<IDependent>())
            {
                dependentFiles.AddRange(widget.GetDependencies());
            }

            foreach (var parameter in this.Parameters.OfType<IDependent>())
            {
                dependentFiles.AddRange(parameter.GetDependencies());
            }

            return dependentFiles;
        }

        #endregion [Implementation]
    }
}
