namespace Telerik.Libraries
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.IO;

	using Telerik.Cms.Engine;

	/// <summary>
	/// Thumbnails and resizing of images.
	/// </summary>
	public static class ImagesHelper
	{
		/// <summary>Whether the item is an image a browser shows: gif, jpeg or png.</summary>
		public static bool IsBrowserImage(IContent content)
		{
			string mime = (content.MimeType ?? string.Empty).ToLowerInvariant();
			return mime == "image/gif" || mime == "image/jpeg" || mime == "image/pjpeg" || mime == "image/jpg" || mime == "image/png" || mime == "image/x-png";
		}

		/// <summary>Resizes an image to the given box.</summary>
		/// <param name="keepProportions">Fits the image into the box instead of stretching it.</param>
		/// <param name="decreaseOnly">Leaves an image that already fits at its size.</param>
		public static Image GenerateThumbnail(int width, int height, Image source, bool keepProportions, bool decreaseOnly)
		{
			int newWidth = width;
			int newHeight = height;
			if (keepProportions)
			{
				double ratio = Math.Min((double)width / source.Width, (double)height / source.Height);
				if (decreaseOnly && ratio > 1)
					ratio = 1;
				newWidth = Math.Max(1, (int)Math.Round(source.Width * ratio));
				newHeight = Math.Max(1, (int)Math.Round(source.Height * ratio));
			}
			else if (decreaseOnly)
			{
				newWidth = Math.Min(width, source.Width);
				newHeight = Math.Min(height, source.Height);
			}
			Bitmap result = new Bitmap(newWidth, newHeight);
			using (Graphics graphics = Graphics.FromImage(result))
			{
				graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
				graphics.DrawImage(source, 0, 0, newWidth, newHeight);
			}
			return result;
		}

		/// <summary>Writes the image in the format of the mime type (jpeg when unknown).</summary>
		public static void SaveImageToStream(Image image, Stream stream, string mimeType)
		{
			switch ((mimeType ?? string.Empty).ToLowerInvariant())
			{
				case "image/gif":
					image.Save(stream, ImageFormat.Gif);
					break;
				case "image/png":
				case "image/x-png":
					image.Save(stream, ImageFormat.Png);
					break;
				default:
					image.Save(stream, ImageFormat.Jpeg);
					break;
			}
		}
	}
}
