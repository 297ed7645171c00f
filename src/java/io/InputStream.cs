// java.io.InputStream: the base of every byte source (ByteArrayInputStream, the framework's JarInflater entries).
// Subclasses give Read(); the rest works from it as in Java.
namespace java.io
{
	public abstract class InputStream
	{
		// One byte 0..255, or -1 at the end.
		public abstract int Read();

		// Up to len bytes into b[off..]; the count read, or -1 when already at the end (0 when len is 0).
		public virtual int Read(byte[] b, int off, int len)
		{
			if (len == 0) return 0;
			int c = Read();
			if (c < 0) return -1;
			b[off] = (byte)c;
			int n = 1;
			while (n < len && (c = Read()) >= 0) {
				b[off + n++] = (byte)c;
			}
			return n;
		}

		public virtual int Available()
		{
			return 0;
		}

		// Skips up to n bytes; the count skipped.
		public virtual long Skip(long n)
		{
			long i = 0;
			while (i < n && Read() >= 0) {
				i++;
			}
			return i;
		}

		public virtual void Close()
		{
		}
	}
}
