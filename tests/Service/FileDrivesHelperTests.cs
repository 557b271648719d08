/*
 * Checks that FileDrivesHelper, built with a provider name, produces request addresses for that
 * provider and turns its listing replies into a file list. The Box case covers the paged folder
 * address, the filtering of listing entries into typed icons, and the next-page token. The
 * SharePoint case covers a download address built from a site id and a JSON-encoded stored path.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Syncfusion.Dashboard.Service.Base.Implementation.ApiController;
using Syncfusion.Dashboard.Web.Data.Handler.DashboardServerHelpers.Model;
using Xunit;

namespace Tests.Service
{
	public class FileDrivesHelperTests
	{
		[Fact]
		public void BoxListingKeepsFoldersAndCsvJsonFilesAndPages()
		{
			var box = new FileDrivesHelper("Box");
			Assert.Equal("https://api.box.com/2.0/folders/42?offset=0&limit=1000", box.GetFiles(new DriveFileRequest { FolderId = "42" }));
			// The reply holds six entries. "notes.txt" and "README" are files without a csv or
			// json name, and "untyped.csv" has no type at all. total_count 2500 is greater than
			// offset 0 plus limit 1000, so another page is expected.
			const string reply = "{\"item_collection\":{\"total_count\":2500,\"offset\":0,\"limit\":1000,\"entries\":[" +
				"{\"type\":\"folder\",\"name\":\"Reports\"},{\"type\":\"file\",\"name\":\"sales.csv\"},{\"type\":\"file\",\"name\":\"notes.txt\"}," +
				"{\"type\":\"file\",\"name\":\"README\"},{\"type\":\"file\",\"name\":\"data.json\"},{\"name\":\"untyped.csv\"}]}}";

			var data = JObject.Parse(box.ProcessData(reply));

			// Only the folder and the typed csv and json files survive, in reply order.
			Assert.Equal(new[] { "Reports", "sales.csv", "data.json" }, data["files"].Select(i => (string)i["name"]));
			Assert.Equal(new[] { "e-designer-tile-box-folder", "e-designer-tile-box-csv", "e-designer-tile-box-json" }, data["files"].Select(i => (string)i["iconLink"]));
			// The expected token is offset 0 plus limit 1000, followed by the limit parameter.
			Assert.Equal("1000&limit=1000", (string)data["nextPageToken"]);
		}

		[Fact]
		public void SharePointDownloadAddressJoinsSiteAndStoredPath()
		{
			var sharePoint = new FileDrivesHelper("SharePoint");

			// The stored path "/drives/d1/root:/Reports" and the fileName are joined with "/" and
			// placed after sites/site1, ending in ":/content".
			Assert.Equal("https://graph.microsoft.com/v1.0/sites/site1/drives/d1/root:/Reports/sales.csv:/content",
				sharePoint.DownloadFile(new DriveFileRequest { SiteId = "site1", FileId = "{\"path\":\"/drives/d1/root:/Reports\",\"fileName\":\"sales.csv\"}" }));
		}
	}
}
