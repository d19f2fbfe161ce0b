namespace Telerik.Libraries
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;

	using Telerik.Cms.Engine;

	/// <summary>
	/// Sizes and file extensions of libraries.
	/// </summary>
	public static class LibraryHelper
	{
		public static double GetSizeInMB(long bytes)
		{
			return Math.Round(bytes / (1024d * 1024d), 2);
		}

		public static double GetSizeInKB(long bytes)
		{
			return Math.Round(bytes / 1024d, 2);
		}

		public static long ConvertKBtoBytes(double kilobytes)
		{
			return (long)(kilobytes * 1024);
		}

		public static long ConvertMBtoBytes(double megabytes)
		{
			return (long)(megabytes * 1024 * 1024);
		}

		/// <summary>A size as text: bytes, KB or MB.</summary>
		public static string FormatSizeString(long bytes)
		{
			if (bytes < 1024)
				return bytes.ToString(CultureInfo.CurrentCulture) + " B";
			if (bytes < 1024 * 1024)
				return GetSizeInKB(bytes).ToString(CultureInfo.CurrentCulture) + " KB";
			return GetSizeInMB(bytes).ToString(CultureInfo.CurrentCulture) + " MB";
		}

		/// <summary>Splits a list such as "jpg, .gif;.png" into ".jpg", ".gif", ".png".</summary>
		public static string[] ConvertExtensionsToArray(string extensions)
		{
			List<string> result = new List<string>();
			foreach (string item in (extensions ?? string.Empty).Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string ext = item.Trim().ToLowerInvariant();
				result.Add(ext.StartsWith(".") ? ext : "." + ext);
			}
			return result.ToArray();
		}

		public static string ConvertExtensionsToString(string[] extensions)
		{
			return extensions == null ? string.Empty : string.Join(", ", extensions);
		}

		/// <summary>Whether every kind of file the source library holds may go into the target library.</summary>
		public static bool CheckExtensionCompatibility(ILibrary source, ILibrary target)
		{
			string targetExtensions = new LibraryInfo(target).Extensions;
			if (string.IsNullOrEmpty(targetExtensions) || targetExtensions.Trim() == "*" || targetExtensions.Trim() == ".*")
				return true;
			List<string> allowed = new List<string>(ConvertExtensionsToArray(targetExtensions));
			string sourceExtensions = new LibraryInfo(source).Extensions;
			if (string.IsNullOrEmpty(sourceExtensions) || sourceExtensions.Trim() == "*" || sourceExtensions.Trim() == ".*")
				return false;
			foreach (string ext in ConvertExtensionsToArray(sourceExtensions))
			{
				if (!allowed.Contains(ext))
					return false;
			}
			return true;
		}

		/// <summary>Whether the library holds as many files or bytes as its limits allow.</summary>
		public static bool IsLibraryFull(ILibrary library)
		{
			if (library.MaxFiles > 0 && library.ItemsCount >= library.MaxFiles)
				return true;
			return library.MaxSize > 0 && library.Size >= library.MaxSize;
		}
	}
}
