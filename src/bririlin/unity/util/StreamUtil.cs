// Big-endian reads and writes on java.io streams (the save data's binary format).
//   byte 1, short 2, int 4, long 8, float 4 (IEEE bits as an int), boolean 1 (0/1),
//   string: 2-byte length (0xFFFF = null) then UTF-8 bytes, Vector3D: three floats x,y,z,
//   block (Read/Write with withLength = true): 4-byte length (-1 = null) then the bytes.
// A stream that ends early throws System.IO.EndOfStreamException.
using java.io;
using bririlin.unity.m3d4.util3d;

namespace bririlin.unity.util
{
	public static class StreamUtil
	{
		private static int Next(InputStream @is)
		{
			int b = @is.Read();
			if(b < 0) {
				throw new System.IO.EndOfStreamException();
			}
			return b;
		}

		private static byte[] ReadFully(InputStream @is, int len)
		{
			byte[] b = new byte[len];
			int off = 0;
			while(off < len) {
				int n = @is.Read(b, off, len - off);
				if(n <= 0) {
					throw new System.IO.EndOfStreamException();
				}
				off += n;
			}
			return b;
		}

		private static long ReadBits(InputStream @is, int bytes)
		{
			long v = 0;
			for(int i = 0; i < bytes; ++i) {
				v = (v << 8) | (long)Next(@is);
			}
			return v;
		}

		private static void WriteBits(OutputStream os, long v, int bytes)
		{
			for(int i = bytes - 1; i >= 0; --i) {
				os.Write((int)(v >> (8 * i)) & 0xFF);
			}
		}

		// Signed byte.
		public static int ReadByte(InputStream @is)
		{
			return (sbyte)Next(@is);
		}

		public static void WriteByte(OutputStream os, int v)
		{
			os.Write(v & 0xFF);
		}

		// Signed short.
		public static int ReadShort(InputStream @is)
		{
			return (short)ReadBits(@is, 2);
		}

		public static void WriteShort(OutputStream os, int v)
		{
			WriteBits(os, v, 2);
		}

		public static int ReadInt(InputStream @is)
		{
			return (int)ReadBits(@is, 4);
		}

		public static void WriteInt(OutputStream os, int v)
		{
			WriteBits(os, v, 4);
		}

		public static long ReadLong(InputStream @is)
		{
			return ReadBits(@is, 8);
		}

		public static void WriteLong(OutputStream os, long v)
		{
			WriteBits(os, v, 8);
		}

		public static float ReadFloat(InputStream @is)
		{
			return System.BitConverter.Int32BitsToSingle(ReadInt(@is));
		}

		public static void WriteFloat(OutputStream os, float v)
		{
			WriteInt(os, System.BitConverter.SingleToInt32Bits(v));
		}

		public static bool ReadBoolean(InputStream @is)
		{
			return Next(@is) != 0;
		}

		public static void WriteBoolean(OutputStream os, bool v)
		{
			os.Write(v ? 1 : 0);
		}

		public static string ReadString(InputStream @is)
		{
			int len = (int)ReadBits(@is, 2);
			if(len == 0xFFFF) {
				return null;
			}
			return System.Text.Encoding.UTF8.GetString(ReadFully(@is, len));
		}

		public static void WriteString(OutputStream os, string s)
		{
			if(s == null) {
				WriteBits(os, 0xFFFF, 2);
				return;
			}
			byte[] b = System.Text.Encoding.UTF8.GetBytes(s);
			if(b.Length >= 0xFFFF) {
				throw new System.IO.IOException("string too long: " + b.Length + " bytes");
			}
			WriteBits(os, b.Length, 2);
			os.Write(b, 0, b.Length);
		}

		public static Vector3D ReadVector3D(InputStream @is)
		{
			float x = ReadFloat(@is);
			float y = ReadFloat(@is);
			float z = ReadFloat(@is);
			return new Vector3D(x, y, z);
		}

		public static void WriteVector3D(OutputStream os, Vector3D v)
		{
			WriteFloat(os, v.x_);
			WriteFloat(os, v.y_);
			WriteFloat(os, v.z_);
		}

		// Everything left in the stream.
		public static byte[] Read(InputStream @is)
		{
			return Read(@is, false);
		}

		// withLength: a block written by Write(os, data, true) (null for a null block); else the rest of the stream.
		public static byte[] Read(InputStream @is, bool withLength)
		{
			if(withLength) {
				int len = ReadInt(@is);
				return len < 0 ? null : ReadFully(@is, len);
			}
			System.IO.MemoryStream ms = new System.IO.MemoryStream();
			byte[] buf = new byte[4096];
			int n;
			while((n = @is.Read(buf, 0, buf.Length)) > 0) {
				ms.Write(buf, 0, n);
			}
			return ms.ToArray();
		}

		// withLength: the length first, so Read(is, true) gets the block back; else the bytes alone.
		public static void Write(OutputStream os, byte[] data, bool withLength)
		{
			if(withLength) {
				WriteInt(os, data == null ? -1 : data.Length);
			}
			if(data != null) {
				os.Write(data, 0, data.Length);
			}
		}
	}
}
