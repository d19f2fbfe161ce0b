/*
 * Tests Media and StorageManager inside the tests' site. Each Media is built for one library ID,
 * and that ID picks the video credential it uses. The tests check how credentials are stored and
 * replaced, and walk through a video's life: upload, lookup, edit, search, embed and delete. They
 * check what a wrong password gives, and that StorageManager keeps objects in a bucket folder
 * under App_Data, reachable by URL.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Telerik.Libraries.AmazonStorage;
using Telerik.Libraries.MediaProvider;
using Xunit;

namespace Telerik.Libraries.Tests
{
	public class MediaTests
	{
		[Fact]
		public void CredentialsAreStoredPerLibrary()
		{
			Site.Run(() =>
			{
				Guid library = Guid.NewGuid();
				// A library with no stored credential yields null.
				Assert.Null(new Media(library, null).GetStoredCredential());
				new Media(library, null).CreateCredential("demo", "secret");
				new Media(library, null).CreateCredential("demo2", string.Empty);

				// The second constructor argument set to "Libraries" reads the same credential as
				// null does.
				VideoCredential stored = new Media(library, "Libraries").GetStoredCredential();
				Assert.Equal("demo2", stored.Username);
				Assert.Equal("secret", stored.Password);
				Assert.Null(new Media(Guid.NewGuid(), null).GetStoredCredential());
			});
		}

		[Fact]
		public void VideosAreUploadedFoundEditedEmbeddedAndDeleted()
		{
			Site.Run(() =>
			{
				Guid library = Guid.NewGuid();
				new Media(library, null).CreateCredential("demo", "secret");
				Media media = new Media(library, null);
				Guid otherLibrary = Guid.NewGuid();
				new Media(otherLibrary, null).CreateCredential("other", "pass");
				new Media(otherLibrary, null);

				MediaElement uploaded = media.Upload("clip.flv", "Sea waves", "Waves at dusk", "sea, dusk", Encoding.UTF8.GetBytes("video bytes"));
				Assert.Equal("Sea waves", uploaded.Title);
				// Uploaded videos carry the credential's username as their "author" meta.
				Assert.Equal("demo", uploaded.Metas["author"]);
				Assert.Equal(uploaded.Id, media.Get(uploaded.Id).Id);
				Assert.Equal(uploaded.Id, media.GetByUrl(uploaded.Url).Id);
				Assert.Null(media.Get("missing"));

				// The library ID in "N" form is unique to this run. Putting it in the description
				// lets the search below find only this video.
				string token = library.ToString("N");
				MediaElement saved = media.Save(uploaded.Id, "Sea", "Calm sea " + token, "sea");
				Assert.Equal("Calm sea " + token, media.Get(uploaded.Id).Description);
				Assert.Equal("Sea", saved.Title);

				MediaElement other = media.Upload("other.flv", "Mountains", "Snow", "hills", new byte[] { 1 });
				// Searching by the token returns only the edited video; a null search returns the
				// user's videos, including the second upload.
				Assert.Equal(new[] { "Sea" }, media.GetMyVideos(token).Select(v => v.Title));
				Assert.Contains(other.Id, media.GetMyVideos(null).Select(v => v.Id));

				// The requested width appears in the embed markup, together with the chosen
				// player's class and the video ID.
				string embed = media.GetOembed(uploaded.Url, Player.Simple, "300", null);
				Assert.Contains("width=\"300\"", embed);
				Assert.Contains("viddler-simple", embed);
				Assert.Contains(uploaded.Id, embed);

				Assert.True(media.Delete(uploaded.Id));
				Assert.Null(media.Get(uploaded.Id));
				// Once the video is deleted, GetOembed returns a message starting "Can not embed"
				// instead of throwing.
				Assert.StartsWith("Can not embed", media.GetOembed(uploaded.Url, Player.Simple, "300", null));
			});
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			Site.Run(() =>
			{
				Guid library = Guid.NewGuid();
				new Media(library, null).CreateCredential("demo", "wrong");
				Media media = new Media(library, null);
				// With a wrong password, Upload returns null and Delete returns false, while
				// GetMyVideos throws.
				Assert.Null(media.Upload("clip.flv", "t", "d", "x", new byte[] { 1 }));
				Assert.False(media.Delete("00000001"));
				Assert.Throws<Exception>(() => media.GetMyVideos(null));
			});
		}

		[Fact]
		public void StorageKeepsObjectsInItsBucket()
		{
			Site.Run(() =>
			{
				// The bucket folder is removed first, so the assert below proves that Init creates
				// it.
				string bucket = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "s3", "media");
				if (Directory.Exists(bucket))
					Directory.Delete(bucket, true);
				StorageManager.Init("Image");
				Assert.True(Directory.Exists(bucket));

				Guid id = Guid.NewGuid();
				string url = StorageManager.Create("Image", id, new byte[] { 1, 2, 3 }, "image/png");
				// The object URL is the storage base, then the "media" bucket, the type and the ID
				// in "N" form.
				Assert.Equal("http://127.0.0.1/s3/media/Image/" + id.ToString("N"), url);
				Assert.Equal(new byte[] { 1, 2, 3 }, StorageManager.GetContentByID("Image", id));
				Assert.True(StorageManager.Delete("Image", id));
				// Reading an object after it is deleted throws WebException rather than returning
				// null.
				Assert.Throws<System.Net.WebException>(() => StorageManager.GetContentByID("Image", id));
			});
		}
	}
}
