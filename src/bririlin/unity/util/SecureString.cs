// A string kept masked in memory (UTF-8 bytes xor a random mask).
namespace bririlin.unity.util
{
	public class SecureString
	{
		private readonly byte mask_;
		private readonly byte[] data_;

		public SecureString(string value)
		{
			if(value == null) {
				return;
			}
			mask_ = (byte)System.Random.Shared.Next(1, 256);
			data_ = System.Text.Encoding.UTF8.GetBytes(value);
			for(int i = 0; i < data_.Length; ++i) {
				data_[i] ^= mask_;
			}
		}

		public static explicit operator SecureString(string value)
		{
			return value == null ? null : new SecureString(value);
		}

		public static explicit operator string(SecureString s)
		{
			return ToString(s);
		}

		// The plain text of s (null for null).
		public static string ToString(SecureString s)
		{
			return s == null ? null : s.ToString();
		}

		public override string ToString()
		{
			if(data_ == null) {
				return null;
			}
			byte[] b = (byte[])data_.Clone();
			for(int i = 0; i < b.Length; ++i) {
				b[i] ^= mask_;
			}
			return System.Text.Encoding.UTF8.GetString(b);
		}

		public bool Equals(string s)
		{
			return ToString() == s;
		}

		public override bool Equals(object o)
		{
			return o is SecureString ss ? ToString() == ss.ToString() : Equals(o as string);
		}

		public override int GetHashCode()
		{
			string s = ToString();
			return s == null ? 0 : s.GetHashCode();
		}
	}
}
