// java.io.OutputStream: the base of every byte sink (ByteArrayOutputStream, DataOutputStream, the framework's streams).
// Subclasses give Write(int); the rest works from it as in Java.
namespace java.io
{
	public abstract class OutputStream
	{
		// Writes the low 8 bits of b.
		public abstract void Write(int b);

		public virtual void Write(byte[] b, int off, int len)
		{
			for (int i = 0; i < len; i++) {
				Write(b[off + i]);
			}
		}

		public virtual void Flush()
		{
		}

		public virtual void Close()
		{
		}
	}
}
