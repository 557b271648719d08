/*
 * Console entry point for the migration. It registers process-level handlers, maximizes the window
 * on Windows, builds the ResourceManager (prompting for folders when app settings do not supply
 * them), loads connection plugins, and then runs one migration pass. If initialization fails, the
 * error is logged and the program waits for input before ending; otherwise it waits for Enter
 * after the run. The exit and unload handlers flush the processed and failed logs.
 */
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Plugin;
using System;

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Jalritia.Migration.Utility
{
    class Program
    {
        /// <summary>
        /// With DeleteMenu, MF_BYCOMMAND makes the position argument a command identifier, so
        /// SC_MAXIMIZE names the Maximize item of the window's system menu.
        /// </summary>
        private const int MF_BYCOMMAND = 0x00000000;
        private const int SC_MAXIMIZE = 0xF030;
        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, Int32 nCmdShow);
        [DllImport("user32.dll")]
        public static extern int DeleteMenu(IntPtr hMenu, int nPosition, int wFlags);
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        static void Main(string[] args)
        {

            // Runs first so the unhandled-exception logging and exit flushing are in place before
            // any other work.
            Init();
            Console.BackgroundColor = ConsoleColor.DarkBlue;
            Console.Clear();
            Utility.DrawInConsoleBox("DASHBOARD MIGRATION UTILITY");
            Console.WriteLine("\nInitializing");
            Utility.DrawLine();



            if (!InitResources())
            {
                Console.Read();
            }
            else
            {
                Utility.DrawLine();
                Utility.InitMode();
                var migrator = new Migrator();
                migrator.UpdateIMDBConnection();
                Console.ReadLine();
            }

        }

        private static bool InitResources()
        {
            try
            {
                Utility.LogInfo("Initializing resources");
                // The constructor throws on invalid configuration, and the catch below turns that
                // into a false return so Main stops before migrating.
                ResourceManager.Instance = new ResourceManager();
                if (!ResourceManager.Instance.UseKeyFromAppSettings)
                {
                    Console.WriteLine("Enter Source Folder Path:");
                    // Typed paths are not checked here; a wrong source path surfaces later as an
                    // exception from Directory.GetFiles, which the migration run catches and logs.
                    ResourceManager.Instance.SourceFolderPath = Console.ReadLine();
                    Console.WriteLine("Enter Destination Folder Path:");
                    ResourceManager.Instance.DestinationFolderPath = Console.ReadLine();
                }
                #region Initialize connection plugin factory

                Utility.LogInfo("Loading plugins");
                // Plugins are loaded from Plugins\Connections under the executable's directory,
                // which is not the plugin:path folder that ResourceManager validates.
                CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(AppDomain.CurrentDomain.BaseDirectory + @"Plugins\Connections", string.Empty);
                var plugins = CoreConfiguration.Instance.ConnectionFactory.GetPlugins().Cast<IConnectionPlugin>();

                #endregion
            }
            catch (Exception ex)
            {
                Utility.LogError(ex);
                return false;
            }
            return true;
        }

        static void Init()
        {
            AppDomain.CurrentDomain.DomainUnload += CurrentDomain_DomainUnload;
            AppDomain.CurrentDomain.ProcessExit += CurrentDomain_ProcessExit;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            // user32 exists only on Windows; elsewhere the console window is left as it is.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Maximize();
        }

        static void Maximize()
        {
            Process p = Process.GetCurrentProcess();
            ShowWindow(p.MainWindowHandle, 3);
            // Removing the system menu's Maximize item keeps the user from toggling the window
            // state through that menu.
            DeleteMenu(GetSystemMenu(p.MainWindowHandle, false), SC_MAXIMIZE, MF_BYCOMMAND);
        }

        private static void CurrentDomain_DomainUnload(object sender, EventArgs e)
        {
            ResourceManager.Flush();
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // This only records the exception text; the process still ends afterwards.
            ResourceManager.LogException(e.ExceptionObject.ToString());
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            ResourceManager.Flush();
        }
    }
}
