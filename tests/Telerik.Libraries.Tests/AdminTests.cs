/*
 * Drives the Libraries admin end to end over HTTP. Each test opens admin pages by route, posts
 * forms, then asserts on the returned HTML, the page text or the redirect address; some also read
 * back what LibraryManager stored. NewLibrary and Upload build the state most tests start from.
 * NewLibrary posts the new-library form and gives the new id from the redirect; Upload posts files
 * into a library in a chosen mode. Field names are V plus a control's id path, and routes are view
 * type names joined by dots after Admin. One test changes the static SecurityManager.DeniedRights
 * and puts it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Telerik.Cms.Engine;
using Xunit;

namespace Telerik.Libraries.Tests
{
	/// <summary>The admin, used through the example admin page.</summary>
	public class AdminTests
	{
		/// <summary>
		/// Posted field names here are V followed by a control's id path below the shown view, such
		/// as libraryName or itemList$ctl00$Image$Name.
		/// </summary>
		private const string V = Browser.View;
		/// <summary>
		/// The control panel's Route is just its type name, so it sits at depth 1. The segment
		/// after it picks among the views the panel adds, and the first view is used when none
		/// matches. %601 is the URL-encoded backtick, so LibraryNew%601 names LibraryNew`1, as
		/// Type.Name spells a generic type.
		/// </summary>
		private const string Admin = "/admin.aspx?route=LibrariesControlPanel.";

		/// <summary>
		/// Pairs are read as name, value, name, value. An odd count throws at pairs[i + 1], a
		/// repeated name keeps its last value, and no arguments give an empty dictionary.
		/// </summary>
		internal static Dictionary<string, string> Fields(params string[] pairs)
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2)
				fields[pairs[i]] = pairs[i + 1];
			return fields;
		}

		/// <summary>Creates a library through the admin's form; gives its id.</summary>
		internal static string NewLibrary(Browser browser, string type, params string[] fields)
		{
			// Opens the new-library view below LibrariesView; its form is what gets posted next.
			browser.Open(Admin + "LibrariesView.LibraryNew%601");
			// Extra name and value pairs from the caller go into the same form, such as Viddler
			// credentials or maxFileSize.
			Dictionary<string, string> form = Fields(fields);
			// Eight hex digits of a fresh Guid keep each library's name distinct from those made
			// by other tests and runs.
			form[V + "libraryName"] = type + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
			form[V + "libraryType"] = type;
			browser.Post(form, V + "createBtn");
			// After creation the browser ends on an address carrying parentId, and the
			// 36-character id is taken from it.
			return Regex.Match(browser.Url, "parentId=([0-9a-f-]{36})").Groups[1].Value;
		}

		internal static string Upload(Browser browser, string library, string mode, string field, params Tuple<string, byte[]>[] files)
		{
			// The upload view is opened inside the library, so parentId names it and the form
			// starts with that library.
			browser.Open(Admin + "LibraryItemsView.LibraryItemUpload%601&parentId=" + library);
			Dictionary<string, Tuple<string, byte[]>> posted = new Dictionary<string, Tuple<string, byte[]>>();
			// Keys use the index, so two files with the same name, such as the two big.pdf, are
			// still posted as separate fields.
			for (int i = 0; i < files.Length; i++)
				posted[V + field + "$file" + i] = files[i];
			// serverInfo picks the mode: uploadMultiple for loose files, uploadSingle for one zip
			// archive that the library unpacks.
			return browser.Post(Fields(V + "libraryList", library, V + "serverInfo", mode, V + "uploadButton", "Upload"), null, "", posted);
		}

		internal static Tuple<string, byte[]> Png(string name, int width, int height)
		{
			// Real PNG data of the given size lets the image views read and show its width and
			// height.
			return Tuple.Create(name, LibraryManagerTests.MakeImage(width, height, ImageFormat.Png));
		}

		private static string[] ItemIds(Browser browser)
		{
			// The ids are read from the SelectSingleItem calls in the page, with apostrophes
			// HTML-encoded as &#39;. Distinct drops repeats and keeps the order of first
			// appearance, which the tests rely on when they use ids[0], ids[1] and so on.
			return Regex.Matches(browser.Page, "SelectSingleItem\\(&#39;[^&]*&#39;, &#39;([0-9a-f-]{36})").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToArray();
		}

		[Fact]
		public void ModuleOpensWithCommandPanelsAndProviderChoice()
		{
			Browser browser = new Browser();
			// With no route in the query string the route splits to one empty segment. Depth 1 is
			// then past its end, so the control panel shows its first view.
			browser.Open("/admin.aspx");
			Assert.Contains("<h1>Libraries</h1>", browser.Page);
			Assert.Contains("href=\"/admin.aspx?route=LibrariesControlPanel.LibrariesView\"", browser.Page);
			Assert.Contains("href=\"/admin.aspx?route=LibrariesControlPanel.PermissionsView\"", browser.Page);
			// The selected option shows that the provider list defaults to Libraries.
			Assert.Contains("<option selected=\"selected\" value=\"Libraries\">Libraries</option>", browser.Page);

			string library = NewLibrary(browser, "Viddler");
			// For a Viddler library the item list links the synchronizer, the comments and the
			// library's settings, each with the library's parentId.
			browser.Open(Admin + "LibraryItemsView&parentId=" + library);
			Assert.Contains("route=LibrariesControlPanel.ViddlerSynchronizerView&amp;parentId=" + library, browser.Page);
			Assert.Contains("route=LibrariesControlPanel.LibraryCommentsView&amp;parentId=" + library, browser.Page);
			Assert.Contains("route=LibrariesControlPanel.LibrariesView.LibraryEdit%601&amp;parentId=" + library, browser.Page);
		}

		[Fact]
		public void LibrariesAreListedAsBoxesAndInTheGrid()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Image");
			Upload(browser, library, "uploadMultiple", "filesUpload", Png("one.png", 5, 5));
			// The library just made is taken as the last one GetAllLibraries returns; its name is
			// needed to match the listing's text.
			string name = Site.Example.Call(() => new LibraryManager().GetAllLibraries().Cast<ILibrary>().Last().Name);

			browser.Open(Admin + "LibrariesView");
			Assert.Contains(name + " 1 images", browser.Text);
			// Posting 0 to viewMode switches the list from boxes to the grid.
			browser.Post(Fields(), browser.Target("viewMode"), "0");
			// The grid row reads name, type, item count, creation time, then owner; every request
			// runs as the user admin, so the owner is admin.
			Assert.Matches(name + " Image 1 [0-9/: ]+ admin Settings Delete", browser.Text);
			// Reopening LibrariesView still shows the grid's header, so the choice outlives the
			// request that made it.
			browser.Open(Admin + "LibrariesView");
			Assert.Contains("Library Type Items Created Owner", browser.Text);
		}

		[Fact]
		public void LibraryIsCreatedWithViddlerCredentialsAndItsSettingsAreEdited()
		{
			Browser browser = new Browser();
			// maxFiles 4 and the Viddler credentials are posted with the new library, and both are
			// checked on the settings page and in the store.
			string library = NewLibrary(browser, "Viddler", V + "txtUsername", "demo", V + "txtPassword", "secret", V + "maxFiles", "4");
			// The stored credential is compared inside the site: demo means the password saved was
			// secret.
			Assert.Equal("demo", Site.Example.Call(() => new MediaProvider.Media(new Guid(LastLibraryId()), null).GetStoredCredential().Password == "secret" ? "demo" : "wrong"));

			browser.Open(Admin + "LibrariesView.LibraryEdit%601&param=" + library + "&parentId=" + library);
			Assert.Contains("value=\"4\" name=\"" + V + "maxFiles\"", browser.Page);
			Assert.Contains("value=\"demo\" name=\"" + V + "txtUsername\"", browser.Page);
			// Turning on the expiration date with a fixed timer value checks that a date makes the
			// round trip through the settings form.
			browser.Post(Fields(V + "maxFiles", "9", V + "enableExpirationDate", "on", V + "expiration", "expiresOn", V + "expiresOnTimer", "2031-05-06 10:00"), V + "uploadBtn");
			// Saving settings returns to the library's item list.
			Assert.Contains("LibraryItemList&parentId=" + library, browser.Url);

			browser.Open(Admin + "LibrariesView.LibraryEdit%601&param=" + library + "&parentId=" + library);
			Assert.Contains("value=\"9\" name=\"" + V + "maxFiles\"", browser.Page);
			Assert.Contains("value=\"2031-05-06 10:00\" name=\"" + V + "expiresOnTimer\"", browser.Page);
		}

		private static string LastLibraryId()
		{
			// Libraries of type Custom are skipped. The last of the rest, in the order
			// GetAllLibraries returns them, is taken as the library a test just created.
			return new LibraryManager().GetAllLibraries().Cast<ILibrary>().Last(l => l.TypeName != "Custom").ID.ToString();
		}

		[Fact]
		public void LibraryIsDeletedFromItsItemList()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			// The delete command on a new library's item list removes it and goes back to the
			// library list.
			browser.Post(Fields(), browser.Target("deleteLibrary"));
			Assert.Contains("LibraryList%601", browser.Url);
			Assert.DoesNotContain("parentId=" + library, browser.Page);
		}

		[Fact]
		public void FilesAreUploadedAndTheRefusedOnesReported()
		{
			Browser browser = new Browser();
			// A maxFileSize of 1 is small enough that the 3000-byte files are refused as too big,
			// while the small text file is kept.
			string library = NewLibrary(browser, "Document", V + "maxFileSize", "1");
			Upload(browser, library, "uploadMultiple", "filesUpload",
				Tuple.Create("big.pdf", new byte[3000]), Tuple.Create("tool.exe", new byte[10]), Tuple.Create("notes.txt", Encoding.UTF8.GetBytes("hello")), Tuple.Create("big.pdf", new byte[3000]));
			// Refusals are reported by name: big.pdf for its size, and tool.exe because its
			// extension isn't allowed in a Document library.
			Assert.Contains("Too big: big.pdf Not allowed in this library: tool.exe", browser.Text);
			// Proceeding accepts what was kept, so the list then shows notes with its text/plain
			// mime type.
			browser.Post(Fields(), browser.Target("proceedBtn"));
			Assert.Contains("LibraryItemList&parentId=" + library, browser.Url);
			Assert.Contains("notes text/plain", browser.Text);

			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("more.txt", new byte[5]), Tuple.Create("again.exe", new byte[5]));
			// Undo removes the upload just made, so more.txt does not stay in the list.
			browser.Post(Fields(), browser.Target("undoUpload"));
			Assert.DoesNotContain("more text/plain", browser.Text);
		}

		[Fact]
		public void ZipArchiveIsUnpackedIntoTheLibrary()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			MemoryStream zip = new MemoryStream();
			// leaveOpen is true, so the stream is still usable for ToArray once the archive is
			// written out on dispose.
			using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			{
				// A nested entry: its Name is one.txt but its FullName is docs/one.txt, so
				// ZipManager's GetFiles returns it only when recursive is true.
				using (StreamWriter writer = new StreamWriter(archive.CreateEntry("docs/one.txt").Open()))
					writer.Write("one");
				using (StreamWriter writer = new StreamWriter(archive.CreateEntry("two.pdf").Open()))
					writer.Write("two");
			}
			Upload(browser, library, "uploadSingle", "archiveUpload", Tuple.Create("pack.zip", zip.ToArray()));
			// After unpacking, the added items are opened together in batch edit.
			Assert.Contains("LibraryItemBatchEdit%601&parentId=" + library, browser.Url);
			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + library);
			Assert.Contains("one text/plain", browser.Text);
			Assert.Contains("two application/pdf", browser.Text);
		}

		[Fact]
		public void ImageIsEditedResizedPreviewedAndItsHistoryRestored()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Image");
			Upload(browser, library, "uploadMultiple", "filesUpload", Png("sun.png", 80, 40));
			Assert.Contains("LibraryItemEdit&param=", browser.Url);
			Assert.Contains("value=\"sun\" name=\"" + V + "Name\"", browser.Page);
			// The form halves the 80x40 image to 40x20 and sets two tags, whose spaces are dropped
			// in the stored list.
			browser.Post(Fields(V + "Name", "Sunset", V + "imageMetaFields$Width", "40", V + "imageMetaFields$Height", "20", V + "imageTagEditor$tags", "sky, evening"), V + "saveButton1");

			Assert.Contains("LibraryItemPreview&param=", browser.Url);
			Assert.Contains("Saved successfully!", browser.Text);
			Assert.Contains("(40x20)", browser.Text);
			string item = Regex.Match(browser.Url, "param=([0-9a-f-]{36})").Groups[1].Value;
			// The stored tags are read back inside the site, with the item looked up by its new
			// name.
			Assert.Equal("sky,evening", Site.Example.Call(() => string.Join(",", new LibraryManager().GetTags(new Guid(ItemIdOf("Sunset"))))));

			browser.Open(Admin + "LibraryItemsView.LibraryItemHistory&param=" + item + "&parentId=" + library);
			// Version 3 is the newest and version 1 holds the uploaded name sun; revert targets
			// the second revert control on the page.
			Assert.Matches("Version Name Saved By 3 Sunset .* 1 sun ", browser.Text);
			Assert.Contains("LibraryItemList&amp;parentId=" + library, browser.Page);
			browser.Post(Fields(), browser.Target("revert", 2));
			Assert.Equal("sun", Site.Example.Call(() => (string)new LibraryManager().GetContent(new Guid(ItemIdOf("sun"))).GetMetaData("Name")));
		}

		private static string ItemIdOf(string name)
		{
			LibraryManager manager = new LibraryManager();
			// The last content whose Name metadata matches is taken, because names such as sun can
			// repeat across runs.
			return manager.GetContent(0, 0, new IMetaSearchInfo[] { new MetaSearchInfo(MetaValueTypes.String, "Name", name) }, null).Cast<IContent>().Last().ID.ToString();
		}

		[Fact]
		public void DocumentPreviewLinksTheDownload()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("guide.pdf", new byte[2048]));
			string item = Regex.Match(browser.Url, "param=([0-9a-f-]{36})").Groups[1].Value;
			browser.Open(Admin + "LibraryItemsView.LibraryItemPreview&param=" + item + "&parentId=" + library);
			// The download link is the item's id and extension under Libraries/, with
			// download=true.
			Assert.Contains("href=\"Libraries/" + item + ".pdf.sflb?download=true\"", browser.Page);
			// The size is shown in whole KB for 2048 bytes; after the 4096-byte re-upload it reads
			// 4 KB.
			Assert.Contains("PDF file, 2 KB", browser.Text);
			// A PNG re-uploaded onto a PDF item is refused with the list of accepted extensions.
			browser.Post(Fields(), V + "reUploadBtn", "", new Dictionary<string, Tuple<string, byte[]>> { { V + "reUploader$file0", Png("scan.png", 4, 4) } });
			Assert.Contains("takes only files with these extensions: .pdf,", browser.Text);
			browser.Post(Fields(), V + "reUploadBtn", "", new Dictionary<string, Tuple<string, byte[]>> { { V + "reUploader$file0", Tuple.Create("guide.pdf", new byte[4096]) } });
			Assert.Contains("LibraryItemEdit&param=" + item, browser.Url);
			browser.Open(Admin + "LibraryItemsView.LibraryItemPreview&param=" + item + "&parentId=" + library);
			Assert.Contains("PDF file, 4 KB", browser.Text);

			// An item with no file extension is made directly through LibraryManager, to show that
			// its edit form still opens.
			string bare = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				IContent content = manager.CreateContent("application/octet-stream");
				content.ParentID = new Guid(LastLibraryId());
				content.SetMetaData("Name", "bare");
				manager.SaveContent(content);
				return content.ID.ToString();
			});
			browser.Open(Admin + "LibraryItemsView.LibraryItemEdit&param=" + bare + "&parentId=" + library);
			Assert.Contains("value=\"bare\" name=\"" + V + "Name\"", browser.Page);
		}

		[Fact]
		public void UploadedFilesAreBatchEditedAndThenListed()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Image");
			Upload(browser, library, "uploadMultiple", "filesUpload", Png("red.png", 10, 10), Png("blue.png", 12, 12));
			Assert.Contains("LibraryItemBatchEdit%601&parentId=" + library, browser.Url);
			// ctl00 and ctl01 are the first and second uploaded items in the batch list; the
			// common tag shapes goes onto both.
			browser.Post(Fields(V + "itemList$ctl00$Image$Name", "Red square", V + "itemList$ctl01$Image$Description", "Blue one", V + "commonTags$tags", "shapes"), V + "saveButton1");

			Assert.Contains("LibraryItemList&parentId=" + library, browser.Url);
			// The list shows the renamed first item, and blue keeps its file name as its name.
			Assert.Contains("Red square Edit Delete blue Edit Delete", browser.Text);
			Assert.Equal("Blue one|shapes", Site.Example.Call(() =>
			{
				IContent blue = new LibraryManager().GetContent(new Guid(ItemIdOf("blue")));
				return blue.GetMetaData("Description") + "|" + string.Join(",", new LibraryManager().GetTags(blue.ID));
			}));
		}

		[Fact]
		public void WholeLibraryIsBatchEditedPageByPage()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			MemoryStream zip = new MemoryStream();
			using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
			{
				// Twenty-six files, f00 to f25, make one more than the 25 items the first page
				// shows.
				for (int i = 0; i < 26; i++)
					using (StreamWriter writer = new StreamWriter(archive.CreateEntry("f" + i.ToString("00") + ".txt").Open()))
						writer.Write(i);
			}
			Upload(browser, library, "uploadSingle", "archiveUpload", Tuple.Create("many.zip", zip.ToArray()));
			// Leaving the batch edit that follows the upload returns to a page whose
			// batchEditButton opens the whole library for batch editing.
			browser.Post(Fields(), V + "cancelButton1");
			// The link is HTML-decoded, since the page writes its & as &amp;.
			browser.Open(WebUtility.HtmlDecode(Regex.Match(browser.Page, "id=\"[^\"]*batchEditButton\" href=\"([^\"]+)\"").Groups[1].Value));

			Assert.Equal(25, Regex.Matches(browser.Page, "name=\"[^\"]*Default\\$Name\"").Count);
			// On page 2 the first row, ctl00, holds f25, so its description is edited there.
			browser.Post(Fields(), browser.Target("pager1"), "2");
			Assert.Contains("value=\"f25\" name=\"" + V + "itemList$ctl00$Default$Name\"", browser.Page);
			browser.Post(Fields(V + "itemList$ctl00$Default$Description", "The last one"), V + "saveButton1");

			Assert.Contains("LibraryItemList&parentId=" + library, browser.Url);
			// Nothing after the bar means f25 has no tags, as only its description was set.
			Assert.Equal("The last one|", Site.Example.Call(() =>
			{
				IContent last = new LibraryManager().GetContent(new Guid(ItemIdOf("f25")));
				return last.GetMetaData("Description") + "|" + string.Join(",", new LibraryManager().GetTags(last.ID));
			}));
		}

		[Fact]
		public void ListModeRowsLinkTheItemAndAreDeletedOrMovedAsAGroup()
		{
			Browser browser = new Browser();
			string other = NewLibrary(browser, "Document");
			string library = NewLibrary(browser, "Document");
			foreach (string name in new[] { "d1.txt", "d2.txt", "d3.txt", "d4.txt" })
				Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create(name, new byte[10]));
			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + library);
			// The ids keep page order, so ids[0] is the first row of the list.
			string[] ids = ItemIds(browser);

			// The list address is kept so the list can be reopened after each link is followed.
			string list = browser.Url;
			browser.Open(WebUtility.HtmlDecode(Regex.Match(browser.Page, "viewLink_0\" href=\"([^\"]+)\"").Groups[1].Value));
			Assert.Contains("LibraryItemPreview&param=" + ids[0], browser.Url);
			Assert.Contains("TXT file, 10 B", browser.Text);
			browser.Open(list);
			browser.Open(WebUtility.HtmlDecode(Regex.Match(browser.Page, "editLink_1\" href=\"([^\"]+)\"").Groups[1].Value));
			Assert.Contains("value=\"d2\" name=\"" + V + "Name\"", browser.Page);

			browser.Open(list);
			// The delete link asks for confirmation in the browser; the post that follows runs the
			// command without it.
			Assert.Contains("onclick=\"return confirm(", Regex.Match(browser.Page, "<a [^>]*deleteItem_0[^>]*>").Value);
			// Deleting the first row leaves the other ids, still in order.
			browser.Post(Fields(), browser.Target("deleteItem"));
			Assert.Equal(ids.Skip(1), ItemIds(browser));
			browser.Post(Fields(V + "listOfIDs", ids[1]), V + "btnDeleteGroupGrid");
			// The two remaining ids are moved as a group to the other library, which leaves this
			// one empty.
			browser.Post(Fields(V + "listOfIDs", ids[2] + "," + ids[3], V + "cmbDestinationLibrariesGrid", other), V + "moveGroupGridExpander");
			Assert.Empty(ItemIds(browser));
			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + other);
			Assert.Equal(ids.Skip(2), ItemIds(browser));
		}

		[Fact]
		public void ItemsAreMovedAndDeletedOneOrAsAGroup()
		{
			Browser browser = new Browser();
			string first = NewLibrary(browser, "Image");
			string second = NewLibrary(browser, "Image");
			Upload(browser, first, "uploadMultiple", "filesUpload", Png("p1.png", 8, 8), Png("p2.png", 9, 9), Png("p3.png", 7, 7));

			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + first);
			string[] ids = ItemIds(browser);
			// An empty id list deletes nothing, so every item is still listed.
			browser.Post(Fields(V + "listOfIDs", string.Empty), V + "deleteGroupButton");
			Assert.Equal(ids, ItemIds(browser));
			// The first two items move to the second library, and only p3 stays here.
			browser.Post(Fields(V + "listOfIDs", ids[0] + "," + ids[1], V + "cmbDestinationLibrariesRepeater", second), V + "moveGroupButton");
			Assert.Contains("together. p3 Edit Delete", browser.Text);
			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + second);
			Assert.Contains("together. p1 Edit Delete p2 Edit Delete", browser.Text);

			// deleteBtn is the first row's delete command, so p1 goes and p2 remains.
			browser.Post(Fields(), browser.Target("deleteBtn"));
			Assert.Contains("together. p2 Edit Delete", browser.Text);
			browser.Post(Fields(V + "listOfIDs", string.Join(",", ItemIds(browser))), V + "deleteGroupButton");
			Assert.Empty(ItemIds(browser));
		}

		[Fact]
		public void CategoryIsAddedAssignedAndOpened()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("plan.txt", new byte[3]));
			// The random suffix keeps the category's name new, so its count starts at 0.
			string category = "Travel" + Guid.NewGuid().ToString("N").Substring(0, 6);
			browser.Open(Admin + "CategoriesView&parentId=" + library);
			// The names show the nesting: the view, then its container ctl00, then the template's
			// user control ctl00, then the field. A view added inside another view adds a second
			// view segment, as in the comment editor's names.
			browser.Post(Fields("controlPanel$view$ctl00$ctl00$categoryName", category, "controlPanel$view$ctl00$ctl00$addCategory", "Add a category"));
			Assert.Contains(category + " (0)", browser.Text);

			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("trip.txt", new byte[3]));
			// The upload that comes before this ends on trip's edit form, so this post assigns the
			// category to trip only.
			browser.Post(Fields(V + "itemMetaFields$Category", category), V + "saveButton1");
			browser.Open(Admin + "CategoriesView&parentId=" + library);
			Assert.Contains(category + " (1)", browser.Text);
			// Opening the category lists only its items, under a filter line.
			browser.Post(Fields(), browser.Target("open"));
			Assert.Contains("Filter: Category = " + category, browser.Text);
			Assert.Contains("trip text/plain", browser.Text);
			Assert.DoesNotContain("plan text/plain", browser.Text);
		}

		[Fact]
		public void TagOpensTheItemsThatCarryIt()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Document");
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("a.txt", new byte[1]), Tuple.Create("b.txt", new byte[1]));
			// The description goes only on the first item, but the common tag alpha goes on both a
			// and b; c is uploaded later without it.
			browser.Post(Fields(V + "itemList$ctl00$Default$Description", "first", V + "commonTags$tags", "alpha"), V + "saveButton1");
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("c.txt", new byte[1]));

			browser.Open(Admin + "TagsView&parentId=" + library);
			Assert.Contains("alpha (2)", browser.Text);
			browser.Post(Fields(), browser.Target("open"));
			Assert.Contains("Filter: Tag = alpha", browser.Text);
			Assert.Contains("a text/plain", browser.Text);
			Assert.DoesNotContain("c text/plain", browser.Text);
		}

		[Fact]
		public void PermissionsAreShownAndADeniedRightHidesTheCommands()
		{
			Browser browser = new Browser();
			browser.Open(Admin + "PermissionsView");
			Assert.Contains("View granted Create granted Modify granted Delete granted", browser.Text);
			try
			{
				// Create is the bit 2. CheckDemand refuses any rights that share a bit with
				// DeniedRights, so only Create is denied and the library list drops its create
				// command.
				Site.Example.Invoke(() => Telerik.Security.SecurityManager.DeniedRights = Telerik.Security.Permissions.CrudRights.Create);
				browser.Open(Admin + "PermissionsView");
				Assert.Contains("Create denied", browser.Text);
				browser.Open(Admin + "LibrariesView");
				Assert.DoesNotContain("Create a library", browser.Text);
			}
			finally
			{
				// DeniedRights is static, so its value outlasts this test; resetting it to 0
				// grants every right again.
				Site.Example.Invoke(() => Telerik.Security.SecurityManager.DeniedRights = 0);
			}
		}

		[Fact]
		public void CommentsOnVideosAreListedAndEdited()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Video");
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create("clip.wmv", new byte[100]));
			string clip = Regex.Match(browser.Url, "param=([0-9a-f-]{36})").Groups[1].Value;
			string comment = Site.Example.Call(() =>
			{
				LibraryManager manager = new LibraryManager();
				Comment added = new Comment(new Guid(ItemIdOf("clip"))) { Author = "Ann", Text = "Nice clip" };
				manager.Provider.SaveComment(added);
				return added.ID.ToString();
			});
			// Over HTTPS the preview's absolute address for the clip has to use https.
			browser.Secure = true;
			browser.Open(Admin + "LibraryItemsView.LibraryItemPreview&param=" + clip + "&parentId=" + library);
			Assert.Matches("url=https://[^/:]+/Libraries/" + clip + "[.a-z]*,", browser.Page);
			// Later requests go back to plain HTTP.
			browser.Secure = false;
			browser.Open(Admin + "LibraryCommentsView&parentId=" + library);
			Assert.Contains("Ann on clip", browser.Text);
			Assert.Contains("Nice clip", browser.Text);

			browser.Open(Admin + "LibraryCommentsView.LibraryCommentsEditView&param=" + comment + "&parentId=" + library);
			// The editor's link back to the commented item is decoded so that it can be compared
			// and then opened.
			string parentLink = Regex.Match(browser.Page, "parentLink\" href=\"([^\"]*)\"").Groups[1].Value.Replace("&amp;", "&");
			Assert.Contains("route=LibrariesControlPanel.LibraryItemsView.LibraryItemPreview&param=" + clip + "&parentId=" + library, parentLink);
			// The saved comment text shows in the comments list view, which is opened after
			// saving.
			browser.Post(Fields("controlPanel$view$view$ctl00$ctl00$text", "Great clip", "controlPanel$view$view$ctl00$ctl00$saveButton", "Save"));
			Assert.Contains("LibraryCommentsListView&parentId=" + library, browser.Url);
			Assert.Contains("Great clip", browser.Text);
			browser.Open(parentLink);
			Assert.Contains("playerHost", browser.Page);
		}

		[Fact]
		public void FileUploadedIntoAViddlerLibraryGoesToItsAccount()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Viddler", V + "txtUsername", "demo", V + "txtPassword", "secret");
			string name = "reel" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Upload(browser, library, "uploadMultiple", "filesUpload", Tuple.Create(name + ".mp4", new byte[1500]));
			Assert.Contains("LibraryItemEdit&param=", browser.Url);
			string item = Regex.Match(browser.Url, "param=([0-9a-f-]{36})").Groups[1].Value;
			// The Viddler video id saved in the item's content must match the one the account
			// lists under the same name. A mismatch returns null, and Assert.NotNull fails on it.
			string video = Site.Example.Call(() =>
			{
				IContent uploaded = (IContent)new LibraryManager().GetChildItems(new Guid(LastLibraryId()))[0];
				MediaProvider.VideoElement element = MediaProvider.XmlToObject<MediaProvider.VideoElement>.Deserialize((string)uploaded.Content);
				MediaProvider.MediaElement found = new MediaProvider.Media(new Guid(LastLibraryId()), null).GetMyVideos((string)uploaded.GetMetaData("Name")).Single();
				return element.Id == found.Id ? found.Url : null;
			});
			Assert.NotNull(video);
			browser.Open(Admin + "LibraryItemsView.LibraryItemPreview&param=" + item + "&parentId=" + library);
			Assert.Contains("<object class=\"viddler-simple\" width=\"437\" height=\"370\" data=\"" + video + "\"", browser.Page);
			browser.Open(Admin + "ViddlerSynchronizerView&parentId=" + library);
			Assert.Contains(name + " In the library", browser.Text);

			// The password wrong is refused by the account, and the upload page reports that
			// refusal for the file.
			string refused = NewLibrary(browser, "Viddler", V + "txtUsername", "demo", V + "txtPassword", "wrong");
			Upload(browser, refused, "uploadMultiple", "filesUpload", Tuple.Create("clip.mp4", new byte[10]));
			Assert.Contains("clip.mp4: InvalidOperationException: The Viddler account refused the user name or password.", browser.Text);
		}

		[Fact]
		public void ViddlerVideosAreSynchronizedIntoTheLibrary()
		{
			Browser browser = new Browser();
			string library = NewLibrary(browser, "Viddler", V + "txtUsername", "demo", V + "txtPassword", "secret");
			string title = "Harbour " + Guid.NewGuid().ToString("N").Substring(0, 6);
			Site.Example.Invoke(() => new MediaProvider.Media(new Guid(LastLibraryId()), null).Upload("h.flv", "Boats", "Harbour boats", "sea", new byte[3000]));
			Site.Example.Call(() =>
			{
				MediaProvider.Media media = new MediaProvider.Media(new Guid(LastLibraryId()), null);
				MediaProvider.MediaElement last = media.GetMyVideos("Harbour boats").Last();
				media.Save(last.Id, "Harbour", "Harbour boats", "sea");
				return last.Id;
			});

			browser.Open(Admin + "ViddlerSynchronizerView&parentId=" + library);
			Assert.Contains("Harbour Harbour boats Not in the library", browser.Text);
			// The last checkbox row is taken as the video just added. With no rows, row is -1 and
			// the indexing throws, which fails the test.
			int row = Regex.Matches(browser.Page, "name=\"([^\"]*itemCheckBox)\"").Count - 1;
			string checkBox = Regex.Matches(browser.Page, "name=\"([^\"]*itemCheckBox)\"")[row].Groups[1].Value;
			// Posting the checked row along with the Synchronize button copies that video into the
			// library.
			browser.Post(Fields(checkBox, "on", "controlPanel$view$ctl00$ctl00$btnSync", "Synchronize"));
			Assert.Contains("Video(s) have been synced successfully.", browser.Text);

			browser.Open(Admin + "LibraryItemsView.LibraryItemList&parentId=" + library);
			Assert.Contains("together. Harbour Edit Delete", browser.Text);
		}
	}
}
