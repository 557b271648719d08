/*
 * Runs the migration tool's Migrator against a fresh pair of temporary folders and checks what it
 * writes. Each test instance creates an "in" and an "out" folder under the temp path and points
 * the shared ResourceManager singleton at them. It also restores the test configuration and builds
 * a plug-in runtime from the Connections folder beside the test assembly; Dispose deletes both
 * folders. A test writes .syds files or .sydx zip packages into the input folder with Syds and
 * Write, calls Run, then reads the output back as XML, as zip entries, or through the dashboard
 * deserializer via ConnectionOf. Because ResourceManager.Instance and CoreConfiguration.Instance
 * are static, the constructor resets them before every test.
 */
using System;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Jalritia.Migration.Utility;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Web.Serialization;
using Xunit;

namespace Tests.Migration
{
	// The migration tool as Program starts it: settings from tests/App.config (all four rewrites on, the intermediate
	// source server "oldsql", folders asked for, so set here), the SQL Server plug-in loaded from its descriptor.
	public class MigrationTests : IDisposable
	{
		/// <summary>
		/// Folder of the test assembly, taken from its CodeBase URI turned into a local path; the
		/// plug-in folder is found relative to it.
		/// </summary>
		private static string BinFolder => Path.GetDirectoryName(new Uri(typeof(MigrationTests).Assembly.CodeBase).LocalPath);

		/// <summary>
		/// Looked up by name so the tests can reach this type's non-public InitMode and Mode
		/// through reflection; GetType gives null if the assembly holds no such type.
		/// </summary>
		private static readonly Type UtilityType = typeof(Migrator).Assembly.GetType("Jalritia.Migration.Utility.Utility");

		/// <summary>
		/// Input folder the migrator reads; its parent is the per-test root that Dispose deletes.
		/// </summary>
		private readonly string source;
		/// <summary>
		/// Output folder where the migrated files are expected.
		/// </summary>
		private readonly string destination;

		public MigrationTests()
		{
			// A GUID in N format makes each test's root unique, so repeated runs never see each
			// other's files.
			var root = Path.Combine(Path.GetTempPath(), "migration-" + Guid.NewGuid().ToString("N"));
			source = Directory.CreateDirectory(Path.Combine(root, "in")).FullName;
			destination = Directory.CreateDirectory(Path.Combine(root, "out")).FullName;
			// Runs before the singletons are replaced, so each test starts from the restored
			// settings.
			TestConfiguration.Restore();
			// A new ResourceManager for each test, so the folder paths set next belong to this
			// test only.
			ResourceManager.Instance = new ResourceManager();
			ResourceManager.Instance.SourceFolderPath = source;
			ResourceManager.Instance.DestinationFolderPath = destination;
			// The SQL Server plug-in, named by the test data's ConnectionType, is loaded from
			// bin/Plugins/Connections.
			CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(Path.Combine(BinFolder, "Plugins", "Connections"), string.Empty);
		}

		public void Dispose()
		{
			// Deleting the parent of source removes the whole root, both input and output folders
			// with it.
			Directory.Delete(Path.GetDirectoryName(source), true);
		}

		/// <summary>
		/// Builds .syds XML for a SQL Server connection on the given server with a fixed database,
		/// user and password. When url is null the SourceConnectionParameters block is left out,
		/// giving a data source with no web source; for example, Syds(id, "plainsql", null) holds
		/// only ConnectionProperties.
		/// </summary>
		private static string Syds(Guid id, string server, string url)
		{
			return "<DataSource><Id>" + id + "</Id><Name>Orders</Name><ConnectionProperties><ConnectionType>SqlServer</ConnectionType>"
				+ "<ConnectionParameters><ServerName>" + server + "</ServerName><Database>olddb</Database><UserName>olduser</UserName>"
				+ "<Password>oldpass</Password></ConnectionParameters></ConnectionProperties>"
				+ (url == null ? "" : "<SourceConnectionParameters><WebConnectParameters><Url>" + url + "</Url><UserName>webuser</UserName>"
					+ "<Password>webpass</Password><RefreshInterval>Never</RefreshInterval></WebConnectParameters><ProviderType>Web</ProviderType>"
					+ "</SourceConnectionParameters>")
				+ "</DataSource>";
		}

