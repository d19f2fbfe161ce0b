// Stand-in for Telerik RadUpload and its progress controls: file inputs whose posted files are checked against the
// allowed extensions and size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
	/// <summary>A file posted through a RadUpload.</summary>
	public class UploadedFile
	{
		private readonly HttpPostedFile file;

		internal UploadedFile(HttpPostedFile file)
		{
			this.file = file;
		}

		public string FileName { get { return this.file.FileName; } }
		public int ContentLength { get { return this.file.ContentLength; } }
		public string ContentType { get { return this.file.ContentType; } }
		public Stream InputStream { get { return this.file.InputStream; } }

		/// <summary>The extension with its dot, such as ".jpg".</summary>
		public string GetExtension() { return Path.GetExtension(this.GetName()); }
		public string GetName() { return Path.GetFileName(this.file.FileName.Replace('\\', '/')); }
		public string GetNameWithoutExtension() { return Path.GetFileNameWithoutExtension(this.GetName()); }

		public void SaveAs(string fileName) { this.file.SaveAs(fileName); }

		public void SaveAs(string fileName, bool overwrite)
		{
			if (overwrite || !File.Exists(fileName))
				this.file.SaveAs(fileName);
		}
	}

	/// <summary>
	/// Renders file inputs; after a postback, UploadedFiles holds the files that passed the checks and InvalidFiles
	/// the others.
	/// </summary>
	public class RadUpload : WebControl
	{
		private List<UploadedFile> uploaded;
		private List<UploadedFile> invalid;

		public RadUpload()
			: base(HtmlTextWriterTag.Div)
		{
			this.InitialFileInputsCount = 1;
		}

		/// <summary>Gets or sets the allowed extensions, ".ext" each; none means any.</summary>
		public string[] AllowedFileExtensions { get; set; }

		/// <summary>Gets or sets the largest file in bytes; 0 means no limit.</summary>
		public int MaxFileSize { get; set; }

		public int MaxFileInputsCount { get; set; }

		public int InitialFileInputsCount { get; set; }

		public string ControlObjectsVisibility { get; set; }

		public List<UploadedFile> UploadedFiles
		{
			get { this.Collect(); return this.uploaded; }
		}

		public List<UploadedFile> InvalidFiles
		{
			get { this.Collect(); return this.invalid; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (this.Page != null && this.Page.Form != null)
				this.Page.Form.Enctype = "multipart/form-data";
		}

		protected override void RenderContents(HtmlTextWriter writer)
		{
			int count = Math.Max(1, this.MaxFileInputsCount > 0 ? Math.Min(this.InitialFileInputsCount, this.MaxFileInputsCount) : this.InitialFileInputsCount);
			for (int i = 0; i < count; i++)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
				writer.AddAttribute(HtmlTextWriterAttribute.Name, this.UniqueID + "$file" + i);
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
				writer.WriteBreak();
			}
		}

		private void Collect()
		{
			if (this.uploaded != null)
				return;
			this.uploaded = new List<UploadedFile>();
			this.invalid = new List<UploadedFile>();
			HttpFileCollection files = this.Context.Request.Files;
			string prefix = this.UniqueID + "$file";
			for (int i = 0; i < files.Count; i++)
			{
				if (!files.AllKeys[i].StartsWith(prefix, StringComparison.Ordinal) || files[i].ContentLength == 0 && string.IsNullOrEmpty(files[i].FileName))
					continue;
				UploadedFile file = new UploadedFile(files[i]);
				bool allowed = this.AllowedFileExtensions == null || this.AllowedFileExtensions.Length == 0
					|| this.AllowedFileExtensions.Any(ext => ext.Equals(file.GetExtension(), StringComparison.OrdinalIgnoreCase));
				if (allowed && (this.MaxFileSize <= 0 || file.ContentLength <= this.MaxFileSize))
					this.uploaded.Add(file);
				else
					this.invalid.Add(file);
			}
		}
	}

	[Flags]
	public enum ProgressIndicators
	{
		None = 0,
		TotalProgressBar = 1,
		TotalProgressPercent = 2,
		CurrentFileName = 4
	}

	/// <summary>Keeps the progress of the current request; the stand-in shows none while uploading.</summary>
	public class RadProgressManager : WebControl
	{
	}

	public class RadProgressArea : WebControl
	{
		public ProgressIndicators ProgressIndicators { get; set; }
	}

	/// <summary>The progress values of the current request.</summary>
	public class RadProgressContext
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static RadProgressContext Current
		{
			get
			{
				HttpContext context = HttpContext.Current;
				RadProgressContext current = context.Items[typeof(RadProgressContext)] as RadProgressContext;
				if (current == null)
					context.Items[typeof(RadProgressContext)] = current = new RadProgressContext();
				return current;
			}
		}

		public object this[string key]
		{
			get { object value; return this.values.TryGetValue(key, out value) ? value : null; }
			set { this.values[key] = value; }
		}
	}
}
