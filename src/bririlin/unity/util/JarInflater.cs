// Reads the entries of a jar (a zip archive) held in memory. Entries are found by their path in the jar,
// else by file name alone; a missing entry gives null (GetSize: -1).
using System.IO;
using System.IO.Compression;

namespace bririlin.unity.util
{
	public class JarInflater
	{
		private ZipArchive zip_;

		// Throws when data is null or not a zip archive.
		public JarInflater(byte[] data)
		{
			if(data == null) {
				throw new IOException("no jar data");
			}
			zip_ = new ZipArchive(new MemoryStream(data, false), ZipArchiveMode.Read);
		}

		private ZipArchiveEntry Find(string name)
		{
			if(zip_ == null) {
				throw new IOException("jar closed");
			}
			ZipArchiveEntry e = zip_.GetEntry(name);
			if(e != null) {
				return e;
			}
			foreach(ZipArchiveEntry c in zip_.Entries) {
				if(c.Name == name) {
					return c;
				}
			}
			return null;
		}

		public byte[] GetData(string name)
		{
			ZipArchiveEntry e = Find(name);
			if(e == null) {
				return null;
			}
			MemoryStream ms = new MemoryStream();
			using(Stream s = e.Open()) {
				s.CopyTo(ms);
			}
			return ms.ToArray();
		}

		public java.io.InputStream GetInputStream(string name)
		{
			byte[] data = GetData(name);
			return data == null ? null : new java.io.ByteArrayInputStream(data);
		}

		public int GetSize(string name)
		{
			ZipArchiveEntry e = Find(name);
			return e == null ? -1 : (int)e.Length;
		}

		public void Close()
		{
			if(zip_ != null) {
				zip_.Dispose();
				zip_ = null;
			}
		}
	}
}
