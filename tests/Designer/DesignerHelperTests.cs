/*
 * Drives the designer helper through its main jobs: saving a draft and building a .sydx package
 * from it, opening packages and unpacked folders into drafts, and reading request headers. It also
 * covers cancelling a data set, turning saved filters into the designer's schema info, porting
 * connection settings, publishing dashboards and shared data sources, reading a web source's
 * schema, copying CSV rows into the intermediate database and managing stored OAuth accounts.
 * Every test body goes through Isolated, which runs it in a new application domain after Run has
 * set the core configuration and brings any exception back as text. Drafts are keyed by a fresh
 * GUID used as both client id and draft id, so tests never share a draft. Published items are read
 * back from items.json in the server store folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Core;
using Syncfusion.Dashboard.Core.Configuration;
using Syncfusion.Dashboard.Core.Connection;
using Syncfusion.Dashboard.Core.DataSources;
using Syncfusion.Dashboard.Core.Plugin;
using Syncfusion.Dashboard.Service.Base;
using Syncfusion.Dashboard.Service.Base.Implementation.DataService;
using Syncfusion.Dashboard.Designer.Host;
using Syncfusion.Dashboard.Web.Data.Handler;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Syncfusion.Dashboard.Web.OAuth.Model;
using Syncfusion.Server.Base.Encryption;
using Xunit;
using Dom = Syncfusion.Dashboard.Web.Serialization.Model;

namespace Tests.Designer
{
	public class DesignerHelperTests
	{
		// Each test runs in an application domain of its own: under Mono a request context or a web utility (here or in
		// another test of the run) switches the process to web configuration, which hides the test configuration.
		static void Isolated(CrossAppDomainDelegate body)
		{
			// The new domain copies this domain's setup, so it has the same base directory and
			// configuration file.
			var domain = AppDomain.CreateDomain("designer", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				// The body goes through the domain's data slot and is read back by Run inside the
				// domain.
				domain.SetData("body", body);
				domain.DoCallBack(Run);
				// A null error slot means the body finished; otherwise the stored exception text
				// becomes the failure message.
				Assert.True(domain.GetData("error") == null, (string)domain.GetData("error"));
			}
			finally
			{
				// The domain is unloaded even after a failure, so no domain outlives its test.
				AppDomain.Unload(domain);
			}
		}

		/// <summary>
		/// Runs inside the new domain. Static fields belong to each domain, so configuration set
		/// elsewhere is not seen here and must be set before the body runs. CreateDirectory returns
		/// the folder whether or not it already exists. Exceptions are kept as text in the data
		/// slot rather than thrown back across the domain boundary.
		/// </summary>
		static void Run()
		{
			try
			{
				// The connection plug-ins beside the tests, as the other test classes configure them.
				var plugins = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugins", "Connections")).FullName;
				CoreConfiguration.Instance = new RuntimeConfiguration<IConnectionPlugin, IWidgetPlugin>(plugins, string.Empty);
				((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))();
			}
			catch (Exception e)
			{
				AppDomain.CurrentDomain.SetData("error", e.ToString());
			}
		}

		// A draft saved through the designer and built into a .sydx package.
		static string BuildPackage(string name)
		{
			var id = Guid.NewGuid().ToString();
			var designer = new DashboardDesignerHelper() { ClientId = id };
			// The name goes into the JSON without escaping, so it must be plain text such as Sales
			// or Stock. Result blocks until the save completes.
			var result = designer.SynchronizeToJsonAsync(new Dictionary<string, object> { ["dashboardJson"] = "{\"Name\":\"" + name + "\",\"Description\":\"Q1\"}", ["widgetJson"] = "[]" }, id).Result;
			Assert.True(result.Status, result.Message);
			return designer.GetSerializedDashboardPath(id, null, null);
		}

		static string DraftName(string id)
		{
			// A fresh helper loads the draft from storage, so the name comes from what was saved
			// rather than from the object that opened it.
			var draft = new DashboardDesignerHelper() { ClientId = id };
			draft.LoadDashboard(id);
			return draft.DashboardObject.Name;
		}

		[Fact]
		public void SavedDraftBuildsPreviewPackage() => Isolated(() =>
		{
			using (var zip = ZipFile.OpenRead(BuildPackage("Sales")))
			{
				Assert.Contains(zip.Entries, e => e.FullName == "Settings.xml");
				// Single requires exactly one entry under Dashboards/, and that entry's text must
				// carry the saved name.
				var dashboard = zip.Entries.Single(e => e.FullName.StartsWith("Dashboards/"));
				Assert.Contains("Sales", new StreamReader(dashboard.Open()).ReadToEnd());
			}
		});

		[Fact]
		public void SydxOnDiskOpensIntoDrafts() => Isolated(() =>
		{
			// The package is copied rather than moved, under a new name with the .sydx extension.
			var sydx = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sydx");
			File.Copy(BuildPackage("Stock"), sydx);
			var draft = Guid.NewGuid().ToString();
			Assert.True(new DashboardDesignerHelper() { ClientId = draft }.OpenDashboard(sydx, draft).Status);
			Assert.Equal("Stock", DraftName(draft));

			// An unpacked package folder opens the same way.
			var folder = Path.ChangeExtension(sydx, null);
			ZipFile.ExtractToDirectory(sydx, folder);
			draft = Guid.NewGuid().ToString();
			Assert.True(new DashboardDesignerHelper() { ClientId = draft }.OpenDashboard(folder, draft).Status);
			Assert.Equal("Stock", DraftName(draft));
		});

		// A designer request carrying the given headers.
		sealed class Request : System.Web.Hosting.SimpleWorkerRequest
		{
			/// <summary>
			/// Each header is a pair of name and value; names are compared with ==, so case must
			/// match.
			/// </summary>
			readonly string[][] headers;

			public Request(string[][] headers) : base("designer", "", TextWriter.Null)
			{
				this.headers = headers;
			}

			/// <summary>
			/// Maps the index to its standard header name and returns the value of the first pair
			/// with that name, or null when none was given.
			/// </summary>
			public override string GetKnownRequestHeader(int index) => headers.FirstOrDefault(i => i[0] == GetKnownRequestHeaderName(index))?[1];

			/// <summary>
			/// Pairs whose names are not standard headers, such as keyCode, are reported as unknown
			/// headers.
			/// </summary>
			public override string[][] GetUnknownRequestHeaders() => headers.Where(i => GetKnownRequestHeaderIndex(i[0]) < 0).ToArray();
		}

		static void StartRequest(params string[][] headers)
		{
			// Outside a web server Mono reads configuration during a request only for an application with a virtual path.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
			// The request is not cleared afterwards; it ends with the test's own domain.
			HttpContext.Current = new HttpContext(new Request(headers));
		}

		[Fact]
		public void RequestHeadersGiveTokenAndEncodedCode() => Isolated(() =>
		{
			Assert.Null(new DashboardDesignerHelper().GetAuthTokenFromHeader());
			StartRequest(new[] { "Authorization", "bearer abc" }, new[] { "keyCode", "K-42" });
			// The whole Authorization value comes back, scheme word included.
			Assert.Equal("bearer abc", new DashboardDesignerHelper().GetAuthTokenFromHeader());
			Assert.Equal("K-42", DashboardDesignerHelper.GetEncodedCode());
		});

		[Fact]
		public void CancelledDataSourceIsRemovedFromTheDraft() => Isolated(() =>
		{
			var id = Guid.NewGuid().ToString();
			var designer = new DashboardDesignerHelper() { ClientId = id };
			designer.LoadDashboard(id);
			// Two sources are saved so the check below shows that only the cancelled one goes.
			designer.DashboardObject.DataSources.Add(new DataSource(designer.DashboardObject) { Id = "orders", Name = "Orders" });
			designer.DashboardObject.DataSources.Add(new DataSource(designer.DashboardObject) { Id = "stock", Name = "Stock" });
			designer.AutoSaveReport(id);

			StartRequest();
			// Cancelling a data set that is not being edited (isEdit False) removes it from the
			// saved draft. An error would show in the result's text as HasError.
			var result = designer.ProcessDesignerRequest(new Dictionary<string, object> { ["designerAction"] = "CancelDataSetEdit", ["isEdit"] = "False", ["datasetId"] = "orders", ["datasource"] = "{\"Id\":\"orders\"}" }, id, null, null).Result;
			Assert.DoesNotContain("HasError", result.ToString());
			var draft = new DashboardDesignerHelper() { ClientId = id };
			draft.LoadDashboard(id);
			Assert.Equal(new[] { "stock" }, draft.DashboardObject.DataSources.Select(i => i.Id).ToArray());
		});

		[Fact]
		public void NotBetweenOperatorTextGivesNotBetween() => Isolated(() =>
		{
			// ConvertToFunctionType is private, so it is reached by reflection.
			var convert = typeof(DashboardDesignerHelper).GetMethod("ConvertToFunctionType", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			Assert.Equal(FunctionType.NOTBETWEEN, convert.Invoke(new DashboardDesignerHelper(), new object[] { "Not Between" }));
		});

		// A draft whose data source "orders" is completed by build, as the designer reads it back.
		static JObject OpenedDraft(Action<DashboardContainer, DataSource> build)
		{
			// The draft is saved with AutoSaveReport and opened by a second helper, so the JSON
			// reflects the stored draft. The data field holds the dashboard as a JSON string that
			// is parsed again.
			var id = Guid.NewGuid().ToString();
			var designer = new DashboardDesignerHelper() { ClientId = id };
			designer.LoadDashboard(id);
			var source = new DataSource(designer.DashboardObject) { Id = "orders", Name = "Orders" };
			designer.DashboardObject.DataSources.Add(source);
			build(designer.DashboardObject, source);
			designer.AutoSaveReport(id);
			var opened = JObject.FromObject(new DashboardDesignerHelper() { ClientId = id }.OpenDashboardFromDraft(id));
			Assert.True((bool)opened["status"]);
			return JObject.Parse((string)opened["data"]);
		}

		// An initial filter on a field of the source.
		static DataSourceField Filtered(DashboardContainer dashboard, string id, FilterInfo filter)
		{
			// The id serves as both the query field id and the column name, and the filter becomes
			// the first term of a new and/or filter.
			var field = new DataSourceField(dashboard, "t1", new QueryField("t1") { Id = id }) { UniqueColumnName = id };
			field.SourceQueryField.Filter = new AndOrFilter();
			field.SourceQueryField.Filter.Add(filter);
			return field;
		}

		[Fact]
		public void DraftDateFiltersOpenWithTheirStartOrEndDate() => Isolated(() =>
		{
			var data = OpenedDraft((dashboard, source) =>
			{
				source.MainFilters.Add(Filtered(dashboard, "Ordered", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.DATE, Format = FunctionType.DATE, Operator = FunctionType.GREATEROREQUALS, Value = "2020-01-01 00:00:00".ToValueInfo(dashboard) }));
				source.MainFilters.Add(Filtered(dashboard, "Shipped", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.DATE, Format = FunctionType.DATE, Operator = FunctionType.LESSOREQUALS, Value = "2020-12-31 00:00:00".ToValueInfo(dashboard) }));
			});
			var dates = data["DataSets"][0]["InitialFilterInfo"].Select(i => i["DateFilterSchemaInfo"]["DateFormatInfo"]);
			// An empty part leaves a trailing or doubled space. Greater-or-equals gives the
			// condition StartDate with only a start date; less-or-equals gives EndDate with only
			// an end date.
			Assert.Equal(new[] { "StartDate 2020-01-01 00:00:00 ", "EndDate  2020-12-31 00:00:00" }, dates.Select(i => i["DateFormatCondition"] + " " + i["StartDate"] + " " + i["EndDate"]));
		});

		[Fact]
		public void DraftFiltersWithoutValuesOrWithNullOpen() => Isolated(() =>
		{
			var data = OpenedDraft((dashboard, source) =>
			{
				source.MainFilters.Add(Filtered(dashboard, "Region", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.TOP, Operator = FunctionType.IN, Value = null }));
				source.MainFilters.Add(Filtered(dashboard, "Ordered", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.DATE, Format = FunctionType.YEAR, Operator = FunctionType.IN, Value = ((string)null).ToValueInfo(dashboard) }));
				// Boolean: null alone, and true or null (null as its own element).
				source.MainFilters.Add(Filtered(dashboard, "Returned", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.BOOLEAN, Operator = FunctionType.ISNULL }));
				var paid = Filtered(dashboard, "Paid", new FilterInfo(dashboard) { FilterType = FunctionType.ALLOW, FilterCatagory = FunctionType.BOOLEAN, Operator = FunctionType.IN, Value = "true".ToValueInfo(dashboard) });
				paid.SourceQueryField.Filter.Add(new FilterInfo(dashboard) { Operator = FunctionType.ISNULL }, AndOrOperator.Or);
				source.MainFilters.Add(paid);
			});
			var filters = data["DataSets"][0]["InitialFilterInfo"];
			// A TOP filter with no value and a year filter whose value is null both open with
			// every item checked.
			Assert.True((bool)filters[0]["DimensionFilterSchemaInfo"]["IsCheckAll"]);
			Assert.True((bool)filters[1]["DateFilterSchemaInfo"]["IsCheckAll"]);
			// Each string reads true, null, false. ISNULL alone enables only null, while true or
			// null enables true and null. Skip(2) passes over the two filters above, in the order
			// they were added.
			Assert.Equal(new[] { "False True False", "True True False" }, filters.Skip(2).Select(i => i["BooleanFilterSchemaInfo"]).Select(i => i["IsTrueEnabled"] + " " + i["IsNullEnabled"] + " " + i["IsFalseEnabled"]));
		});

		[Fact]
		public void ExtractedSourceWithSspiIsGivenAsIntegrated() => Isolated(() =>
		{
			// Ported in memory: a SQL Server connection needs its plug-in, which a domain of its own does not always resolve under Mono.
			var dashboard = DashboardContainer.New();
			dashboard.Connections.Add(new Syncfusion.Dashboard.Service.Base.ClientMode.ClientModeConnection(dashboard, "orders", "Orders"));
			dashboard.DataSources.Add(new DataSource(dashboard) { Id = "orders", Name = "Orders", OriginalDataSource = new Syncfusion.Dashboard.Base.Serialization.SourceConnection { ConnectionParameters = new Syncfusion.Dashboard.Base.Serialization.ConnectionPrametersForExtraction { ConnectionString = "Data Source=db1;Initial Catalog=Sales;Integrated Security=SSPI" } } });
			var info = new Dom.DOM.Data.DashboardInfo();
			// The private porting method is reached by reflection, with null as its third
			// argument.
			typeof(DashboardDesignerHelper).GetMethod("PortDashboardContainerToDashboardInfo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(new DashboardDesignerHelper(), new object[] { info, dashboard, null });
			// Integrated Security=SSPI in the extracted connection string must set
			// IntegratedSecurity.
			Assert.True(info.DataSources.Single().ConnectionProperties.IntegratedSecurity);
		});

		// A designer signed in through the host, for the jobs that talk to the dashboard server (its stand-in here).
		static DashboardDesignerHelper SignedIn(string id, string userId = "7")
		{
			// The default user id is 7; the OAuth tests pass the user whose accounts they stored.
			return new DashboardDesignerHelper(DesignerHandler.SignIn(userId)) { ClientId = id };
		}

		[Fact]
		public void DashboardPublishedToTheServerOpensAgain() => Isolated(() =>
		{
			var id = Guid.NewGuid().ToString();
			var designer = SignedIn(id);
			// The id in the category name keeps it unique across runs. The category's Data is its
			// id, which is used when publishing.
			var category = designer.CreateCategory(id, "Finance " + id, "");
			Assert.True(category.Status, category.Message);
			designer.SynchronizeToJsonAsync(new Dictionary<string, object> { ["dashboardJson"] = "{\"Name\":\"Budget\"}" }, id).Wait();

			// The published ItemId is then opened into a new draft by a separately signed-in
			// helper, and that draft must carry the name Budget.
			var published = designer.SaveDashboardToServer(null, "Budget", "", (string)category.Data, "[]", null, id, false, false);
			Assert.True(published.Status, published.Message);
			var draft = Guid.NewGuid().ToString();
			var reader = SignedIn(draft);
			var opened = reader.OpenDashboard(published.ItemId, draft);
			Assert.True(opened.Status, opened.Message);
			reader.LoadDashboard(draft);
			Assert.Equal("Budget", reader.DashboardObject.Name);
		});

		[Fact]
		public void SharedDataSourceIsPublishedWithItsRefreshSchedule() => Isolated(() =>
		{
			// SixHours is expected to become an hourly schedule with interval 6:00, tied to the
			// published item by its id.
			var source = new Dom.DataSources.DataSource { Id = Guid.NewGuid().ToString(), Name = "Rates", RefreshInterval = "SixHours", ConnectionProperties = new Dom.Connection.ConnectionProperties { DataProvider = "WEB" } };
			var helper = SignedIn(Guid.NewGuid().ToString());
			var response = helper.PublishDataSourceToServer(new byte[] { 1 }, "Rates", "", source, null, null);
			Assert.True(response.Status, response.Message);

			var holder = (PublishedIdHolder)response.Data;
			// items.json in the store folder lists the stored items. The schedule entry's Schedule
			// property is itself JSON text and is parsed again.
			var schedule = JArray.Parse(File.ReadAllText(Path.Combine(ServerRequestHandler.StoreFolder, "items.json"))).Single(i => (string)i["Id"] == holder.ScheduleId);
			var sent = JObject.Parse((string)schedule["Schedule"]);
			Assert.Equal(holder.PublishId, (string)sent["ItemId"]);
			Assert.Equal("Hourly", (string)sent["ScheduleType"]);
			Assert.Equal("6:00", (string)sent["HourlySchedule"]["ScheduleInterval"]);

			// A re-publish whose schedule fails keeps the data source already published.
			Assert.False(helper.PublishDataSourceToServer(new byte[] { 2 }, "Rates", "", source, holder.PublishId, "no schedule").ApiStatus);
			Assert.Contains(JArray.Parse(File.ReadAllText(Path.Combine(ServerRequestHandler.StoreFolder, "items.json"))), i => (string)i["Id"] == holder.PublishId);
		});

		[Fact]
		public void WebSourceThatNeverRefreshesGivesItsSchemaTree() => Isolated(() =>
		{
			// Port 0 lets the system pick a free port. This listener is stopped at once and the
			// port is reused by HttpListener, whose prefix needs the trailing slash.
			var port = new TcpListener(IPAddress.Loopback, 0);
			port.Start();
			var url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/orders/";
			port.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			try
			{
				// Only the first request is answered with a one-row JSON array; BeginGetContext is
				// not called again.
				listener.BeginGetContext(result =>
				{
					var context = listener.EndGetContext(result);
					var body = Encoding.UTF8.GetBytes("[{\"id\":1,\"customer\":\"Ann\"}]");
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				}, null);
				var source = new Dom.DataSources.DataSource { Id = "orders", Name = "Orders", Provider = "web", WebUrl = url, SecurityType = "None", RefreshInterval = "Never" };
				var schema = new DashboardDesignerHelper().GetSourceSchemaDetails(JsonConvert.SerializeObject(source), Guid.NewGuid().ToString());
				Assert.True(schema.Status, schema.Message);
				Assert.Contains("customer", (string)schema.Data);
			}
			finally
			{
				// Closed in finally, so the port is freed even when an assertion fails.
				listener.Close();
			}
		});

		[Fact]
		public void CsvRowsAreCopiedIntoTheIntermediateDatabase() => Isolated(() =>
		{
			// The N format gives the GUID without hyphens, which is used in the schema name ds_
			// plus id.
			var id = Guid.NewGuid().ToString("N");
			// SaveFile returns the stored file's name, which the data source then refers to. The
			// CSV has a header line and two rows.
			var upload = JObject.FromObject(new DataServiceHelper(id).SaveFile(new MemoryStream(Encoding.UTF8.GetBytes("Id,Price\n1,1.5\n2,2\n")), "sales.csv").Data);
			var source = new Dom.DataSources.DataSource { Id = "ds_" + id, Name = "Sales", Provider = "file", FileType = Dom.DataSources.Common.FileType.Csv, FileName = (string)upload["fileName"], OriginalFileName = "sales.csv" };
			new DashboardDesignerHelper { ClientId = id }.CreateTablesInRemoteServer(new Dictionary<string, object> { ["schemas"] = "[{\"Name\":\"sales\",\"Items\":[{\"Name\":\"Id\"},{\"Name\":\"Price\"}]}]", ["datasource"] = JsonConvert.SerializeObject(source) }, id);
			// Two rows are counted, so the header line is not copied as data.
			Assert.Equal(2L, Tests.Service.DataServiceHelperTests.Scalar($"SELECT count(*) FROM \"ds_{id}\".\"sales\""));
		});

		// A user with two stored OAuth accounts in the PostgreSQL intermediate database.
		static string UserWithAccounts()
		{
			var user = Guid.NewGuid().ToString();
			var accounts = new[] { new OAuthUserCredential { Id = "a1", Provider = OAuthProviderType.Google, FullName = "Work", Services = new List<string> { "drive" } }, new OAuthUserCredential { Id = "a2", Provider = OAuthProviderType.Google, FullName = "Home", Services = new List<string> { "analytics" } } };
			// The accounts are stored as JSON under the user id in the portable PostgreSQL
			// database, through a connection string builder for the postgresql provider.
			new IntermediateDbDataMover(DashboardDesignerHelper.GetConnectionStringBuilderForIntermediateDb(DashboardDesignerHelper.GetConnectionStringOfPortablePostgreSQLDatabase(), "postgresql")).AddOAuthDetails(user, JsonConvert.SerializeObject(accounts));
			return user;
		}

		[Fact]
		public void StoredOAuthAccountIsRenamed() => Isolated(() =>
		{
			var designer = SignedIn(Guid.NewGuid().ToString(), UserWithAccounts());
			// Renaming a2 keeps the accounts' order: Work stays first, and Home becomes Family.
			Assert.True(designer.UpdateOAuthAccountName("a2", "Family").Status);

			var stored = designer.GetOAuthAccounts();
			// The response's Data is an ApiResponse whose own Data is the JSON list of accounts.
			var accounts = JsonConvert.DeserializeObject<List<OAuthUserCredential>>((string)((ApiResponse)stored.Data).Data);
			Assert.Equal(new[] { "Work", "Family" }, accounts.Select(i => i.FullName).ToArray());
		});

		// The dashboard server's callback, made in an application of its own: reading the machine key switches Mono to web
		// configuration, so the test configuration is given to that application as its web.config.
		public sealed class Callback : MarshalByRefObject
		{
			/// <summary>
			/// Runs inside the hosted application and is reached from the test through a
			/// MarshalByRefObject proxy. The request carries the user and the given validation key
			/// with a fixed decryption key, and is encrypted as JSON. The result comes back as
			/// plain strings: status, message and the comma-joined account ids, which are empty
			/// when Data is not a list of linked accounts.
			/// </summary>
			public string[] ListAccounts(string user, string validationKey)
			{
				var request = new LinkedAccoutRequestDetails { UserId = user, ValidationKey = validationKey, DecryptionKey = "F0E1D2C3B4A5968778695A4B3C2D1E0F" };
				var response = new DashboardDesignerHelper().GetOAuthDetails(new ItemRequest { EncryptedString = TokenCryptography.DoEncryption(JsonConvert.SerializeObject(request), EncryptionKeyLength.HashSize256) });
				return new[] { response.Status.ToString(), response.Message, string.Join(",", (response.Data as List<LinkedAccountResponse>)?.Select(i => i.Id) ?? new string[0]) };
			}
		}

		[Fact]
		public void ServerCallbackListsAccountsOnlyWithTheMachineKey() => Isolated(() =>
		{
			var user = UserWithAccounts();
			var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "designer-callback-" + Guid.NewGuid().ToString("N"))).FullName;
			// The test configuration becomes the hosted application's web.config. Every assembly
			// is copied into its bin folder, where the host looks for the Callback type.
			File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(folder, "web.config"));
			Directory.CreateDirectory(Path.Combine(folder, "bin"));
			foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
			{
				File.Copy(file, Path.Combine(folder, "bin", Path.GetFileName(file)));
			}

			var server = (Callback)System.Web.Hosting.ApplicationHost.CreateApplicationHost(typeof(Callback), "/", folder);
			var listed = server.ListAccounts(user, "0A1B2C3D4E5F60718293A4B5C6D7E8F90A1B2C3D");
			Assert.True(bool.Parse(listed[0]), listed[1]);
			Assert.Equal("a1,a2", listed[2]);
			// A wrong validation key gives status False, the machine-key message and no account
			// ids.
			Assert.Equal(new[] { "False", "Machine Key or Decryption key is not Valid", "" }, server.ListAccounts(user, "0000"));
		});
	}
}
