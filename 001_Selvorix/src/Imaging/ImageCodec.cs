using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Imaging
{
	internal static class ImageCodec
	{
		public static string ToBase64String(Image image)
		{
			using (var ms = new MemoryStream())
			{
				// Saves in the image's own original format, so the encoded bytes keep that format. An
				// in-memory bitmap has no encoder of its own and is saved as PNG.
				image.Save(ms, image.RawFormat.Equals(ImageFormat.MemoryBmp) ? ImageFormat.Png : image.RawFormat);
				return Convert.ToBase64String(ms.ToArray());
			}
		}

		public static Image FromBase64String(string base64String)
		{
			byte[] bytes = Convert.FromBase64String(base64String);
			using (var ms = new MemoryStream(bytes))
			{
				using (var image = System.Drawing.Image.FromStream(ms))
				{
					// Copies into a new Bitmap because an image read from a stream needs that
					// stream open for its lifetime. The copy can outlive the disposed stream.
					return new Bitmap(image);
				}
			}
		}

	}
}
