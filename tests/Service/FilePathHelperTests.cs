/*
 * Round-trips design-time files through the static FilePathHelper methods under a client folder
 * keyed by a fresh GUID. It covers a text draft with its modified timestamp, an image stream in an
 * "Image" subfolder, listing, reading back and deletion, and the rejection of a path that climbs
 * out of the client folder.
 */
using System;
using System.IO;
using System.Text;
using Syncfusion.Dashboard.Service.Base.CoreHelpers;
using Xunit;

namespace Tests.Service
{
	public class FilePathHelperTests
	{
		[Fact]
		public void DesignTimeFilesAreWrittenReadListedAndDeleted()
		{
			// A new GUID per run keeps earlier files out of the listing checked below.
			string client = Guid.NewGuid().ToString("N");
			FilePathHelper.WriteTextFile("{\"a\":1}", null, client, "draft.json", "7", "2024-05-06T07:08:09.5Z");
			// The text read back has Environment.NewLine appended to what was written.
			Assert.Equal("{\"a\":1}" + Environment.NewLine, FilePathHelper.ReadTextFile("draft.json", client, "7", null));
			// The timestamp string passed on write comes back as a DateTime, including its 500 ms.
			Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9, 500), FilePathHelper.GetLastModifedDateTimeforDraft(null, "7", client));

			FilePathHelper.WriteStreamToFile(new MemoryStream(Encoding.UTF8.GetBytes("png")), null, client, "7", "logo.png", "Image");
			Assert.Equal(new[] { Path.Combine(FilePathHelper.GetClientPath("7", client), "Image", "logo.png") }, FilePathHelper.ReadAllFiles("7", null, "Image", client));
			Assert.Equal("png", Encoding.UTF8.GetString(((MemoryStream)FilePathHelper.ReadFileAsStream(null, client, "7", "logo.png", "Image")).ToArray()));
			Assert.True(FilePathHelper.DeleteImage(null, client, "7", "logo.png", "Image"));
			// The second delete returns false because the file is already gone.
			Assert.False(FilePathHelper.DeleteImage(null, client, "7", "logo.png", "Image"));

			// A relative path using ".." must throw instead of reading outside the client folder.
			Assert.Throws<UnauthorizedAccessException>(() => FilePathHelper.ReadTextFile(Path.Combine("..", "..", "..", "secret.txt"), client, "7", null));
		}
	}
}
