// java.io.ByteArrayOutputStream: collects written bytes (save blocks, requests); ToByteArray gives a copy.
namespace java.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		private byte[] buf_ = new byte[32];
		private int count_;

		public override void Write(int b)
		{
			Grow(1);
			buf_[count_++] = (byte)b;
		}

		public override void Write(byte[] b, int off, int len)
		{
			Grow(len);
			System.Array.Copy(b, off, buf_, count_, len);
			count_ += len;
		}

		public byte[] ToByteArray()
		{
			byte[] r = new byte[count_];
			System.Array.Copy(buf_, r, count_);
			return r;
		}

		private void Grow(int n)
		{
			if (count_ + n > buf_.Length) {
				System.Array.Resize(ref buf_, System.Math.Max(buf_.Length * 2, count_ + n));
			}
		}
	}
}
