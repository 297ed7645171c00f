// An output stream that collects bytes in memory and can hand back any range of them.
namespace bririlin.unity.io
{
	public class ByteListOutputStream : java.io.OutputStream
	{
		private byte[] data_ = new byte[256];
		private int size_;

		public override void Write(int b)
		{
			if(size_ == data_.Length) {
				System.Array.Resize(ref data_, data_.Length * 2);
			}
			data_[size_++] = (byte)b;
		}

		public void WriteByte(sbyte b)
		{
			Write(b);
		}

		public int Size()
		{
			return size_;
		}

		public byte[] ToByteArray()
		{
			return ToByteArray(0, size_);
		}

		// length bytes from offset.
		public byte[] ToByteArray(int offset, int length)
		{
			if(offset < 0 || length < 0 || offset + length > size_) {
				throw new System.ArgumentOutOfRangeException(nameof(length));
			}
			byte[] b = new byte[length];
			System.Array.Copy(data_, offset, b, 0, length);
			return b;
		}
	}
}
