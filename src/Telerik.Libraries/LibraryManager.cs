/*
 * Manages media libraries and their items on top of the content manager, and describes library
 * types from configuration. LibraryManager casts its provider to ILibraryProvider and hands most
 * library and item queries to it. Its UploadFile overloads run one sequence: optionally delete a
 * same-named item, create the item, fill type-specific metadata, choose a unique name, save, store
 * the bytes, then attach an image or video thumbnail. Per-provider settings are read once into a
 * static dictionary. LibraryInfo resolves a library type name to its configured extensions and
 * edit templates, and UploadFile uses it to decide how to treat a file.
 */
namespace Telerik.Libraries
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Configuration.Provider;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Security.Permissions;
	using System.Web.Hosting;

	using Telerik.Cms.Engine;
	using Telerik.Cms.Engine.Streaming;
	using Telerik.Libraries.Configuration;
	using Telerik.Libraries.MediaProvider;
	using Telerik.Security.Permissions;

	/// <summary>
	/// Each instance keeps a cache of one library's items between uploads, so later uploads through
	/// the same manager see names added earlier.
	/// </summary>
	public class LibraryManager : ContentManager
	{
		#region Constants and Fields
		
		public const string GalleryItemKey = "GalleryItem";
		public const string VideoItemKey = "VideoItem";
		public const string GalleryProviderKey = "GalleryProv";
		public const string VideoProviderKey = "VideoProv";
		public const string GalleryTagKey = "GalleryTagID";

		public const string DownloadListItemKey = "DLItem";
		public const string DownloadListProviderKey = "DLProv";
		public const string DownloadListTagKey = "DLTagID";

		#endregion
		#region Constructors and Destructors
		
		public LibraryManager()
		{
			// The cast fails with InvalidCastException if the configured default provider does not
			// implement ILibraryProvider.
			this.libraryProvider = (ILibraryProvider)this.Provider;
		}
		public LibraryManager(string providerName)
			: base(providerName)
		{
			this.libraryProvider = (ILibraryProvider)this.Provider;
		}
		/// <summary>
		/// Static field initializers run before this body, so contentSettings already exists here.
		/// Two configuration entries with the same provider name make Add throw, which fails type
		/// initialization.
		/// </summary>
		static LibraryManager()
		{
			foreach (GenericContentElement element in ConfigHelper.Handler.GenericContentProviders)
			{
				contentSettings.Add(element.ProviderName, element);
			}
		}
		#endregion
		#region Properties
		
		public override string DefaultProvider
		{
			get
			{
				return DefaultContentProvider;
			}
		}
		public static string DefaultProviderName
		{
			get
			{
				if (ConfigHelper.Handler != null)
				{
					return ConfigHelper.Handler.DefaultProvider;
				}
				return string.Empty;
			}
		}
		public static IDictionary<string, GenericContentElement> ContentSettings
		{
			get
			{
				return contentSettings;
			}
		}
		/// <summary>
		/// Builds a new dictionary on every read, taking each configured provider's Permissions
		/// object as its security root.
		/// </summary>
		public static Dictionary<string, ISecured> SecurityRoots
		{
			get
			{
				Dictionary<string, ISecured> roots = new Dictionary<string, ISecured>(ContentManager.Providers.Count);
				foreach (string providerName in contentSettings.Keys)
				{
					roots.Add(providerName, (ISecured)ContentManager.Providers[providerName].Permissions);
				}
				securityRoots = roots;
				return roots;
			}
		}
		public static string DefaultContentProvider
		{
			get
			{
				return ConfigHelper.Handler.DefaultContentProvider;
			}
		}
		#endregion

		private static Dictionary<string, ISecured> securityRoots = null;

		private static IDictionary<string, GenericContentElement> contentSettings = new Dictionary<string, GenericContentElement>();

		/// <summary>
		/// Uses the first configuration entry whose ProviderName matches this manager's provider
		/// and falls back to true when none matches. The two thumbnail-size properties below follow
		/// the same lookup with fallbacks of 320 and 240.
		/// </summary>
		public bool GenerateThumbsOnUpload
		{
			get
			{
				foreach (GenericContentElement item in ConfigHelper.Handler.GenericContentProviders)
				{
					if (item.ProviderName == this.Provider.Name)
					{
						return item.GenerateThumbsOnUpload;
					}
				}
				return true;
			}
		}
		public int DefaultThumbnailWidth
		{
			get
			{
				foreach (GenericContentElement item in ConfigHelper.Handler.GenericContentProviders)
				{
					if (item.ProviderName == this.Provider.Name)
					{
						return item.DefaultThumbnailWidth;
					}
				}
				return 320;
			}
		}
		public int DefaultThumbnailHeight
		{
			get
			{
				foreach (GenericContentElement item in ConfigHelper.Handler.GenericContentProviders)
				{
					if (item.ProviderName == this.Provider.Name)
					{
						return item.DefaultThumbnailHeight;
					}
				}
				return 240;
			}
		}
		/// <summary>
		/// Asks the provider each time; the count field filled by GetAllLibraries is not used here.
		/// </summary>
		public int LibrariesCount
		{
			get
			{
				return GetLibrariesCount();
			}
		}

		public int ImagesCount(Guid libraryId)
		{
			return this.libraryProvider.ImagesCount(libraryId);
		}
		public IList GetImages(int from, int max, string sortExp, Guid[] parentIDs)
		{
			return this.libraryProvider.GetImages(from, max, sortExp, parentIDs);
		}
		public IList GetImages(int from, int max, string sortExp, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return this.libraryProvider.GetImages(from, max, sortExp, tagName, parentIDs, filter);
		}
		public int DocumentsCount(Guid libraryId)
		{
			return this.libraryProvider.DocumentsCount(libraryId);
		}
		public IList GetDocuments(int from, int max, string sortExp, Guid[] parentIDs)
		{
			return this.libraryProvider.GetDocuments(from, max, sortExp, parentIDs);
		}
		public IList GetDocuments(int from, int max, string sortExp, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return this.libraryProvider.GetDocuments(from, max, sortExp, tagName, parentIDs, filter);
		}
		public int RawContentCount(Guid parentID)
		{
			return this.libraryProvider.RawContentCount(parentID);
		}
		public IList GetRawContent(int from, int max, string sortExp, Guid[] parentIDs)
		{
			return this.libraryProvider.GetRawContent(from, max, sortExp, parentIDs);
		}
		public IList GetRawContent(int from, int max, string sortExp, string tagName, Guid[] parentIDs, IMetaSearchInfo[] filter)
		{
			return this.libraryProvider.GetRawContent(from,max,sortExp,tagName,parentIDs,filter);
		}
		public string GetVariable(string name)
		{
			return this.Provider.GetVariable(name);
		}
		public void SetVariable(string name, string value)
		{
			this.Provider.SetVariable(name, value);
		}
		public ILibrary CreateLibrary()
		{
			return ((ILibraryProvider)this.Provider).CreateLibrary();
		}
		/// <summary>
		/// After saving the library, every child item is passed to the provider's BulkUpdate with
		/// an action that changes nothing on the item.
		/// </summary>
		public void SaveLibrary(ILibrary library)
		{
			((ILibraryProvider)this.Provider).SaveLibrary(library);
			this.Provider.BulkUpdate<IContent>(base.GetChildItems(library.ID), delegate(IContent content)
			{
			});
		}
		public void DeleteLibrary(ILibrary library)
		{
			this.libraryProvider.DeleteLibrary(library);
		}
		public void DeleteLibrary(Guid ID)
		{
			this.libraryProvider.DeleteLibrary(ID);
		}
		public ILibrary GetLibrary(Guid libraryID)
		{
			return this.libraryProvider.GetLibrary(libraryID);
		}
		public ILibrary GetLibrary(string name)
		{
			return this.libraryProvider.GetLibrary(name);
		}
		/// <summary>
		/// The unpaged overloads record the full list size in count; the paged ones get it through
		/// the provider's out parameter.
		/// </summary>
		public IList GetAllLibraries()
		{
			IList allLibraries = this.libraryProvider.GetAllLibraries();
			this.count = allLibraries.Count;
			return allLibraries;
		}
		public IList GetAllLibraries(string sortExp)
		{
			IList allLibraries = this.libraryProvider.GetAllLibraries(sortExp);
			this.count = allLibraries.Count;
			return allLibraries;
		}
		public IList GetAllLibraries(int from, int max, string sortExp)
		{
			IList allLibraries = this.libraryProvider.GetAllLibraries(from, max, out this.count, sortExp);
			return allLibraries;
		}
		public IList GetAllLibraries(string typeName, bool isEqual)
		{
			return this.libraryProvider.GetAllLibraries(typeName, isEqual);
		}
		public IList GetAllLibraries(int from, int max, string sortExp, string typeName, bool isEqual)
		{
			return this.libraryProvider.GetAllLibraries(from, max, out this.count, sortExp, typeName, isEqual);
		}
		
		public int GetLibrariesCount()
		{
			return this.libraryProvider.GetLibrariesCount();
		}
		/// <summary>
		/// Takes the first configuration entry with a matching name, splits its comma list and
		/// trims each key. For example, "Title, Author" gives ["Title", "Author"]; an unknown
		/// library name gives an empty array.
		/// </summary>
		public string[] GetMetaKeys(string libraryName)
		{
			string[] metaKeys = new string[0];
			foreach (LibraryInfoElement element in ConfigHelper.Handler.LibraryInfoElements)
			{
				if (element.Name == libraryName)
				{
					metaKeys = element.MetaKeys.Split(',');
					break;
				}
			}
			for (int i = 0; i < metaKeys.Length; ++i)
			{
				metaKeys[i] = metaKeys[i].Trim();
			}
			return metaKeys;
		}
		/// <summary>
		/// The byte-array overload does not overwrite by default, whereas the matching stream
		/// overload does.
		/// </summary>
		public IContent UploadFile(byte[] buffer, string fileName, string fileExtension, string mimeType, long streamLength, ILibrary library)
		{
	        return UploadFile(buffer, fileName, fileExtension, mimeType, streamLength, library, false);
		}

		private int count;

		/// <summary>
		/// Item cache for the library in itemsLibraryID; it is rebuilt when an upload targets a
		/// different library and is set to null after an overwrite deletes an item.
		/// </summary>
		IList items = null;

		Guid itemsLibraryID;

		ILibraryProvider libraryProvider = null;

		public static readonly string FileStreamingProviderName = "Files";

        /// <summary>
        /// Uploads a file held fully in memory. When overwrite is set, it deletes the first item in
        /// the library whose Name equals fileName, whatever its extension. The stored Name never
        /// includes the extension.
        /// </summary>
        public IContent UploadFile(byte[] buffer, string fileName, string fileExtension, string mimeType, long streamLength, ILibrary library, bool overwrite)
        {
            #region decode url
            // Decoding happens only when hosted because it needs the current HTTP context; a name
            // such as "my%20file" becomes "my file".
            if (HostingEnvironment.IsHosted)
            {
                fileName = System.Web.HttpContext.Current.Server.UrlDecode(fileName);
            }
            #endregion
            ILibrary currentLibrary = library;

            if (overwrite)
            {
                MetaSearchInfo nameSearch = new MetaSearchInfo(MetaValueTypes.String, "Name", fileName, SearchCondition.Equal, JoinType.AndAlso);
                IMetaSearchInfo[] searches = new IMetaSearchInfo[] { nameSearch };
                Guid[] parentIDs = new Guid[] { currentLibrary.ID };
                IList contents = base.GetContent(0, 0, searches, parentIDs);

                if (contents.Count > 0)
                {
                    IContent existingContent = (IContent)contents[0];
                    base.DeleteContent(existingContent);                    
                    this.items = null;
                }
            }

            IContent currentItem = base.CreateContent(mimeType);

            currentItem.ParentID = currentLibrary.ID;

            // Normalizes the extension so "JPG" and ".jpg" are both stored as ".jpg".
            if (!fileExtension.StartsWith("."))
            {
                fileExtension = "." + fileExtension;
            }

            currentItem.SetMetaData("Extension",fileExtension.ToLower());
            currentItem.SetMetaData("Size",streamLength);

            #region AssignMetaKeys
            // The switch uses the library's TypeName, because the LibraryInfo(ILibrary)
            // constructor sets Name from it.
            switch(new LibraryInfo(currentLibrary).Name)
			{
				case LibraryInfo.Library_Document_Name:
					{
						break;
					}
				case LibraryInfo.Library_Image_Name:
					{
						using (Image image = Image.FromStream(new MemoryStream(buffer)))
						{
							// Only GIF, JPEG and PNG pass; any other decodable format throws, and
							// a buffer that is not an image makes FromStream throw before this
							// point.
							if (image.RawFormat.Guid != ImageFormat.Gif.Guid && image.RawFormat.Guid != ImageFormat.Jpeg.Guid && image.RawFormat.Guid != ImageFormat.Png.Guid)
							{
								throw new ArgumentException(Telerik.Libraries.Resources.Messages.NotBrowserImage);
							}
							currentItem.SetMetaData("Width", image.Width);
							currentItem.SetMetaData("Height", image.Height);
						}
						break;
					}
				case LibraryInfo.Library_Viddler_Name:
					{
						using (Media media = new Media(currentLibrary.ID, this.Provider.Name))
						{
							// If the remote upload returns no element, the upload stops with an
							// exception before anything is saved locally.
							MediaElement element = media.Upload(fileName + fileExtension, fileName, string.Empty, string.Empty, buffer);
							if (element == null)
								throw new InvalidOperationException(Telerik.Libraries.Resources.Messages.ViddlerLoginRefused);
							media.SetVideo(currentItem, element);
						}
						break;
					}
			}
            #endregion

            // Sets the raw bytes only if the type-specific step above left Content unset.
            if (currentItem.Content == null)
                currentItem.Content = buffer;
			if(this.items == null || this.itemsLibraryID != library.ID)
			{
				this.items = library.GetItems();
				this.itemsLibraryID = library.ID;
			}
			// Appends a counter until the name is unused in the cached items. If the library holds
			// "photo" and "photo (1)", the first pass turns "photo" into "photo (1)" and the
			// second into "photo (2)", which is then kept.
			bool check = true;
			string name = fileName;
			int i = 0;
			while(check)
			{
				check = false;
                foreach(IContent content in items)
				{
					if((string)content.GetMetaData("Name")==name)
					{
						name = fileName+" ("+ ++i+ ")";
						check = true;
						break;
					}
				}
			}
			currentItem.SetMetaData("Name", name);
			base.SaveContent(currentItem);
			// Reloads the item so the thumbnail steps work on the stored state rather than the
			// in-memory object.
			currentItem = GetContent(currentItem.ID);

				if (ImagesHelper.IsBrowserImage(currentItem))
				{
					if (GenerateThumbsOnUpload)
					{
						byte[] thumbdata;
						// The thumbnail is decoded again from the original buffer and encoded with
						// the uploaded MIME type before being saved.
						using (Image image = Image.FromStream(new MemoryStream(buffer)))
						using (Image thumb = ImagesHelper.GenerateThumbnail(DefaultThumbnailWidth, DefaultThumbnailHeight, image, true, true))
						using (MemoryStream stream = new MemoryStream())
						{
							ImagesHelper.SaveImageToStream(thumb, stream, mimeType);
							thumbdata = stream.ToArray();
						}
						if (ImagesHelper.IsBrowserImage(currentItem))
						{
							// After encoding, the thumbnail is recorded with the stored item's
							// MIME type, not the caller's.
							mimeType = currentItem.MimeType;
						}
						currentItem = SaveThumbnail(mimeType, currentItem, thumbdata);
					}
				}
				else
				{
					if(currentItem.MimeType.StartsWith("video", true, CultureInfo.InvariantCulture))
					{
						if (library.TypeName == "Video" || library.TypeName == "Custom")
						{
							// Frame extraction writes temporary files and loads a type by name, so
							// it runs only with unrestricted ASP.NET hosting permission; otherwise
							// the video is saved without a thumbnail.
							bool isLibraryAccessFull = System.Security.SecurityManager.IsGranted(new System.Web.AspNetHostingPermission(PermissionState.Unrestricted));

							if (isLibraryAccessFull)
							{
								string directory = AppDomain.CurrentDomain.BaseDirectory + "App_Data\\Temp\\";
								// Temp files are named from the item ID with dashes removed,
								// giving 32 hex digits, so concurrent uploads of different items
								// do not clash.
								string tempName = currentItem.ID.ToString().Replace("-", string.Empty);
								string videoFileName = directory + tempName + ".video";
								string bitmapName = directory + tempName + ".jpg";
								try
								{
									if (!Directory.Exists(directory))
									{
										Directory.CreateDirectory(directory);
									}
										using (BinaryWriter writer = new BinaryWriter(new FileStream(videoFileName, FileMode.OpenOrCreate, FileAccess.Write)))
									{
										writer.Write(buffer);
										writer.Close();
									}

									// The frame grabber is resolved through reflection; it is
									// given stream 0 and writes a 640x480 bitmap at position 0
									// into bitmapName.
									Type mediaDetClass = Type.GetType("DexterLib.MediaDetClass, Interop.DexterLib");
									object mediaDetObject = Activator.CreateInstance(mediaDetClass);
									PropertyInfo fileNameProperty = mediaDetClass.GetProperty("Filename");
									fileNameProperty.SetValue(mediaDetObject, videoFileName, null);
									PropertyInfo currentStreamProperty = mediaDetClass.GetProperty("CurrentStream");
									currentStreamProperty.SetValue(mediaDetObject, 0, null);
									MethodInfo writeBitmapBitsMethod = mediaDetClass.GetMethod("WriteBitmapBits");
									object[] parameters = new object[] { 0, 640, 480, bitmapName };
									writeBitmapBitsMethod.Invoke(mediaDetObject, parameters);

									using (BinaryReader reader = new BinaryReader(new FileStream(bitmapName, FileMode.Open, FileAccess.Read)))
									{
										byte[] data = new byte[reader.BaseStream.Length];
										reader.Read(data, 0, data.Length);
										reader.Close();
										currentItem = SaveThumbnail(mimeType, currentItem, data);
									}

								}
								catch (Exception)
								{

								}
								finally
								{
									if (File.Exists(videoFileName))
									{
										File.Delete(videoFileName);
									}
									if (File.Exists(bitmapName))
									{
										File.Delete(bitmapName);
									}
								}
							}
						}
					}
				}
				// Adds the new item to the cache so the next upload to this library sees its name
				// as taken.
				if (currentItem != null && this.items != null)
					this.items.Add(currentItem);
				return currentItem;
            
        }

	    public IContent UploadFile(Stream data, string fileName, string fileExtension, string mimeType, ILibrary library)
        {
			return UploadFile(data, fileName, fileExtension, mimeType, library, true);
        }
        /// <summary>
        /// Stream version of the upload. Size comes from data.Length, so the stream must report its
        /// length. When overwrite is set, a match needs both the same Name and the same normalized
        /// extension.
        /// </summary>
        public IContent UploadFile(Stream data, string fileName, string fileExtension, string mimeType, ILibrary library, bool overwrite)
        {
			#region decode url
			if (HostingEnvironment.IsHosted)
			{
				fileName = System.Web.HttpContext.Current.Server.UrlDecode(fileName);
			}
			#endregion
			ILibrary currentLibrary = library;

			if (overwrite)
			{
				MetaSearchInfo nameSearch = new MetaSearchInfo(MetaValueTypes.String, "Name", fileName, SearchCondition.Equal, JoinType.AndAlso);
				MetaSearchInfo extensionSearch = new MetaSearchInfo(MetaValueTypes.String, "Extension", (fileExtension.StartsWith(".") ? fileExtension : "." + fileExtension).ToLower(), SearchCondition.Equal, JoinType.AndAlso);
				IMetaSearchInfo[] searches = new IMetaSearchInfo[] { nameSearch, extensionSearch };
				Guid[] parentIDs = new Guid[] { currentLibrary.ID };
				IList contents = base.GetContent(0, 0, searches, parentIDs);

				if (contents.Count > 0)
				{
					IContent existingContent = (IContent)contents[0];
					base.DeleteContent(existingContent);                    
					this.items = null;
				}
			}

			IContent currentItem = base.CreateContent(mimeType);

			currentItem.ParentID = currentLibrary.ID;

			if (!fileExtension.StartsWith("."))
			{
				fileExtension = "." + fileExtension;
			}

			currentItem.SetMetaData("Extension",fileExtension.ToLower());
			currentItem.SetMetaData("Size",data.Length);

            #region AssignMetaKeys
			// In an image library the decoded image is kept for the thumbnail step and disposed
			// just before returning.
			Image image = null;
			switch (new LibraryInfo(currentLibrary).Name)
			{
				case LibraryInfo.Library_Document_Name:
				{
					break;
				}
				case LibraryInfo.Library_Image_Name:
				{
					// Restores the stream position after decoding so the later copy of the content
					// starts at the same place.
					long position = data.Position;
					image = Image.FromStream(data);
					data.Position = position;

					if (image.RawFormat.Guid != ImageFormat.Gif.Guid
						&& image.RawFormat.Guid != ImageFormat.Jpeg.Guid
						&& image.RawFormat.Guid != ImageFormat.Png.Guid)
					{
						image.Dispose();
						throw new ArgumentException(Telerik.Libraries.Resources.Messages.NotBrowserImage);
					}
                    currentItem.SetMetaData("Width", image.Width);
                    currentItem.SetMetaData("Height", image.Height);
					break;
				}
			}
            #endregion

			if (this.items == null || this.itemsLibraryID != library.ID)
			{
				this.items = library.GetItems();
				this.itemsLibraryID = library.ID;
			}
			bool check = true;
			string name = fileName;
			int i = 0;
			while (check)
			{
				check = false;
				foreach (IContent content in items)
				{
					if ((string)content.GetMetaData("Name") == name)
					{
						name = fileName + " (" + ++i + ")";
						check = true;
						break;
					}
				}
			}
			currentItem.SetMetaData("Name", name);
			// The item is saved before its content is stored because the streaming provider's
			// upload stream is obtained for an already saved item.
			base.SaveContent(currentItem);
			currentItem = GetContent(currentItem.ID);

			// With no streaming provider, the whole stream is read into Content; otherwise it is
			// copied into the provider's upload stream, and the item is then saved again and
			// reloaded.
			if (base.Provider.StreamingProvider == null)
			{
				currentItem.Content = StreamHelper.ReadToEnd(data,true);
			}
			else
			{
				using (Stream uploadStream = base.Provider.StreamingProvider.GetUploadStream((IStreamableContent)currentItem))
				{
					StreamHelper.CopyStream(data, uploadStream, true, this.Provider);
				}
			}
			base.SaveContent(currentItem);
			currentItem = GetContent(currentItem.ID);

				if (ImagesHelper.IsBrowserImage(currentItem))
				{
					if (GenerateThumbsOnUpload)
					{
						// In non-image libraries no image was decoded earlier, so it is decoded
						// from the stream here, again restoring the position.
						if (image == null)
						{
							long position = data.Position;
							image = Image.FromStream(data);
							data.Position = position;
						}
						byte[] thumbdata;
						using (Image thumb = ImagesHelper.GenerateThumbnail(DefaultThumbnailWidth, DefaultThumbnailHeight, image, true, true))
						using (MemoryStream stream = new MemoryStream())
						{
							ImagesHelper.SaveImageToStream(thumb, stream, mimeType);
							thumbdata = stream.ToArray();
						}
					
						if (ImagesHelper.IsBrowserImage(currentItem))
						{
							mimeType = currentItem.MimeType;
						}
						currentItem = SaveThumbnail(mimeType, currentItem, thumbdata);
					}
				}
				else
				{
					if(currentItem.MimeType.StartsWith("video", true, CultureInfo.InvariantCulture))
					{
						if (library.TypeName == "Video" || library.TypeName == "Custom")
						{
							bool isLibraryAccessFull = System.Security.SecurityManager.IsGranted(new System.Web.AspNetHostingPermission(PermissionState.Unrestricted));

							if (isLibraryAccessFull)
							{
								string directory = AppDomain.CurrentDomain.BaseDirectory + "App_Data\\Temp\\";
								string tempName = currentItem.ID.ToString().Replace("-", string.Empty);
								string videoFileName = directory + tempName + ".video";
								string bitmapName = directory + tempName + ".jpg";

								try
								{
									if (!Directory.Exists(directory))
									{
										Directory.CreateDirectory(directory);
									}

									// The video is copied from the stream into the temp file
									// before the frame grabber opens it; the rest of this block
									// matches the byte-array overload.
									using (Stream writer = new FileStream(videoFileName, FileMode.OpenOrCreate, FileAccess.Write))
									{
										StreamHelper.CopyStream(data, writer, true, this.Provider);
									}

									Type mediaDetClass = Type.GetType("DexterLib.MediaDetClass, Interop.DexterLib");
									object mediaDetObject = Activator.CreateInstance(mediaDetClass);
									PropertyInfo fileNameProperty = mediaDetClass.GetProperty("Filename");
									fileNameProperty.SetValue(mediaDetObject, videoFileName, null);
									PropertyInfo currentStreamProperty = mediaDetClass.GetProperty("CurrentStream");
									currentStreamProperty.SetValue(mediaDetObject, 0, null);
									MethodInfo writeBitmapBitsMethod = mediaDetClass.GetMethod("WriteBitmapBits");
									object[] parameters = new object[] { 0, 640, 480, bitmapName };
									writeBitmapBitsMethod.Invoke(mediaDetObject, parameters);

									using (Stream reader = new FileStream(bitmapName, FileMode.Open, FileAccess.Read))
									{
										byte[] bitmapData = StreamHelper.ReadToEnd(reader, false);
										currentItem = this.SaveThumbnail(mimeType, currentItem, bitmapData);
										reader.Close();
									}
								}
								catch (Exception)
								{

								}
								finally
								{
									if (File.Exists(videoFileName))
									{
										File.Delete(videoFileName);
									}
									if (File.Exists(bitmapName))
									{
										File.Delete(bitmapName);
									}
								}
							}
						}
					}
				}
				if (currentItem != null && this.items != null)
					this.items.Add(currentItem);
				if (image != null)
					image.Dispose();
				return currentItem;
			
        }

        /// <summary>
        /// Saves the thumbnail and update the currentItem with the necessary meta values
        /// </summary>
        /// <param name="mimeType">MimeType of the main artifact</param>
        /// <param name="currentItem">The current IContent object to update thumbnail meta values</param>
        /// <param name="thumbData">The thumbnail Data</param>
        /// <returns>A new IContent with updated values</returns>
        private IContent SaveThumbnail(string mimeType, IContent currentItem, byte[] thumbData)
        {
            // Adds a ".jpg" thumbnail named after the item under the given MIME type, saves it,
            // then reloads and saves the item so the caller gets the version that reflects the
            // thumbnail.
            String name = (String)currentItem.GetMetaData("Name");
            IThumbnail thumb = base.AddThumbnail(currentItem, thumbData, mimeType, ".jpg", name, true);
            base.SaveThumbnail(thumb);
            currentItem = base.GetContent(currentItem.ID);
            base.SaveContent(currentItem);

            return currentItem;
        }
    }

	/// <summary>
	/// Carries the chosen library ID and the IDs of the items uploaded into it.
	/// </summary>
	public class LibrarySelectedEventArgs : EventArgs
	{

		/// <summary>
		/// This constructor gives UploadedItems an empty list; the parameterless one leaves it null
		/// and LibraryID as Guid.Empty.
		/// </summary>
		public LibrarySelectedEventArgs(Guid libraryID) : this(libraryID, new List<Guid>())
		{
		}

		public LibrarySelectedEventArgs(Guid libraryID, List<Guid> uploadedFiles)
		{
			this.selectedLibraryID = libraryID;
			this.uploadedFiles = uploadedFiles;
		}

		public LibrarySelectedEventArgs()
		{
		}

		private Guid selectedLibraryID;
		private List<Guid> uploadedFiles;

		public Guid LibraryID
		{
			get
			{
				return selectedLibraryID;
			}
		}

		public List<Guid> UploadedItems
		{
			get
			{
				// Returns the list itself, so callers can add to it directly.
				return uploadedFiles;
			}
		}
	}

	//****************************************************************
	//A LibraryInfo object is the representation of the LibraryType:
	//[guid] LibraryTypeName,
	//Title,
	//Extensions
	//****************************************************************
	public class LibraryInfo
	{
		#region Constants and Fields

		string title;

		string extensions;

		string name;

		string libraryItemEditTemplatePath;

		string libraryItemBatchEditTemplatePath;

		public const string Library_Document_Name = "Document";

		public const string Library_Image_Name = "Image";

		public const string Library_Custom_Name = "Custom";
		
		public const string Library_Audio_Name = "Audio";
		
		public const string Library_Video_Name = "Video";

		public const string Library_Viddler_Name = "Viddler";
		#endregion

		//****************************************************************************************************************
		//*********************************************PUBLIC METHODS******************************************************
		//****************************************************************************************************************
		//Constructor needs as param the Type name
		public LibraryInfo(string libraryName)
		{
			LibraryInfoElement libraryInfoElement = null;
			// The loop does not stop at the first match, so when names repeat the last matching
			// element wins. An unknown name sets only Name, leaving the other values null.
			foreach (LibraryInfoElement element in Telerik.Libraries.Configuration.ConfigHelper.Handler.LibraryInfoElements)
			{
				if (element.Name == libraryName)
				{
					libraryInfoElement = element;
				}
			}
			if (libraryInfoElement != null)
			{
				this.extensions = libraryInfoElement.DefaultExtensions;
				this.name = libraryName;
				this.title = libraryInfoElement.Title;
				this.libraryItemEditTemplatePath = libraryInfoElement.LibraryItemEditTemplatePath;
				this.libraryItemBatchEditTemplatePath = libraryInfoElement.LibraryItemBatchEditTemplatePath;
			}
			else
			{
				this.name = libraryName;
			}
		}
		public LibraryInfo(LibraryInfoElement element)
		{
			this.extensions = element.DefaultExtensions;
			this.title = element.Title;
			this.name = element.Name;
			this.libraryItemEditTemplatePath = element.LibraryItemEditTemplatePath;
			this.libraryItemBatchEditTemplatePath = element.LibraryItemBatchEditTemplatePath;
		}
		/// <summary>
		/// Name comes from the library's TypeName, and Title comes from the library's own Name
		/// rather than the configured title. When several configuration entries match, the last one
		/// supplies extensions and templates.
		/// </summary>
		public LibraryInfo(ILibrary library)
		{
			foreach (LibraryInfoElement element in ConfigHelper.Handler.LibraryInfoElements)
			{
				if (element.Name == library.TypeName)
				{
						this.extensions = element.DefaultExtensions;
						this.libraryItemEditTemplatePath = element.LibraryItemEditTemplatePath;
						this.libraryItemBatchEditTemplatePath = element.LibraryItemBatchEditTemplatePath;

				}
			}
			this.name = library.TypeName;
			this.title = library.Name;
		}
		
		//****************************************************************************************************************
		//*********************************************PROPERTIES*********************************************************
		//****************************************************************************************************************
		public string Name
		{
			get
			{
				return this.name;
			}
		}
		public string Extensions
		{
			get
			{
				return this.extensions;
			}
		}
		public string Title
		{
			get
			{
				return this.title;
			}
		}
		public string LibraryItemEditTemplatePath
		{
			get
			{
				return this.libraryItemEditTemplatePath;
			}
		}
		public string LibraryItemBatchEditTemplatePath
		{
			get
			{
				return this.libraryItemBatchEditTemplatePath;
			}
		}
	}
}
