/*
 * Tests LibraryManager inside the tests' own ASP.NET site, where each test runs through Site.Run
 * as if in a request. MakeImage and NewLibrary build the inputs, and the example-site tests reuse
 * them too. The tests cover creating, querying, paging and deleting libraries. They check the
 * metadata, thumbnails, name numbering and overwriting that uploads produce. They also check how
 * queries split images from documents and which metadata keys become item properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Cms.Engine;
using Telerik.Libraries;
using Xunit;

namespace Telerik.Libraries.Tests
{
	public class LibraryManagerTests
	{
		internal static byte[] MakeImage(int width, int height, ImageFormat format)
		{
			using (Bitmap bitmap = new Bitmap(width, height))
			using (MemoryStream stream = new MemoryStream())
			{
				// The Graphics is disposed before Save, so the fill is finished when the bitmap is
				// encoded.
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(Color.CornflowerBlue);
				bitmap.Save(stream, format);
				return stream.ToArray();
			}
		}

		internal static ILibrary NewLibrary(LibraryManager manager, string type)
		{
			ILibrary library = manager.CreateLibrary();
			library.Name = type + " " + Guid.NewGuid().ToString("N");
			library.TypeName = type;
			manager.SaveLibrary(library);
			return library;
		}

		[Fact]
		public void LibrariesAreCreatedSavedListedAndDeleted()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager("NoThumbs");
				// Counts are compared against this starting value, since other tests' libraries
				// stay in the same site.
				int before = manager.LibrariesCount;
				ILibrary b = NewLibrary(manager, "Image");
				ILibrary a = NewLibrary(manager, "Document");
				a.MaxFiles = 3;
				a.Expiration.Enabled = true;
				manager.SaveLibrary(a);

				ILibrary byId = manager.GetLibrary(a.ID);
				Assert.Equal(a.Name, byId.Name);
				Assert.Equal(3, byId.MaxFiles);
				Assert.True(byId.Expiration.Enabled);
				// Looking a library up by its upper-cased name finds the same one, so name lookup
				// ignores case.
				Assert.Equal(a.ID, manager.GetLibrary(a.Name.ToUpperInvariant()).ID);
				Assert.Null(manager.GetLibrary(Guid.NewGuid()));

				Assert.Equal(before + 2, manager.GetAllLibraries().Count);
				Assert.Equal(before + 2, manager.GetLibrariesCount());
				// The flag picks the side of the type filter: true keeps only "Document"
				// libraries, and false keeps every other type.
				Guid[] documents = manager.GetAllLibraries("Document", true).Cast<ILibrary>().Select(l => l.ID).ToArray();
				Guid[] others = manager.GetAllLibraries("Document", false).Cast<ILibrary>().Select(l => l.ID).ToArray();
				Assert.Contains(a.ID, documents);
				Assert.DoesNotContain(b.ID, documents);
				Assert.Contains(b.ID, others);
				Assert.DoesNotContain(a.ID, others);
				List<Guid> byType = manager.GetAllLibraries("TypeName").Cast<ILibrary>().Select(l => l.ID).ToList();
				// Sorting by TypeName puts "Document" before "Image".
				Assert.True(byType.IndexOf(a.ID) < byType.IndexOf(b.ID));
				// The arguments are start index, then page size: (1, 1) skips one library and
				// returns one, which is the second of the full sorted list.
				Assert.Equal(new[] { byType[1] }, manager.GetAllLibraries(1, 1, "TypeName").Cast<ILibrary>().Select(l => l.ID));
				List<Guid> byName = manager.GetAllLibraries("Name").Cast<ILibrary>().Select(l => l.ID).ToList();
				// "Name DESC" gives exactly the reverse of the "Name" order.
				Assert.Equal(byName.AsEnumerable().Reverse(), manager.GetAllLibraries(0, 100, "Name DESC").Cast<ILibrary>().Select(l => l.ID));
				Assert.Equal(new[] { b.ID }, manager.GetAllLibraries(0, 100, "Name", "Image", true).Cast<ILibrary>().Select(l => l.ID).Where(id => id == a.ID || id == b.ID));

				ILibrary twin = manager.CreateLibrary();
				twin.Name = a.Name;
				twin.TypeName = "Image";
				// A library may not reuse a name even when its type differs.
				Assert.Throws<ArgumentException>(() => manager.SaveLibrary(twin));

				manager.UploadFile(Encoding.UTF8.GetBytes("text"), "notes", "txt", "text/plain", 4, a);
				// Libraries can be deleted by ID or by the library object; both forms are tried
				// here.
				manager.DeleteLibrary(a.ID);
				manager.DeleteLibrary(b);
				Assert.Equal(before, manager.GetLibrariesCount());
				Assert.Empty(manager.GetChildItems(a.ID));
			});
		}

		[Fact]
		public void ImageUploadSetsMetaAndMakesThumbnail()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = NewLibrary(manager, "Image");
				// The extension is passed as "PNG" without a dot, and the Size given is 1234,
				// which is not the byte count.
				IContent item = manager.UploadFile(MakeImage(200, 100, ImageFormat.Png), "sky", "PNG", "image/png", 1234, library);

				// The extension is stored lower-cased with a leading dot, Size keeps the caller's
				// value, and Width and Height come from the decoded image.
				Assert.Equal(".png", item.GetMetaData("Extension"));
				Assert.Equal(1234L, item.GetMetaData("Size"));
				Assert.Equal(200L, item.GetMetaData("Width"));
				Assert.Equal(100L, item.GetMetaData("Height"));
				Assert.Equal("sky", item.GetMetaData("Name"));
				// The item is read back through GetContent so the thumbnail comes from the store,
				// not from the returned object.
				IThumbnail thumb = (IThumbnail)manager.GetContent(item.ID).Thumbnails[0];
				using (Image image = Image.FromStream(new MemoryStream(thumb.Content)))
					Assert.Equal(new Size(80, 40), image.Size);

				LibraryManager noThumbs = new LibraryManager("NoThumbs");
				// This is the stream overload, which takes no size argument. The "NoThumbs"
				// manager still reads image dimensions.
				IContent plain = noThumbs.UploadFile(new MemoryStream(MakeImage(20, 10, ImageFormat.Jpeg)), "dot", ".jpg", "image/jpeg", NewLibrary(noThumbs, "Image"));
				Assert.Empty(noThumbs.GetContent(plain.ID).Thumbnails);
				Assert.Equal(20L, plain.GetMetaData("Width"));
				// The stored content is the uploaded bytes, the same length as a fresh encode of
				// the same image.
				Assert.Equal(MakeImage(20, 10, ImageFormat.Jpeg).Length, ((byte[])plain.Content).Length);
			});
		}

		[Fact]
		public void NonBrowserImageIsRefusedByImageLibrary()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = NewLibrary(manager, "Image");
				ArgumentException error = Assert.Throws<ArgumentException>(() =>
					manager.UploadFile(MakeImage(4, 4, ImageFormat.Bmp), "raw", ".bmp", "image/bmp", 100, library));
				Assert.Equal("The file is not an image that browsers show (gif, jpeg or png).", error.Message);
			});
		}

		[Fact]
		public void SameNameIsNumberedUnlessOverwritten()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager();
				ILibrary library = NewLibrary(manager, "Document");
				byte[] data = Encoding.UTF8.GetBytes("hello");
				IContent first = manager.UploadFile(data, "report", ".pdf", "application/pdf", data.Length, library);
				// Uploading the same name again without overwrite renames the new item: the second
				// upload becomes "report (1)" and the third "report (2)".
				IContent second = manager.UploadFile(data, "report", ".pdf", "application/pdf", data.Length, library);
				IContent third = manager.UploadFile(data, "report", ".pdf", "application/pdf", data.Length, library);
				Assert.Equal("report (1)", second.GetMetaData("Name"));
				Assert.Equal("report (2)", third.GetMetaData("Name"));
				Assert.Empty(manager.GetImages(0, 0, null, new[] { library.ID }));

				LibraryManager next = new LibraryManager();
				// With overwrite set, the upload replaces the item already named "report (1)". The
				// old ID disappears, the name is kept, and the count stays 3.
				IContent replaced = next.UploadFile(Encoding.UTF8.GetBytes("v2"), "report (1)", ".pdf", "application/pdf", 2, library, true);
				Assert.Null(next.GetContent(second.ID));
				Assert.Equal("report (1)", replaced.GetMetaData("Name"));
				Assert.Equal(3, next.DocumentsCount(library.ID));
				IContent streamed = next.UploadFile(new MemoryStream(data), "report", "PDF", "application/pdf", library);
				Assert.Null(next.GetContent(first.ID));
				Assert.Equal("report", streamed.GetMetaData("Name"));
				Assert.Equal(new[] { "report", "report (1)", "report (2)" },
					next.GetDocuments(0, 0, "Name", new[] { library.ID }).Cast<IContent>().Select(c => (string)c.GetMetaData("Name")));
			});
		}

		[Fact]
		public void TypedQueriesSplitImagesFromDocuments()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager();
				// A "Custom" library accepts both kinds of file, so one library can feed both the
				// image and the document queries.
				ILibrary library = NewLibrary(manager, "Custom");
				manager.UploadFile(MakeImage(10, 10, ImageFormat.Gif), "b", ".gif", "image/gif", 10, library);
				manager.UploadFile(MakeImage(10, 10, ImageFormat.Png), "a", ".png", "image/png", 10, library);
				manager.UploadFile(Encoding.UTF8.GetBytes("x"), "c", ".txt", "text/plain", 1, library);

				// GIF and PNG items count as images and the text file as a document, while
				// RawContentCount counts all three.
				Assert.Equal(2, manager.ImagesCount(library.ID));
				Assert.Equal(1, manager.DocumentsCount(library.ID));
				Assert.Equal(3, manager.RawContentCount(library.ID));
				Assert.Equal(new[] { "a", "b" }, manager.GetImages(0, 10, "Name", new[] { library.ID }).Cast<IContent>().Select(c => (string)c.GetMetaData("Name")));
				// Start 1 and size 1 over the Name order "a", "b" skip "a" and return "b".
				Assert.Equal(new[] { "b" }, manager.GetImages(1, 1, "Name", null, new[] { library.ID }, null).Cast<IContent>().Select(c => (string)c.GetMetaData("Name")));
				// Filters raw content by the string metadata key Extension; only the GIF matches.
				IMetaSearchInfo[] onlyGif = { new MetaSearchInfo(MetaValueTypes.String, "Extension", ".gif") };
				Assert.Single(manager.GetRawContent(0, 0, null, null, new[] { library.ID }, onlyGif));
				Assert.Equal("c", ((IContent)manager.GetDocuments(0, 0, null, new[] { library.ID })[0]).GetMetaData("Name"));
			});
		}

		[Fact]
		public void ItemPropertiesAreTheLibraryTypesMetaKeys()
		{
			Site.Run(() =>
			{
				LibraryManager manager = new LibraryManager();
				IContent image = manager.UploadFile(MakeImage(30, 20, ImageFormat.Png), "pic", ".png", "image/png", 99, NewLibrary(manager, "Image"));
				// LibraryItemTypeDescriptor wraps the item's normal descriptor and adds one
				// property per metadata key of the library's type. An Image item therefore has
				// Width and Name but no Author.
				PropertyDescriptorCollection properties = new LibraryItemTypeDescriptor(TypeDescriptor.GetProvider(image).GetTypeDescriptor(image), image).GetProperties();
				Assert.Equal(30L, properties["Width"].GetValue(image));
				Assert.Equal("pic", properties["Name"].GetValue(image));
				Assert.Null(properties["Author"]);

				IContent doc = manager.UploadFile(new byte[] { 1 }, "paper", ".doc", "application/msword", 1, NewLibrary(manager, "Document"));
				properties = new LibraryItemTypeDescriptor(TypeDescriptor.GetProvider(doc).GetTypeDescriptor(doc), doc).GetProperties();
				Assert.NotNull(properties["Author"]);
				Assert.Null(properties["Width"]);
				// Lists the Document type's metadata keys in the order returned.
				Assert.Equal(new[] { "Name", "Description", "Author", "Extension", "Size" }, manager.GetMetaKeys("Document"));
			});
		}
	}
}
