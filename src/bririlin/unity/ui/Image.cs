// bririlin.unity.ui.Image: an image's name and size. No pixels are kept (nothing is
// rendered); where the art is missing the image is a blank of the given size. An
// offscreen's image stands for what its render methods draw (see graphics/Offscreen.cs).
using System;
using System.IO;
using System.Text;

namespace bririlin.unity.ui
{
	public class Image
	{
		public enum Format
		{
			RGB24,
		}

		public enum Filter
		{
			Point,
		}

		internal string name_;
		internal int width_;
		internal int height_;
		internal bririlin.unity.graphics.Offscreen offscreen_;
		private bool disposed_;

		internal Image(string name, int width, int height)
		{
			name_ = name;
			width_ = width;
			height_ = height;
		}

		public int GetWidth()
		{
			return width_;
		}

		public int GetHeight()
		{
			return height_;
		}

		internal string GetName()
		{
			return name_;
		}

		public void Dispose()
		{
			disposed_ = true;
		}

		internal bool IsDisposed()
		{
			return disposed_;
		}

		// a PNG file (its size is read from the header), or one "img NAME W H" line of the
		// resource record format (ResourceManager.cs)
		public static Image Load(byte[] data)
		{
			if (data == null) {
				throw new IOException("Image.Load: no data");
			}
			if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				return new Image("png", BigEndian(data, 16), BigEndian(data, 20));
			}
			string[] f = Encoding.UTF8.GetString(data).Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			int w, h;
			if (f.Length == 4 && f[0] == "img" && int.TryParse(f[2], out w) && int.TryParse(f[3], out h)) {
				return new Image(f[1], w, h);
			}
			throw new IOException("Image.Load: not an image");
		}

		private static int BigEndian(byte[] b, int i)
		{
			return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];
		}
	}
}
