// A Property whose record carries a check value: ToByteArray appends the CRC64 of the Property record
// (8 bytes, big-endian) and Load refuses data whose check value does not match.
namespace bririlin.unity.util
{
	public class SecureProperty : Property
	{
		public SecureProperty(SecureProperty[] p, int[] i, long[] l, string[] s, byte[][] b) : base(p, i, l, s, b)
		{
		}

		public override byte[] ToByteArray()
		{
			byte[] body = base.ToByteArray();
			byte[] data = new byte[body.Length + 8];
			System.Array.Copy(body, data, body.Length);
			System.Array.Copy(EncodeUtil.LongToByteAry(CRC64.GetValue(body), true), 0, data, body.Length, 8);
			return data;
		}

		public override void Load(byte[] data)
		{
			if(data == null || data.Length < 8) {
				throw new System.IO.EndOfStreamException("no data");
			}
			byte[] body = new byte[data.Length - 8];
			System.Array.Copy(data, body, body.Length);
			byte[] crc = new byte[8];
			System.Array.Copy(data, body.Length, crc, 0, 8);
			if(CRC64.GetValue(body) != EncodeUtil.ByteAryToLong(crc, true)) {
				throw new System.IO.IOException("broken secure property data");
			}
			base.Load(body);
		}
	}
}
