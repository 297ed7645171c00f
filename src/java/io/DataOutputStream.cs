// java.io.DataOutputStream: writes numbers big-endian (Java byte order) into another stream.
namespace java.io
{
	public class DataOutputStream : OutputStream
	{
		private OutputStream out_;

		public DataOutputStream(OutputStream output)
		{
			out_ = output;
		}

		public override void Write(int b)
		{
			out_.Write(b);
		}

		public override void Write(byte[] b, int off, int len)
		{
			out_.Write(b, off, len);
		}

		public void WriteShort(int v)
		{
			out_.Write(v >> 8);
			out_.Write(v);
		}

		public void WriteInt(int v)
		{
			WriteShort(v >> 16);
			WriteShort(v);
		}

		public void WriteLong(long v)
		{
			WriteInt((int)(v >> 32));
			WriteInt((int)v);
		}

		public override void Flush()
		{
			out_.Flush();
		}

		public override void Close()
		{
			out_.Close();
		}
	}
}
