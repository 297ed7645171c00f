// A save record: arrays of ints, longs, strings, byte blocks and nested properties.
// new Property(pros, ints, lngs, strs, bins) starts from copies of the default tables; Load(bytes) overwrites
// them from a record written by ToByteArray (arrays grow when the record holds more entries than the defaults,
// entries the record lacks keep their defaults). Record format (big-endian, see StreamUtil):
//   int n, n ints | int n, n longs | int n, n strings | int n, n blocks (bins) | int n, n blocks (pros,
//   each the nested property's ToByteArray); a null string/block/property is kept as null.
using java.io;

namespace bririlin.unity.util
{
	public class Property
	{
		public Property[] pros;
		public int[] ints;
		public long[] lngs;
		public string[] strs;
		public byte[][] bins;

		public Property(Property[] p, int[] i, long[] l, string[] s, byte[][] b)
		{
			pros = new Property[p == null ? 0 : p.Length];
			for(int k = 0; k < pros.Length; ++k) {
				pros[k] = p[k] == null ? null : p[k].Copy();
			}
			ints = i == null ? new int[0] : (int[])i.Clone();
			lngs = l == null ? new long[0] : (long[])l.Clone();
			strs = s == null ? new string[0] : (string[])s.Clone();
			bins = new byte[b == null ? 0 : b.Length][];
			for(int k = 0; k < bins.Length; ++k) {
				bins[k] = b[k] == null ? null : (byte[])b[k].Clone();
			}
		}

		// A deep copy of the same class.
		protected Property Copy()
		{
			Property c = (Property)MemberwiseClone();
			c.pros = new Property[pros.Length];
			for(int k = 0; k < pros.Length; ++k) {
				c.pros[k] = pros[k] == null ? null : pros[k].Copy();
			}
			c.ints = (int[])ints.Clone();
			c.lngs = (long[])lngs.Clone();
			c.strs = (string[])strs.Clone();
			c.bins = new byte[bins.Length][];
			for(int k = 0; k < bins.Length; ++k) {
				c.bins[k] = bins[k] == null ? null : (byte[])bins[k].Clone();
			}
			return c;
		}

		public virtual byte[] ToByteArray()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, ints.Length);
			foreach(int v in ints) {
				StreamUtil.WriteInt(os, v);
			}
			StreamUtil.WriteInt(os, lngs.Length);
			foreach(long v in lngs) {
				StreamUtil.WriteLong(os, v);
			}
			StreamUtil.WriteInt(os, strs.Length);
			foreach(string v in strs) {
				StreamUtil.WriteString(os, v);
			}
			StreamUtil.WriteInt(os, bins.Length);
			foreach(byte[] v in bins) {
				StreamUtil.Write(os, v, true);
			}
			StreamUtil.WriteInt(os, pros.Length);
			foreach(Property v in pros) {
				StreamUtil.Write(os, v == null ? null : v.ToByteArray(), true);
			}
			return os.ToByteArray();
		}

		// Throws on null, empty or broken data (EndOfStreamException), leaving what was read so far.
		public virtual void Load(byte[] data)
		{
			if(data == null) {
				throw new System.IO.EndOfStreamException("no data");
			}
			ByteArrayInputStream @is = new ByteArrayInputStream(data);
			int n = Count(@is);
			if(n > ints.Length) {
				System.Array.Resize(ref ints, n);
			}
			for(int k = 0; k < n; ++k) {
				ints[k] = StreamUtil.ReadInt(@is);
			}
			n = Count(@is);
			if(n > lngs.Length) {
				System.Array.Resize(ref lngs, n);
			}
			for(int k = 0; k < n; ++k) {
				lngs[k] = StreamUtil.ReadLong(@is);
			}
			n = Count(@is);
			if(n > strs.Length) {
				System.Array.Resize(ref strs, n);
			}
			for(int k = 0; k < n; ++k) {
				strs[k] = StreamUtil.ReadString(@is);
			}
			n = Count(@is);
			if(n > bins.Length) {
				System.Array.Resize(ref bins, n);
			}
			for(int k = 0; k < n; ++k) {
				bins[k] = StreamUtil.Read(@is, true);
			}
			n = Count(@is);
			if(n > pros.Length) {
				System.Array.Resize(ref pros, n);
			}
			for(int k = 0; k < n; ++k) {
				byte[] b = StreamUtil.Read(@is, true);
				if(b == null) {
					pros[k] = null;
				} else {
					if(pros[k] == null) {
						pros[k] = new Property(null, null, null, null, null);
					}
					pros[k].Load(b);
				}
			}
		}

		private static int Count(InputStream @is)
		{
			int n = StreamUtil.ReadInt(@is);
			if(n < 0 || n > @is.Available()) {
				throw new System.IO.IOException("broken property data");
			}
			return n;
		}
	}
}
