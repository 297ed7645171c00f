// In-place scrambling of bytes with a repeating key (xor): Decode undoes Encode with the same key.
namespace bririlin.unity.util
{
	public static class Encrypter
	{
		public static void Encode(byte[] data, byte[] key)
		{
			for(int i = 0; i < data.Length && key.Length > 0; ++i) {
				data[i] ^= key[i % key.Length];
			}
		}

		public static void Encode(byte[] data, sbyte[] key)
		{
			Encode(data, (byte[])(System.Array)key);
		}

		public static void Decode(byte[] data, sbyte[] key)
		{
			Encode(data, key);
		}
	}
}
