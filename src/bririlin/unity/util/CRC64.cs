// CRC-64 (ECMA-182 polynomial, MSB first, no reflection, init 0).
namespace bririlin.unity.util
{
	public static class CRC64
	{
		private const ulong POLY = 0x42F0E1EBA9EA3693UL;
		private static readonly ulong[] table_ = MakeTable();

		private static ulong[] MakeTable()
		{
			ulong[] t = new ulong[256];
			for(int i = 0; i < 256; ++i) {
				ulong c = (ulong)i << 56;
				for(int k = 0; k < 8; ++k) {
					c = (c & 0x8000000000000000UL) != 0 ? (c << 1) ^ POLY : c << 1;
				}
				t[i] = c;
			}
			return t;
		}

		public static long GetValue(byte[] data)
		{
			ulong crc = 0;
			foreach(byte b in data) {
				crc = table_[(byte)((crc >> 56) ^ b)] ^ (crc << 8);
			}
			return (long)crc;
		}
	}
}
