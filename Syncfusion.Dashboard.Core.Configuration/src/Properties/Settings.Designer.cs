using System.CodeDom.Compiler;

namespace Syncfusion.Dashboard.Core.Configuration.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.3.0.0")]
	public sealed class Settings : System.Configuration.ApplicationSettingsBase
	{
		#region Private static fields
		private static Settings defaultInstance = (Settings)Synchronized(new Settings());

		#endregion

		#region Public static properties
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		#endregion

		#region Public properties
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Connections")]
        public string ConnectionFolderPath
		{
			get
			{
				return ((string)(this["ConnectionFolderPath"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("Widgets")]
		public string WidgetsFolderPath
		{
			get
			{
				return ((string)(this["WidgetsFolderPath"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("config.plugin")]
		public string PluginConfigFileName
		{
			get
			{
				return ((string)(this["PluginConfigFileName"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute(";")]
		public char PluginConfigFileSeparator
		{
			get
			{
				return ((char)(this["PluginConfigFileSeparator"]));
			}
		}
		#endregion
	}
}
