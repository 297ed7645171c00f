// Packs bytes for the text extras of an intent (Base64) and back.
namespace bririlin.unity.util
{
	public static class IntentUtil
	{
		public static SecureString PackSendData(byte[] data)
		{
			return new SecureString(Base64.Encode(data));
		}

		// null when the text is not packed data.
		public static byte[] UnpackReceivedData(string data)
		{
			return Base64.Decode(data);
		}
	}
}
