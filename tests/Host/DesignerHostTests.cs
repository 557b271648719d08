/*
 * Runs the designer web host end to end inside an in-process ASP.NET runtime. HostFixture copies
 * the built application into a temporary folder, has ApplicationHost create an application domain
 * rooted there, and tries to start the local sign-in server. HostRunner lives in that domain and
 * is reached through a proxy, because it derives from MarshalByRefObject. Every test goes through
 * Send, which splits a path and query, has HostRunner run one worker request and wait for it to
 * end, and gets back the status, redirect and body as strings. All tests share one folder and
 * runtime, so most use a fresh client id to keep their state apart.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using Newtonsoft.Json.Linq;
using SignInStandIn;
using Xunit;

namespace Tests.Host
{
	/// <summary>Runs requests in the ASP.NET runtime of an application domain serving the host (web.config, Global.asax, App_Data, bin).</summary>
	public class HostRunner : MarshalByRefObject
	{
		/// <summary>A request for one path and query (a POST when it has a body), keeping the status and the redirect address.</summary>
		class Request : SimpleWorkerRequest
		{
			/// <summary>
			/// Send trims the leading slash from the page, so the constructor puts it back;
			/// GetUriPath and GetFilePath answer with this value.
			/// </summary>
			readonly string path;
			/// <summary>
			/// A null body makes the request a GET with no content headers; any other value makes
			/// it a POST whose body must use the boundary "b" that GetKnownRequestHeader declares.
			/// </summary>
			readonly byte[] body;
			/// <summary>
			/// Set by EndOfRequest, which the runtime may call after ProcessRequest has returned,
			/// so Run blocks on it before reading Status and the output.
			/// </summary>
			readonly ManualResetEvent done = new ManualResetEvent(false);
			/// <summary>
			/// Stays 0 if the runtime never sends a status.
			/// </summary>
			public int Status;
			public string Location;

			public Request(string page, string query, byte[] body, TextWriter output) : base(page, query, output)
			{
				path = "/" + page;
				this.body = body;
			}
			public override string GetHttpVerbName() => body == null ? "GET" : "POST";
			/// <summary>
			/// Only POSTs report headers: the content type is fixed to multipart with boundary "b",
			/// and the length is the byte count of the body, so a 200-byte body gives "200". Every
			/// other header is null.
			/// </summary>
			public override string GetKnownRequestHeader(int index) => body == null ? null
				: index == HeaderContentType ? "multipart/form-data; boundary=b" : index == HeaderContentLength ? body.Length.ToString() : null;
			public override byte[] GetPreloadedEntityBody() => body;
			/// <summary>
			/// The whole body is handed over at once through GetPreloadedEntityBody, so the runtime
			/// has nothing more to read.
			/// </summary>
			public override bool IsEntireEntityBodyIsPreloaded() => true;
			public override string GetUriPath() => path;
			public override string GetFilePath() => path;
			/// <summary>
			/// Empty path info leaves the whole path as the file path.
			/// </summary>
			public override string GetPathInfo() => "";
			/// <summary>
			/// Only the code is kept; the description is dropped.
			/// </summary>
			public override void SendStatus(int statusCode, string statusDescription) => Status = statusCode;
			public override void SendKnownResponseHeader(int index, string value)
			{
				// Only the redirect address is kept; other response headers are ignored.
				if (index == HeaderLocation)
				{
					Location = value;
				}
			}
			public override void EndOfRequest() => done.Set();
			/// <summary>
			/// Waits at most two minutes; after a timeout Run goes on with whatever status and
			/// output were recorded so far.
			/// </summary>
			public void Wait() => done.WaitOne(TimeSpan.FromMinutes(2));
		}

		/// <summary>
		/// Runs in the host's domain and answers status, redirect address and body in that order;
		/// Send unpacks the array by position, so the two must stay in step.
		/// </summary>
		public string[] Run(string page, string query, byte[] body)
		{
			var writer = new StringWriter();
			var request = new Request(page, query, body, writer);
			HttpRuntime.ProcessRequest(request);
			request.Wait();
			return new[] { request.Status.ToString(), request.Location, writer.ToString() };
		}
	}

	/// <summary>A copy of the application (the host build copies web.config, Global.asax and App_Data beside the tests) and the sign-in stand-in App_Data names.</summary>
	public sealed class HostFixture : IDisposable
	{
		/// <summary>
		/// The GUID gives each fixture its own folder, which Dispose deletes.
		/// </summary>
		public readonly string Folder = Path.Combine(Path.GetTempPath(), "designer-host-" + Guid.NewGuid().ToString("N"));
		public readonly HostRunner Runner;
		/// <summary>
		/// Stays null when the port is already taken; Dispose allows for that with a
		/// null-conditional call.
		/// </summary>
		readonly SignInServer signIn;

		public HostFixture()
		{
			// The test output folder, where the build placed the application files beside the
			// tests.
			string output = AppDomain.CurrentDomain.BaseDirectory;
			Copy(Path.Combine(output, "App_Data"), Path.Combine(Folder, "App_Data"));
			Copy(Path.Combine(output, "Plugins"), Path.Combine(Folder, "bin", "Plugins"));
			File.Copy(Path.Combine(output, "web.config"), Path.Combine(Folder, "web.config"));
			File.Copy(Path.Combine(output, "Global.asax"), Path.Combine(Folder, "Global.asax"));
			// The bin folder exists at this point only because the Plugins copy above created it.
			// The assemblies must be in bin before CreateApplicationHost, which loads HostRunner's
			// assembly in the new domain.
			foreach (var file in Directory.GetFiles(output, "*.dll"))
			{
				File.Copy(file, Path.Combine(Folder, "bin", Path.GetFileName(file)));
			}
			// Files must all be in place first, because the new domain serves the application from
			// Folder at virtual path "/".
			Runner = (HostRunner)ApplicationHost.CreateApplicationHost(typeof(HostRunner), "/", Folder);
			// App_Data/OAuthConfiguration.json points at the stand-in on port 5081 (one may already run there).
			try
			{
				// A listener exception means the port is in use; it is swallowed so the tests use
				// whatever already listens there.
				var server = new SignInServer(5081);
				server.Start();
				signIn = server;
			}
			catch (Exception ex) when (ex is HttpListenerException || ex is System.Net.Sockets.SocketException)
			{
			}
		}

		/// <summary>
		/// Copies a tree and keeps its relative layout: from ".../App_Data" with the file
		/// ".../App_Data/x/y.json", Substring drops the root and the separator to give "x/y.json".
		/// File.Copy does not overwrite, so the target tree is expected to be fresh.
		/// </summary>
		static void Copy(string from, string to)
		{
			Directory.CreateDirectory(to);
			foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(to, file.Substring(from.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
		}

		public void Dispose()
		{
			// Stops the sign-in server if this fixture started it, then deletes the copied
			// application recursively.
			signIn?.Dispose();
			Directory.Delete(Folder, true);
		}
	}

	public class DesignerHostTests : IClassFixture<HostFixture>
	{
		readonly HostFixture fixture;

		/// <summary>
		/// xUnit builds one HostFixture and shares it across every test in this class.
		/// </summary>
		public DesignerHostTests(HostFixture fixture) => this.fixture = fixture;

		/// <summary>One request through the ASP.NET runtime to the handler (with a multipart body: a POST); answers status, redirect and body.</summary>
		(int Status, string Location, string Body) Send(string pathAndQuery, byte[] body = null)
		{
			var uri = new Uri(pathAndQuery.StartsWith("http") ? pathAndQuery : "http://127.0.0.1/designer/" + pathAndQuery);
			// The leading slash and the "?" are trimmed because Request expects a bare page and a
			// bare query.
			var answer = fixture.Runner.Run(uri.AbsolutePath.TrimStart('/'), uri.Query.TrimStart('?'), body);
			return (int.Parse(answer[0]), answer[1], answer[2]);
		}

		/// <summary>
		/// Sends a GET and parses its body as JSON, so it suits only actions that answer JSON.
		/// </summary>
		JToken Json(string pathAndQuery) => JToken.Parse(Send(pathAndQuery).Body);

		[Fact]
		public void DesignerActionIsProcessedWithTheHostAsController()
		{
			// DataBaseLoad asks the controller (this host) for the application's files of a type.
			var answer = Json("?designerAction=DataBaseLoad&databaseExt=Xml&clientId=" + Guid.NewGuid().ToString("N"));
			// Of the application's files, exactly one XML file is expected.
			Assert.Equal(new[] { "App_Data/SampleDsList.xml" }, answer["OperationResult"].Select(i => (string)i["Path"]));

			// An unknown action answers 404 with a JSON body that flags an error.
			var missing = Send("NoSuchJob");
			Assert.Equal(404, missing.Status);
			Assert.True((bool)JToken.Parse(missing.Body)["HasError"]);
		}

		[Fact]
		public void OAuthSignInStoresTheAccount()
		{
			var authorize = Send("OAuthAuthorize?provider=Google&service=drive");
			// The body is the failure message, so a non-redirect shows what the host answered.
			Assert.True(authorize.Status == 302, authorize.Body);
			Assert.StartsWith("http://127.0.0.1:5081/google/authorize?", authorize.Location);

			// The consent page sends the browser back to the host's callback with a code.
			var consent = (HttpWebRequest)WebRequest.Create(authorize.Location);
			// Without this, the client would follow the redirect, and the callback URL in Location
			// could not be read.
			consent.AllowAutoRedirect = false;
			string callback;
			using (var response = consent.GetResponse())
			{
				callback = response.Headers["Location"];
			}
			Assert.StartsWith("http://127.0.0.1/designer/OAuthCallback?provider=Google&service=drive&code=", callback);

			// The absolute callback is passed through unchanged; Data holds the new account's id,
			// which the next request looks up.
			var signedIn = Json(callback);
			Assert.True((bool)signedIn["Status"], (string)signedIn["Data"]);
			var account = Json("GetOAuthAccount?accid=" + (string)signedIn["Data"]);
			Assert.EndsWith("@signin.standin", (string)account["Email"]);
			Assert.Equal(new[] { "drive" }, account["Services"].Select(i => (string)i));
			Assert.False(string.IsNullOrEmpty((string)account["AccessToken"]));

			// A callback without a code (consent refused) stores nothing.
			Assert.False((bool)Json("OAuthCallback?provider=Google&service=drive&error=access_denied")["Status"]);
		}

		[Fact]
		public void AutoSaveKeepsTheClientsDraft()
		{
			string client = Guid.NewGuid().ToString("N");
			// The draft is first synchronized under the client id; auto-save and reopening use the
			// same id, so the three calls must run in this order.
			Json("SynchronizeToJsonAsync?clientId=" + client + "&dashboardJson=" + HttpUtility.UrlEncode("{\"Name\":\"Budget\"}"));
			Assert.True((bool)Json("AutoSaveReport?clientId=" + client + "&id=" + client));
			Assert.Contains("Budget", (string)Json("OpenDashboardFromDraft?clientId=" + client)["data"]);
		}

		[Fact]
		public void UploadedCsvIsReadAsADataSource()
		{
			string client = Guid.NewGuid().ToString("N");
			// Multipart body with the boundary "b" that Request declares, CRLF line ends, and a
			// closing "--b--".
			var form = Encoding.UTF8.GetBytes("--b\r\nContent-Disposition: form-data; name=\"f\"; filename=\"sales.csv\"\r\nContent-Type: text/csv\r\n\r\nId,Name,Price\n1,Pen,1.5\n2,Ink,2\n\r\n--b--\r\n");
			var upload = JToken.Parse(Send("UploadFile?clientId=" + client, form).Body);
			Assert.True((bool)upload["Status"], (string)upload["Message"]);
			Assert.Equal("sales.csv", (string)upload["Data"]["originalFileName"]);

			// The schema tree comes from the client-mode connection plug-in the host loads.
			var source = new JObject { ["Id"] = "ds", ["Provider"] = "file", ["FileType"] = "Csv", ["FileName"] = upload["Data"]["fileName"], ["OriginalFileName"] = "sales.csv" };
			var schema = Json("GetSourceSchemaDetails?clientId=" + client + "&connectionDetails=" + HttpUtility.UrlEncode(source.ToString()));
			Assert.True((bool)schema["Status"], (string)schema["Message"]);
			Assert.Contains("Price", (string)schema["Data"]);
		}

		[Fact]
		public void SampleDataSourcesAreListedAndLoaded()
		{
			string client = Guid.NewGuid().ToString("N");
			// Single fails unless exactly one sample is listed.
			var sample = Json("GetSampleDatasources")["Data"].Single();
			Assert.Equal("Sales", (string)sample["Name"]);

			var loaded = Json("LoadSampleDataSource?clientId=" + client + "&datasource=" + HttpUtility.UrlEncode(new JObject { ["Path"] = sample["Path"] }.ToString()));
			Assert.True((bool)loaded["ApiStatus"]);
			// Data is itself a JSON string, so it is parsed a second time.
			Assert.Equal(new[] { "Region", "Amount" }, JObject.Parse((string)loaded["Data"])["DataSets"].Single()["Fields"].Select(i => (string)i["Name"]));
			var dataSource = JObject.Parse((string)loaded["Data"])["DataSources"].Single();
			Assert.Equal("Sales", (string)dataSource["Name"]);
			Assert.Equal("SQL", (string)dataSource["ConnectionProperties"]["DataProvider"]);

			// A path outside the application folder is refused.
			var outside = Json("LoadSampleDataSource?clientId=" + client + "&datasource=" + HttpUtility.UrlEncode("{\"Path\":\"../../../etc/passwd\"}"));
			Assert.Equal("An error occured while reading the data source file", (string)outside["Message"]);
		}
	}
}
