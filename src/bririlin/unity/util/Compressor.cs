// zlib compression of byte arrays.
using System.IO;
using System.IO.Compression;

namespace bririlin.unity.util
{
	public static class Compressor
	{
		public static byte[] Compress(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			using(ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) {
				z.Write(data, 0, data.Length);
			}
			return ms.ToArray();
		}

		// Throws on data that is not zlib.
		public static byte[] Expand(byte[] data)
		{
			MemoryStream ms = new MemoryStream();
			using(ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress)) {
				z.CopyTo(ms);
			}
			return ms.ToArray();
		}
	}
}
