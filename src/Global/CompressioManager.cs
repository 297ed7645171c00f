// Compresses save data for the cloud upload and expands downloaded saves (zlib/deflate).
using System.IO;
using System.IO.Compression;

public class CompressioManager : Singleton<CompressioManager>
{
	public byte[] CompressionMemoryData(byte[] data)
	{
		if (data == null) {
			return null;
		}
		using (MemoryStream ms = new MemoryStream()) {
			using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) {
				z.Write(data, 0, data.Length);
			}
			return ms.ToArray();
		}
	}

	public byte[] DecompressionMemoryData(byte[] data)
	{
		if (data == null) {
			return null;
		}
		using (MemoryStream src = new MemoryStream(data))
		using (ZLibStream z = new ZLibStream(src, CompressionMode.Decompress))
		using (MemoryStream ms = new MemoryStream()) {
			z.CopyTo(ms);
			return ms.ToArray();
		}
	}
}
