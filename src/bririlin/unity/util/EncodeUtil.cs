// Numbers to bytes and back; bigEndian picks the byte order.
namespace bririlin.unity.util
{
	public static class EncodeUtil
	{
		public static byte[] IntToByteAry(int value, bool bigEndian)
		{
			byte[] b = new byte[4];
			for(int i = 0; i < 4; ++i) {
				b[bigEndian ? 3 - i : i] = (byte)(value >> (8 * i));
			}
			return b;
		}

		public static byte[] LongToByteAry(long value, bool bigEndian)
		{
			byte[] b = new byte[8];
			for(int i = 0; i < 8; ++i) {
				b[bigEndian ? 7 - i : i] = (byte)(value >> (8 * i));
			}
			return b;
		}

		// The long in data[0..7].
		public static long ByteAryToLong(byte[] data, bool bigEndian)
		{
			long v = 0;
			for(int i = 0; i < 8; ++i) {
				v |= (long)data[bigEndian ? 7 - i : i] << (8 * i);
			}
			return v;
		}
	}
}
