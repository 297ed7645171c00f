// ext.util.ExInt/ExLong/ExByte: values kept masked in memory (like SecureInt), so a memory scan does not find them.
namespace ext.util
{
	public class ExInt
	{
		private int key_;
		private int value_;

		public ExInt() : this(0)
		{
		}

		public ExInt(int value)
		{
			key_ = Lib.NextKey();
			Set(value);
		}

		public int Get()
		{
			return value_ ^ key_;
		}

		public void Set(int value)
		{
			value_ = value ^ key_;
		}

		public override string ToString()
		{
			return Get().ToString();
		}
	}

	public class ExLong
	{
		private long key_;
		private long value_;

		public ExLong() : this(0L)
		{
		}

		public ExLong(long value)
		{
			key_ = ((long)Lib.NextKey() << 32) ^ (uint)Lib.NextKey();
			Set(value);
		}

		public long Get()
		{
			return value_ ^ key_;
		}

		public void Set(long value)
		{
			value_ = value ^ key_;
		}

		public override string ToString()
		{
			return Get().ToString();
		}
	}

	public class ExByte
	{
		private int key_;
		private int value_;

		public ExByte() : this((sbyte)0)
		{
		}

		public ExByte(sbyte value)
		{
			key_ = Lib.NextKey();
			Set(value);
		}

		public ExByte(int value) : this((sbyte)value)
		{
		}

		public sbyte Get()
		{
			return (sbyte)(value_ ^ key_);
		}

		public void Set(sbyte value)
		{
			value_ = value ^ key_;
		}

		public override string ToString()
		{
			return Get().ToString();
		}
	}
}