		/// <summary>
		/// Overwrites any earlier file of that name; RetryFailedMode relies on this to replace a
		/// broken file with a valid one.
		/// </summary>
		private void Write(string name, string xml)
		{
			File.WriteAllText(Path.Combine(source, name), xml);
		}

		private static XElement Web(string xml)
		{
			// Element returns null when either element is missing, so a missing web block fails
			// the test with a NullReferenceException.
			return XDocument.Parse(xml).Root.Element("SourceConnectionParameters").Element("WebConnectParameters");
		}

		// The connection as the tool itself reads the written file back (its fields are written encrypted).
		private System.Collections.Generic.Dictionary<string, string> ConnectionOf(string name)
		{
			var container = DashboardContainer.New();
			// Reads the output file with the deserializer the tool itself uses; Single throws if
			// the file yields zero or several connections.
			new DashboardDeserializer().DeserializeDataSource(File.ReadAllText(Path.Combine(destination, name)), container, false, null);
			return container.Connections.Single().GetIdentityParameters();
		}

		private static void Run()
		{
			// Runs the tool's update pass over the whole input folder with the settings in force
			// at that moment.
			new Migrator().UpdateIMDBConnection();
		}

		[Fact]
		public void DataSourceFile_PortsWebUrlKeepingApiPath_CredentialsAndRefreshInterval()
		{
			// The URL carries a port and a query string, so the test covers both: host and port
			// are swapped, while the path from jalritia.api on and the query are kept.
			Write("web.syds", Syds(Guid.NewGuid(), "websql", "http://old.example:8080/jalritia.api/v1/orders?top=5"));

			Run();

			var web = Web(File.ReadAllText(Path.Combine(destination, "web.syds")));
			Assert.Equal("http://new.example/jalritia.api/v1/orders?top=5", (string)web.Element("Url"));
			Assert.Equal("newuser", (string)web.Element("UserName"));
			Assert.Equal("newpass", (string)web.Element("Password"));
			// Credentials and refresh interval come from the configured new values, not from the
			// input.
			Assert.Equal("SixHours", (string)web.Element("RefreshInterval"));
		}

		[Fact]
		public void Dashboard_RewritesWebDataSourceEntryAndKeepsTheOtherAsItWas()
		{
			// Kept as bytes so the output entry can be compared byte for byte with what went in.
			var plain = Encoding.UTF8.GetBytes(Syds(Guid.NewGuid(), "plainsql", null));
			using (var file = File.Create(Path.Combine(source, "dash.sydx")))
			using (var zip = new ZipArchive(file, ZipArchiveMode.Create))
			{
				// Three entries: a settings file, one data source with a web source and one
				// without.
				foreach (var entry in new[] { Tuple.Create("Settings.xml", Encoding.UTF8.GetBytes("<Settings />")),
					Tuple.Create("DataSources/DataSource_1.xml", Encoding.UTF8.GetBytes(Syds(Guid.NewGuid(), "websql", "http://old.example/jalritia.api/v1"))),
					Tuple.Create("DataSources/DataSource_2.xml", plain) })
				{
					// Each entry is written in full and its stream closed before the next is
					// created, since a ZipArchive in Create mode allows only one open entry stream
					// at a time.
					using (var stream = zip.CreateEntry(entry.Item1).Open())
						stream.Write(entry.Item2, 0, entry.Item2.Length);
				}
			}

			Run();

			using (var zip = ZipFile.OpenRead(Path.Combine(destination, "dash.sydx")))
			{
				// Copies one named entry into a byte array; GetEntry gives null for a missing
				// name, so a missing entry fails the test.
				Func<string, byte[]> read = name =>
				{
					using (var stream = zip.GetEntry(name).Open())
					using (var copy = new MemoryStream())
					{
						stream.CopyTo(copy);
						return copy.ToArray();
					}
				};
				// The web entry inside the package is rewritten just like a standalone .syds file.
				Assert.Equal("http://new.example/jalritia.api/v1", (string)Web(Encoding.UTF8.GetString(read("DataSources/DataSource_1.xml"))).Element("Url"));
				// The entry without a web source must come out byte-identical, not re-serialized.
				Assert.Equal(plain, read("DataSources/DataSource_2.xml"));
				// Entries that are not data sources are copied through unchanged.
				Assert.Equal("<Settings />", Encoding.UTF8.GetString(read("Settings.xml")));
			}
		}

