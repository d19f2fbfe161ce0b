/*
 * Drives the example site's designer, selector and dialog pages and its libraries web service
 * through Browser, then checks the settings and markup they return. Each test starts a fresh
 * Browser, creates libraries through AdminTests helpers, then opens a page and posts its form back
 * with chosen fields. Designer results are read back from spans named after each setting, and
 * dialog uploads go through UploadThroughDialog, which returns the dialog's selected value. The
 * denied-rights test changes a static permission inside the site and resets it in a finally block,
 * so the reset runs even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Telerik.Libraries.Tests
{
	/// <summary>The designers, selectors and dialogs, on the example's designer and dialog pages.</summary>
	public class DesignerAndDialogTests
	{
		/// <summary>
		/// Shorthand for the admin view prefix, used to name library fields such as maxFileSize.
		/// </summary>
		private const string V = Browser.View;
		/// <summary>
		/// Prefix of the dialog pages' control names, put before uploadBtn, fileUpload$file0 and
		/// selectedValueField.
		/// </summary>
		private const string Dialog = "dialog$ctl00$ctl00$";

		/// <summary>
		/// Returns the HTML-decoded text of the first span whose class equals name, or an empty
		/// string when no such span exists, because a failed match yields an empty group value.
		/// </summary>
		private static string Setting(Browser browser, string name)
		{
			return WebUtilityDecode(Regex.Match(browser.Page, "<span class=\"" + name + "\">([^<]*)</span>").Groups[1].Value);
		}

		private static string WebUtilityDecode(string text)
		{
			return System.Net.WebUtility.HtmlDecode(text);
		}

		[Fact]
		public void GalleryDesignerWritesLibrariesThumbnailSizeLinksAndMode()
		{
			Browser browser = new Browser();
			string library = AdminTests.NewLibrary(browser, "Image");
			browser.Open("/designer.aspx?control=ImageGallery");
			// Picks the new library, sets a thumbnail size of 90 and ticks the links box, since
			// "on" is what a ticked checkbox posts; the filter is expected to read "ParentID = "
			// followed by the library's id.
			browser.Post(AdminTests.Fields("designer$ctl00$ctl00$GuidSelector$item", library,
				"designer$ctl00$ctl00$ListDetails$ThumbnailMaxSize", "90", "designer$ctl00$ctl00$ListDetails$AllowLinksToPrevNextItem", "on"));
			Assert.Equal("ParentID = " + library, Setting(browser, "FilterExpression"));
			Assert.Equal("90", Setting(browser, "ThumbnailMaxSize"));
			Assert.Equal("True", Setting(browser, "AllowLinksToPrevNextItem"));

			// Switching to the Simple mode keeps the library picked, while choosing "all"
			// afterwards empties the filter expression.
			browser.Post(AdminTests.Fields("designer$PresentationModeID", "Simple", "designer$ctl00$ctl00$GuidSelector$item", library));
			Assert.Equal("Simple", Setting(browser, "PresentationModeID"));
			browser.Post(AdminTests.Fields("designer$PresentationModeID", "Simple", "designer$ctl00$ctl00$GuidSelector$all", "all"));
			Assert.Equal(string.Empty, Setting(browser, "FilterExpression"));
		}

		[Theory]
		[InlineData("DownloadList", "Document")]
		[InlineData("ViddlerVideo", "Viddler")]
		[InlineData("Video", "Video")]
		public void DesignersFilterTheirControlByLibrary(string control, string type)
		{
			Browser browser = new Browser();
			string library = AdminTests.NewLibrary(browser, type);
			browser.Open("/designer.aspx?control=" + control);
			// The new library must be offered as an option before it is chosen.
			Assert.Contains("value=\"" + library + "\"", browser.Page);
			browser.Post(AdminTests.Fields("designer$ctl00$ctl00$GuidSelector$item", library));
			Assert.Contains("ParentID = " + library, Setting(browser, "FilterExpression"));
		}

		[Fact]
		public void LibrariesServiceListsTheLibrariesOfATarget()
		{
			Browser browser = new Browser();
			string image = AdminTests.NewLibrary(browser, "Image");
			string document = AdminTests.NewLibrary(browser, "Document");
			// The service is called directly with a url-encoded body; the Image target must list
			// only the image library, and the File target only the document library.
			string images = Site.Example.Send("POST", "Sitefinity/Admin/Services/LibrariesService.asmx/GetItems", null,
				Encoding.UTF8.GetBytes("providerName=Libraries&selectorTarget=Image"), "application/x-www-form-urlencoded", null).Body;
			Assert.Contains("<Value>" + image + "</Value>", images);
			Assert.DoesNotContain(document, images);
			string files = Site.Example.Send("POST", "Sitefinity/Admin/Services/LibrariesService.asmx/GetItems", null,
				Encoding.UTF8.GetBytes("providerName=Libraries&selectorTarget=File"), "application/x-www-form-urlencoded", null).Body;
			Assert.Contains("<Value>" + document + "</Value>", files);
			Assert.DoesNotContain(image, files);
		}

		/// <summary>
		/// Opens the dialog, presses its upload button and, when asked, ticks the last
		/// selectedCheckbox found, which needs at least one on the page. Returns the value of the
		/// selectedValueField input, or an empty string when that input is absent.
		/// </summary>
		private static string UploadThroughDialog(Browser browser, string page, bool intoLastLibrary, Tuple<string, byte[]> file)
		{
			browser.Open("/Sitefinity/UserControls/Dialogs/" + page);
			Dictionary<string, string> fields = AdminTests.Fields(Dialog + "uploadBtn", "Upload");
			MatchCollection boxes = Regex.Matches(browser.Page, "name=\"([^\"]*selectedCheckbox)\"");
			if (intoLastLibrary)
				fields[boxes[boxes.Count - 1].Groups[1].Value] = "on";
			browser.Post(fields, null, "", new Dictionary<string, Tuple<string, byte[]>> { { Dialog + "fileUpload$file0", file } });
			return Regex.Match(browser.Page, "name=\"" + Regex.Escape(Dialog) + "selectedValueField\" value=\"([^\"]*)\"").Groups[1].Value;
		}

		[Fact]
		public void ImageDialogUploadsIntoALibraryOrTheFolderAndRefusesWhatTheLibraryDoesNotTake()
		{
			Browser browser = new Browser();
			// The 5000-byte file later is refused because of this size limit, and the .txt file
			// because of the library's extensions.
			AdminTests.NewLibrary(browser, "Image", V + "maxFileSize", "2");
			// A library upload yields "[Libraries]" followed by a 36-character id.
			Assert.Matches("^\\[Libraries\\][0-9a-f-]{36}$", UploadThroughDialog(browser, "ImageEditorDialog.aspx", true, AdminTests.Png("dot.png", 10, 10)));

			UploadThroughDialog(browser, "ImageEditorDialog.aspx", true, Tuple.Create("big.png", new byte[5000]));
			Assert.Contains("The file is too big for the library", browser.Text);
			UploadThroughDialog(browser, "ImageEditorDialog.aspx", true, Tuple.Create("notes.txt", new byte[10]));
			Assert.Contains("takes only files with these extensions: .jpg,.jpeg,.gif,.png", browser.Text);

			// With no library ticked, the file goes to the Images folder and its path is returned.
			Assert.Equal("/Images/folder.png", UploadThroughDialog(browser, "ImageEditorDialog.aspx", false, AdminTests.Png("folder.png", 4, 4)));
			try
			{
				// Runs inside the site: a leftover denied.png is deleted, so the existence check
				// below reflects only this upload, and Create rights are denied.
				Site.Example.Invoke(() =>
				{
					System.IO.File.Delete(System.Web.Hosting.HostingEnvironment.MapPath("~/Images/denied.png"));
					Telerik.Security.SecurityManager.DeniedRights = Telerik.Security.Permissions.CrudRights.Create;
				});
				// With Create denied, no value is selected and no file is written.
				Assert.Equal(string.Empty, UploadThroughDialog(browser, "ImageEditorDialog.aspx", false, AdminTests.Png("denied.png", 4, 4)));
				Assert.False(Site.Example.Call(() => System.IO.File.Exists(System.Web.Hosting.HostingEnvironment.MapPath("~/Images/denied.png"))));
			}
			finally
			{
				Site.Example.Invoke(() => Telerik.Security.SecurityManager.DeniedRights = 0);
			}
		}

		[Fact]
		public void DocumentDialogUploadsADocument()
		{
			Browser browser = new Browser();
			AdminTests.NewLibrary(browser, "Document");
			string value = UploadThroughDialog(browser, "DocumentEditorDialog.aspx", true, Tuple.Create("manual.pdf", Encoding.UTF8.GetBytes("%PDF")));
			Assert.Matches("^\\[Libraries\\][0-9a-f-]{36}$", value);
			Assert.Contains("manual", browser.Text);
		}

		[Fact]
		public void ImageSelectorOffersTheImagesOfALibrary()
		{
			Browser browser = new Browser();
			string library = AdminTests.NewLibrary(browser, "Image");
			AdminTests.Upload(browser, library, "uploadMultiple", "filesUpload", AdminTests.Png("sky.png", 30, 20));
			// After the upload, the new item's id is read from the param in the page address.
			string item = Regex.Match(browser.Url, "param=([0-9a-f-]{36})").Groups[1].Value;
			// The alternate text holds a backslash and an apostrophe so that their escaping can be
			// checked later.
			browser.Post(AdminTests.Fields(Browser.View + "imageMetaFields$AlternateText", "sky\\' at dusk"), Browser.View + "saveButton1");

			browser.Open("/admin.aspx?route=LibrariesControlPanel.LibraryItemsView.LibraryItemList&parentId=" + library);
			// The library's shown name is read here because the selector's link is found by its
			// text.
			string name = Regex.Match(browser.Page, "_libraryName\">([^<]+)<").Groups[1].Value;

			browser.Open("/Sitefinity/UserControls/Dialogs/ImageDialog.aspx?selector=ImageSelector");
			Assert.DoesNotContain("A page", browser.Text);
			browser.Post(AdminTests.Fields(), Regex.Match(browser.Page, "__doPostBack\\(&#39;([^&]*librarySelector)&#39;,&#39;&#39;\\)\">" + name + "<").Groups[1].Value);
			// Expects the backslash and the apostrophe of the alternate text escaped inside the
			// script argument.
			Assert.Contains("setSelected(&#39;[Libraries]" + item + "&#39;, &#39;/Libraries/" + item + ".png.sflb&#39;, this, &#39;sky\\\\\\u0027 at dusk&#39;", browser.Page);
		}

		[Fact]
		public void ItemSelectorOffersPagesLibraryItemsAndFiles()
		{
			Browser browser = new Browser();
			browser.Open("/Sitefinity/UserControls/Dialogs/ImageDialog.aspx?selector=ItemSelector");
			Assert.Contains("<option value=\"/admin.aspx\">admin.aspx</option>", browser.Page);
			// Raises the tab strip's postback with argument "1", after which the library selector
			// is on the page.
			browser.Post(AdminTests.Fields(), browser.Target("tabStripItems"), "1");
			Assert.Contains("librarySelector", browser.Page);
		}

		[Fact]
		public void ButtonSelectorOpensItsDialogForItsInputs()
		{
			Browser browser = new Browser();
			browser.Open("/buttonselector.aspx");
			// Checks the rendered markup only, without posting back.
			Assert.Contains("onclick=\"openDialog(&#39;selector_ctl00_ctl00_dialogWindow&#39;, &#39;imageUrl&#39;);\"", browser.Page);
			Assert.Contains("data-url=\"/Sitefinity/UserControls/Dialogs/ImageDialog.aspx\"", browser.Page);
			Assert.Contains(">Choose an image...</a>", browser.Page);
			Assert.Contains("data-url=\"/Sitefinity/UserControls/Dialogs/ImageDialog.aspx?selector=DocumentsSelector\"", browser.Page);
		}
	}
}
