// Stand-in for Telerik.Zip: reads zip archives, handing on to System.IO.Compression.
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Telerik.Zip
{
	public interface IAbstractFolder
	{
		string FullName { get; }
	}

	/// <summary>A file in an archive.</summary>
	public interface IAbstractFile
	{
		string Name { get; }
		string FullName { get; }
		long Size { get; }
		IAbstractFolder RootFolder { get; }
		Stream OpenRead();
	}

	public interface IZipArchive
	{
		IAbstractFile[] GetFiles(bool recursive, params object[] filters);
	}

	public class ZipManager
	{
		public IZipArchive GetZipArchive(Stream stream)
		{
			return new Archive(new ZipArchive(stream, ZipArchiveMode.Read, true));
		}

		private class Archive : IZipArchive, IAbstractFolder
		{
			private readonly ZipArchive zip;

			public Archive(ZipArchive zip)
			{
				this.zip = zip;
			}

			/// <summary>The root's path: "/".</summary>
			public string FullName
			{
				get { return "/"; }
			}

			/// <summary>The files of the archive: all of them when recursive, else those at its root.</summary>
			public IAbstractFile[] GetFiles(bool recursive, params object[] filters)
			{
				return this.zip.Entries
					.Where(e => e.Name.Length > 0 && (recursive || e.FullName == e.Name))
					.Select(e => (IAbstractFile)new Entry(e, this))
					.ToArray();
			}
		}

		private class Entry : IAbstractFile
		{
			private readonly ZipArchiveEntry entry;

			public Entry(ZipArchiveEntry entry, IAbstractFolder root)
			{
				this.entry = entry;
				this.RootFolder = root;
			}

			public string Name { get { return this.entry.Name; } }
			/// <summary>The path in the archive, from its root: "/folder/name.ext".</summary>
			public string FullName { get { return "/" + this.entry.FullName; } }
			public long Size { get { return this.entry.Length; } }
			public IAbstractFolder RootFolder { get; private set; }

			public Stream OpenRead()
			{
				MemoryStream copy = new MemoryStream();
				using (Stream data = this.entry.Open())
					data.CopyTo(copy);
				copy.Position = 0;
				return copy;
			}
		}
	}
}
