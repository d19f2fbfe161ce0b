// Stand-in for the host CMS (Sitefinity): streaming helpers for content data.
using System;
using System.IO;

namespace Telerik.Cms.Engine.Streaming
{
	/// <summary>Content whose data a streaming provider keeps.</summary>
	public interface IStreamableContent
	{
		Guid ID { get; }
	}

	/// <summary>Keeps content data outside the provider; the stand-in's providers have none.</summary>
	public abstract class StreamingProvider
	{
		public abstract Stream GetUploadStream(IStreamableContent content);
	}

	public static class StreamHelper
	{
		/// <summary>Reads the stream to its end, from its start when <paramref name="rewind"/> is set.</summary>
		public static byte[] ReadToEnd(Stream stream, bool rewind)
		{
			if (rewind && stream.CanSeek)
				stream.Position = 0;
			using (MemoryStream buffer = new MemoryStream())
			{
				stream.CopyTo(buffer);
				if (rewind && stream.CanSeek)
					stream.Position = 0;
				return buffer.ToArray();
			}
		}

		/// <summary>Copies the source into the target, from the source's start when <paramref name="rewind"/> is set.</summary>
		public static void CopyStream(Stream source, Stream target, bool rewind, ContentProviderBase provider)
		{
			if (rewind && source.CanSeek)
				source.Position = 0;
			source.CopyTo(target);
			if (rewind && source.CanSeek)
				source.Position = 0;
		}
	}
}
