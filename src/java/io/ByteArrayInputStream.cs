// java.io.ByteArrayInputStream: reads a byte array (save blocks, map data, server answers).
namespace java.io
{
	public class ByteArrayInputStream : InputStream
	{
		private byte[] buf_;
		private int pos_;
		private int count_;

		public ByteArrayInputStream(byte[] buf)
		{
			buf_ = buf;
			pos_ = 0;
			count_ = buf.Length;
		}

		public override int Read()
		{
			return pos_ < count_ ? buf_[pos_++] : -1;
		}

		public override int Read(byte[] b, int off, int len)
		{
			if (pos_ >= count_) return len == 0 ? 0 : -1;
			int n = System.Math.Min(len, count_ - pos_);
			System.Array.Copy(buf_, pos_, b, off, n);
			pos_ += n;
			return n;
		}

		public override int Available()
		{
			return count_ - pos_;
		}

		public override long Skip(long n)
		{
			long k = System.Math.Max(0, System.Math.Min(n, count_ - pos_));
			pos_ += (int)k;
			return k;
		}
	}
}
