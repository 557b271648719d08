/*
 * Writes a zip archive to memory, reopens it and replaces the data of every item before saving
 * again, then reads that second save. It checks that item names and contents survive each round.
 */
using System.IO;
using System.Linq;
using Syncfusion.Compression.Zip;
using Xunit;

namespace Tests.Service
{
	public class ZipArchiveTests
	{
		static MemoryStream Text(string s) => new MemoryStream(System.Text.Encoding.UTF8.GetBytes(s));

		/// <summary>
		/// Read expects exactly one item with that name and reads its DataStream to the end.
		/// </summary>
		static string Read(ZipArchive zip, string name) => new StreamReader(zip.Items.Single(i => i.ItemName == name).DataStream).ReadToEnd();

		[Fact]
		public void ZipIsWrittenAndReadBackWithUpdatedItems()
		{
			var saved = new MemoryStream();
			using (var zip = new ZipArchive())
			{
				zip.AddItem("Settings.xml", Text("<a/>"));
				// The name is given with backslashes, but reading the archive back yields forward
				// slashes.
				zip.AddItem("Resources\\Image\\logo.png", Text("png"), true, FileAttributes.Normal);
				zip.Save(saved, false);
			}

			// The position goes back to 0 so that Open reads the archive from its start.
			saved.Position = 0;
			var again = new MemoryStream();
			using (var zip = new ZipArchive())
			{
				zip.Open(saved, true);
				Assert.Equal(new[] { "Settings.xml", "Resources/Image/logo.png" }, zip.Items.Select(i => i.ItemName));
				Assert.Equal("png", Read(zip, "Resources/Image/logo.png"));
				foreach (var item in zip.Items)
				{
					// Each item's new content is its name length: "Settings.xml" has 12 characters
					// and "Resources/Image/logo.png" has 24.
					zip.UpdateItem(item.ItemName, System.Text.Encoding.UTF8.GetBytes(item.ItemName.Length.ToString()));
				}

				zip.Save(again, false);
			}

			again.Position = 0;
			using (var zip = new ZipArchive())
			{
				zip.Open(again, false);
				Assert.Equal("12", Read(zip, "Settings.xml"));
				Assert.Equal("24", Read(zip, "Resources/Image/logo.png"));
			}
		}
	}
}
