/*
 * Tests the example site's public controls by first seeding data inside that site through
 * Site.Example.Call or Invoke. Each test then requests pages through Site.Example and matches
 * their HTML. The checks cover the image gallery and its modes, the empty gallery, the download
 * list, both video lists and item.aspx. Seeded names end in their library's ID in "N" form, so
 * matches do not pick up items left by other tests in the same site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Cms.Engine;
using Telerik.Libraries.MediaProvider;
using Xunit;

namespace Telerik.Libraries.Tests
{
	/// <summary>The public controls on the example site's pages.</summary>
	public class PublicControlsTests
	{
		/// <summary>An Image library with two images, the first tagged "sunny"; gives their ids and names.</summary>
		private static string[] AddImages()
		{
			// Call runs the seeding in the example site and returns only strings: each image's ID,
			// then its stored name.
			return Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = LibraryManagerTests.NewLibrary(manager, "Image");
				IContent first = manager.UploadFile(LibraryManagerTests.MakeImage(400, 200, ImageFormat.Png), "beach" + library.ID.ToString("N"), ".png", "image/png", 300, library);
				IContent second = manager.UploadFile(LibraryManagerTests.MakeImage(50, 50, ImageFormat.Jpeg), "hill" + library.ID.ToString("N"), ".jpg", "image/jpeg", 300, library);
				manager.SaveTags(first.ID, new List<string> { "sunny" });
				return new[] { first.ID.ToString(), (string)first.GetMetaData("Name"), second.ID.ToString(), (string)second.GetMetaData("Name") };
			});
		}

		[Fact]
		public void GalleryListsThumbnailsAndShowsOneImageWithItsTags()
		{
			string[] images = AddImages();
			string list = Site.Example.Get("default.aspx", null);
			// The thumbnail URL asks for 150 x 150, shrink-only and proportional. The ampersands
			// are HTML-encoded as &amp; in the page.
			Assert.Contains("src=\"/Libraries/" + images[0] + ".sflb.tmb?width=150&amp;height=150&amp;decreaseOnly=true&amp;proportional=true\"", list);
			Assert.Contains("href=\"/default.aspx?GalleryProv=Libraries&amp;GalleryItem=" + images[2] + "\">" + images[3] + "</a>", list);

			string single = Site.Example.Get("default.aspx", "GalleryProv=Libraries&GalleryItem=" + images[0]);
			Assert.Contains(">" + images[1] + "</span></h2>", single);
			Assert.Contains(images[0] + ".png.sflb", single);
			// Pulls the 36-character tag GUID out of the "sunny" link on the single-image page.
			string tag = Regex.Match(single, "GalleryTagID=([0-9a-f-]{36})\">sunny</a>").Groups[1].Value;
			Assert.NotEmpty(tag);

			string tagged = Site.Example.Get("default.aspx", "GalleryTagID=" + tag);
			Assert.Contains(images[1], tagged);
			Assert.DoesNotContain(images[3], tagged);
		}

		[Fact]
		public void GalleryModesShowImagesLinksAndOnePerPage()
		{
			string[] images = AddImages();
			string page = Site.Example.Get("gallery.aspx", "from=it's");
			// The page holds every gallery mode, each under its own h1, so each section is cut out
			// between consecutive headings.
			string simple = Between(page, "<h1>Simple</h1>", "<h1>One per page</h1>");
			Assert.Contains("<img id=\"simple_ctl00_ctl00_ListRepeater_ctl", simple);
			Assert.Contains(images[0] + ".png.sflb", simple);
			string onePerPage = Between(page, "<h1>One per page</h1>", "<h1>Lightbox</h1>");
			// One-per-page mode renders a single list item and links to page 2.
			Assert.Single(Regex.Matches(onePerPage, "<li>"));
			Assert.Contains("href=\"/gallery.aspx?Page=2\"", onePerPage);
			string lightbox = Between(page, "<h1>Lightbox</h1>", "<h1>Big image and list</h1>");
			// Lightbox mode links each thumbnail to its full image and gives the thumbnail the
			// image's name as title.
			Assert.Matches("href=\"[^\"]*" + images[0] + ".png.sflb[^\"]*\"><img title=\"" + images[1] + "\" src=\"/Libraries/" + images[0] + ".sflb.tmb", lightbox);
			string bigImage = page.Substring(page.IndexOf("<h1>Big image and list</h1>"));
			Assert.Matches("onclick=\"document.cookie = &#39;Libraries=GalleryItem;[^\"]*;path=/&#39;;document.cookie = &#39;ReturnUrl=%2fgallery.aspx%3ffrom%3dit%27s;", bigImage);
		}

		[Fact]
		public void EmptyGallerySaysSo()
		{
			// Deletes every library in the example site, so the gallery has nothing to list.
			Site.Example.Invoke(() =>
			{
				LibraryManager manager = new LibraryManager();
				foreach (ILibrary library in manager.GetAllLibraries())
					manager.DeleteLibrary(library);
			});
			Assert.Contains("<p class=\"sfEmpty\">No images in gallery</p>", Site.Example.Get("default.aspx", null));
		}

		[Fact]
		public void DownloadListLinksFilesWithSizesAndFiltersByTag()
		{
			string[] doc = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = LibraryManagerTests.NewLibrary(manager, "Document");
				IContent report = manager.UploadFile(Encoding.UTF8.GetBytes(new string('x', 3000)), "report" + library.ID.ToString("N"), ".pdf", "application/pdf", 3000, library);
				IContent notes = manager.UploadFile(Encoding.UTF8.GetBytes("notes"), "notes" + library.ID.ToString("N"), ".txt", "text/plain", 5, library);
				manager.SaveTags(notes.ID, new List<string> { "minutes" });
				// Returns the report's ID and name, the notes' name and the ID of the "minutes"
				// tag, which is read through the provider.
				return new[] { report.ID.ToString(), (string)report.GetMetaData("Name"), (string)notes.GetMetaData("Name"), ((ITag)manager.Provider.GetTag("minutes")).ID.ToString() };
			});
			string page = Site.Example.Get("default.aspx", null);
			Match item = Regex.Match(page, "href=\"/Libraries/" + doc[0] + ".pdf.sflb\"><span[^>]*>" + doc[1] + "</span></a>\\s*<span[^>]*>.pdf</span>\\s*<span[^>]*>2.93 KB</span>\\s*<a[^>]*href=\"/Libraries/" + doc[0] + ".pdf.sflb\\?download=true\"");
			Assert.True(item.Success);
			// Asking for the file with download=true returns its raw content.
			Assert.Equal(new string('x', 3000), Site.Example.Get("Libraries/" + doc[0] + ".pdf.sflb", "download=true"));

			string tagged = Site.Example.Get("default.aspx", "DLTagID=" + doc[3]);
			Assert.Contains(doc[2], tagged);
			Assert.DoesNotContain(doc[1], tagged);
		}

		[Fact]
		public void ViddlerVideoListsVideosAndEmbedsOne()
		{
			string[] video = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = LibraryManagerTests.NewLibrary(manager, "Viddler");
				new Media(library.ID, null).CreateCredential("demo", "secret");
				MediaElement uploaded = new Media(library.ID, null).Upload("a.flv", "Tide " + library.ID.ToString("N"), "Low tide", "sea", new byte[4096]);
				VideoElement element = new VideoElement { Id = uploaded.Id, VideoUrl = uploaded.Url, ThumbUrl = uploaded.ThumbUrl, LengthInSeconds = 150, Oembed = "stale" };
				IContent content = manager.CreateContent("video/x-flv");
				content.ParentID = library.ID;
				content.SetMetaData("Name", uploaded.Title);
				// A video item's content is the VideoElement serialized by XmlToObject.
				content.Content = XmlToObject<VideoElement>.Serialize(element);
				manager.SaveContent(content);
				return new[] { content.ID.ToString(), uploaded.Title, uploaded.Id };
			});
			string list = Between(Site.Example.Get("default.aspx", null), "<h1>Viddler videos</h1>", "<h1>Videos</h1>");
			Assert.Contains("<h3>" + video[1] + "</h3>", list);
			Assert.Contains("src=\"" + Site.ViddlerUrl + "thumbnail/" + video[2] + ".png\"", list);
			// The link to the single-video view is taken from the list; &amp; is turned back into
			// & so its query can be sent again.
			string link = Regex.Match(list, "href=\"(/default/Libraries/" + video[0] + ".aspx\\?[^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
			Assert.NotEmpty(link);

			// Only the query after '?' is sent back, to default.aspx.
			string single = Between(Site.Example.Get("default.aspx", link.Substring(link.IndexOf('?') + 1)), "<h1>Viddler videos</h1>", "<h1>Videos</h1>");
			// The single view embeds the video at 437 x 370 from the video service's base URL.
			Assert.Contains("<object class=\"viddler-simple\" width=\"437\" height=\"370\" data=\"" + Site.ViddlerUrl + "v/" + video[2] + "\"", single);
			Assert.DoesNotContain("stale", single);
		}

		[Fact]
		public void VideoListsVideoLibraryItemsAndPlaysOne()
		{
			string[] video = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = LibraryManagerTests.NewLibrary(manager, "Video");
				IContent item = manager.UploadFile(Encoding.ASCII.GetBytes("the video"), "clip" + library.ID.ToString("N"), ".wmv", "video/x-ms-wmv", 9, library);
				item.SetMetaData("Description", "At sea");
				manager.SaveContent(item);
				return new[] { item.ID.ToString(), (string)item.GetMetaData("Name") };
			});
			string videos = Between(Site.Example.Get("default.aspx", null), "<h1>Videos</h1>", "</form>");
			string link = Regex.Match(videos, "href=\"(/default/Libraries/" + video[0] + ".aspx\\?[^\"]*)\"><img [^>]*>\\s*<h3>" + video[1] + "</h3></a>").Groups[1].Value.Replace("&amp;", "&");
			Assert.NotEmpty(link);
			string single = Between(Site.Example.Get("default.aspx", link.Substring(link.IndexOf('?') + 1)), "<h1>Videos</h1>", "</form>");
			Match player = Regex.Match(single, "<param name=\"initParams\" value=\"url=http://[^/]+/(Libraries/" + video[0] + ".wmv.sflb),name=" + video[1] + ",description=At sea\" />");
			Assert.True(player.Success, single);
			Assert.Equal("the video", Site.Example.Get(player.Groups[1].Value, null));
			// With the request marked secure, the player URL switches to https.
			string secure = Site.Example.Send("GET", "default.aspx", link.Substring(link.IndexOf('?') + 1), null, null, null, true).Body;
			Assert.Matches("url=https://[^/:]+/Libraries/" + video[0] + ".wmv.sflb,", secure);
		}

		[Fact]
		public void ItemViewShowsAnImageOrAFile()
		{
			string[] ids = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				IContent image = manager.UploadFile(LibraryManagerTests.MakeImage(64, 48, ImageFormat.Gif), "icon", ".gif", "image/gif", 99, LibraryManagerTests.NewLibrary(manager, "Image"));
				IContent file = manager.UploadFile(new byte[2048], "sheet", ".xls", "application/vnd.ms-excel", 2048, LibraryManagerTests.NewLibrary(manager, "Document"));
				IContent video = manager.UploadFile(new byte[8], "clip", ".wmv", "video/x-ms-wmv", 8, LibraryManagerTests.NewLibrary(manager, "Video"));
				return new[] { image.ID.ToString(), file.ID.ToString(), video.ID.ToString() };
			});
			string shown = Site.Example.Get("item.aspx", "item=" + ids[0]);
			// An image item is shown through its thumbnail URL and its size in pixels, here 64 x
			// 48.
			Assert.Contains("src=\"Libraries/" + ids[0] + ".sflb.tmb\"", shown);
			Assert.Contains(">(64 x 48)</span>", shown);
			// 2048 bytes appear as "2 KB", with the extension upper-cased and the dot dropped.
			Assert.Contains(">XLS file, 2 KB</span>", Site.Example.Get("item.aspx", "item=" + ids[1]));
			Assert.Matches("url=https://[^/:]+/Libraries/" + ids[2] + ".wmv.sflb,", Site.Example.Send("GET", "item.aspx", "item=" + ids[2], null, null, null, true).Body);
			// An ID that matches no item still answers with status 200.
			Assert.Equal(200, Site.Example.Send("GET", "item.aspx", "item=" + Guid.NewGuid(), null, null, null).Status);
		}

		/// <summary>
		/// Returns text from start up to, but not including, end, so the result begins with start.
		/// The search for end begins one character after start, and the assert fails when either
		/// marker is missing.
		/// </summary>
		private static string Between(string text, string start, string end)
		{
			int from = text.IndexOf(start, StringComparison.Ordinal);
			int to = text.IndexOf(end, from + 1, StringComparison.Ordinal);
			Assert.True(from >= 0 && to > from, "missing " + start);
			return text.Substring(from, to - from);
		}
	}
}