		[Fact]
		public void IntermediateDatabase_ReplacesServerUserPasswordAndCatalogOfMatchingConnectionOnly()
		{
			// OLDSQL in capitals against the configured oldsql, so the server match is expected to
			// ignore case.
			Write("match.syds", Syds(Guid.NewGuid(), "OLDSQL", "http://old.example/jalritia.api/v1"));
			Write("other.syds", Syds(Guid.NewGuid(), "othersql", "http://old.example/jalritia.api/v1"));

			Run();

			var match = ConnectionOf("match.syds");
			// Server, user, password and catalog all take the intermediate database's values.
			Assert.Equal(new[] { "imdb.example", "imdbuser", "imdbpass", "imdb" }, new[] { match["DataSource"], match["UserName"], match["Password"], match["InitialCatalog"] });
			var other = ConnectionOf("other.syds");
			// The non-matching connection has a web source too and so is written out, but keeps
			// all four input values.
			Assert.Equal(new[] { "othersql", "olduser", "oldpass", "olddb" }, new[] { other["DataSource"], other["UserName"], other["Password"], other["InitialCatalog"] });

			// A data source with no connection of its Id is passed over.
			var dashboard = DashboardContainer.New();
			// OriginalDataSource is set, but the container holds no connection under Id ds1.
			dashboard.DataSources.Add(new Syncfusion.Dashboard.Core.DataSources.DataSource(dashboard) { Id = "ds1", OriginalDataSource = new object() });
			// PortIMDBConnection returns the same container instance instead of throwing.
			Assert.Same(dashboard, new Migrator().PortIMDBConnection(dashboard));
		}

		[Fact]
		public void DataSourceWithoutWebSource_ProducesNoOutput()
		{
			Write("plain.syds", Syds(Guid.NewGuid(), "plainsql", null));

			Run();

			// A data source with no web block is not copied to the output at all.
			Assert.Empty(Directory.GetFiles(destination));
		}

		[Fact]
		public void RetryFailedMode_TakesOnlyTheFilesFailedLogNames()
		{
			// Both logs are emptied first, so the only failure recorded is the one this test
			// causes.
			ResourceManager.Instance.ClearProcessedFilesLog();
			ResourceManager.Instance.ClearFailedFilesLog();
			// Truncated XML makes the first run fail on this file.
			Write("retry.syds", "<DataSource><Id>broken");
			Run();
			// The failed file is now valid, and a second valid file appears that never failed.
			Write("retry.syds", Syds(Guid.NewGuid(), "websql", "http://old.example/jalritia.api/v1"));
			Write("new.syds", Syds(Guid.NewGuid(), "websql", "http://old.example/jalritia.api/v1"));
			var input = Console.In;
			// InitMode reads its choice from the console, so 3 is fed in as if typed; the original
			// reader is put back in finally.
			Console.SetIn(new StringReader("3\n"));
			try
			{
				UtilityType.GetMethod("InitMode", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
				Run();
			}
			finally
			{
				Console.SetIn(input);
				var mode = UtilityType.GetField("Mode", BindingFlags.Static | BindingFlags.NonPublic);
				// Mode is static, so without resetting it to the enum's zero value later tests
				// would keep running in retry mode.
				mode.SetValue(null, Enum.ToObject(mode.FieldType, 0));
			}

			// Only the retried file is written; new.syds is skipped even though it is valid.
			Assert.Equal(new[] { "retry.syds" }, Directory.GetFiles(destination).Select(Path.GetFileName));
		}
	}
}
