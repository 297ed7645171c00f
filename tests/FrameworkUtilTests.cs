// The framework's storage layer: save records (Property), record stores on disk, string splitting, stream byte order.
using System;
using System.IO;
using bririlin.unity.io;
using bririlin.unity.util;
using Xunit;

namespace Game.Tests
{
	public class FrameworkUtilTests
	{
		private static Property NewSave()
		{
			Property child = new Property(null, new int[] { 7 }, null, null, null);
			return new Property(new Property[] { child }, new int[] { 1, 2, 3 }, new long[] { 10L },
				new string[] { "a", null }, new byte[2][]);
		}

		[Fact]
		public void PropertyComesBackFromItsBytes()
		{
			Property p = NewSave();
			p.ints[2] = -5;
			p.lngs[0] = long.MaxValue;
			p.strs[1] = "クラブ";
			p.bins[0] = new byte[] { 9, 8 };
			p.pros[0].ints = new int[] { 4, 5, 6 };

			Property q = NewSave();
			q.Load(p.ToByteArray());
			Assert.Equal(new int[] { 1, 2, -5 }, q.ints);
			Assert.Equal(long.MaxValue, q.lngs[0]);
			Assert.Equal(new string[] { "a", "クラブ" }, q.strs);
			Assert.Equal(new byte[] { 9, 8 }, q.bins[0]);
			Assert.Null(q.bins[1]);
			Assert.Equal(new int[] { 4, 5, 6 }, q.pros[0].ints);
			Assert.Equal(7, NewSave().pros[0].ints[0]);	// the default tables are copied, not shared

			// a record with fewer entries keeps the defaults of the rest; a damaged one is refused
			Property small = new Property(null, new int[] { 42 }, null, null, null);
			Property r = NewSave();
			r.Load(small.ToByteArray());
			Assert.Equal(new int[] { 42, 2, 3 }, r.ints);
			Assert.Equal("a", r.strs[0]);
			Assert.ThrowsAny<IOException>(() => NewSave().Load(new byte[] { 0, 0, 0, 9 }));

			SecureProperty s = new SecureProperty(new SecureProperty[0], new int[] { 1 }, null, null, new byte[1][]);
			s.bins[0] = new byte[] { 1, 2, 3 };
			byte[] data = s.ToByteArray();
			SecureProperty t = new SecureProperty(new SecureProperty[0], new int[] { 1 }, null, null, new byte[1][]);
			t.Load(data);
			Assert.Equal(new byte[] { 1, 2, 3 }, t.bins[0]);
			data[5] ^= 1;
			Assert.ThrowsAny<IOException>(() => t.Load(data));
		}

		[Fact]
		public void RecordStoreKeepsRecordsInTheSaveFolder()
		{
			string root = Path.Combine(Path.GetTempPath(), "rs-test-" + Guid.NewGuid().ToString("N"));
			string oldSave = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			string oldRes = Environment.GetEnvironmentVariable("GAME_RES_DIR");
			try {
				Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Path.Combine(root, "save"));
				Environment.SetEnvironmentVariable("GAME_RES_DIR", Path.Combine(root, "res"));
				Directory.CreateDirectory(Path.Combine(root, "res", "rs1"));
				File.WriteAllBytes(Path.Combine(root, "res", "rs1", "8.dat"), new byte[] { 80 });

				RecordStore.CreateRecordStore();
				RecordStore rs = RecordStore.OpenRecordStore(0);
				rs.AddRecord(23552);
				rs.AddRecord(153600);
				Assert.Equal(2, rs.GetNumRecords());
				Assert.Empty(rs.ReadRecord(1));
				rs.WriteRecord(1, new byte[] { 1, 2, 3 });
				rs.CloseRecordStore();
				Assert.ThrowsAny<IOException>(() => rs.ReadRecord(1));

				RecordStore again = RecordStore.OpenRecordStore(0);
				Assert.Equal(new byte[] { 1, 2, 3 }, again.ReadRecord(1));
				again.CloseRecordStore();
				RecordStore.WriteRecord(0, 0, new byte[] { 4 });
				Assert.Equal(new byte[] { 4 }, RecordStore.ReadRecord(0, 0));
				Assert.Null(RecordStore.ReadRecord(0, 5));

				// store 1: shipped records come from the resource folder until the save folder has its own
				Assert.Equal(new byte[] { 80 }, RecordStore.ReadRecord(1, 8));
				RecordStore.WriteRecord(1, 8, new byte[] { 81 });
				Assert.Equal(new byte[] { 81 }, RecordStore.ReadRecord(1, 8));
				Assert.True(File.Exists(Path.Combine(root, "save", "rs0", "1.dat")));
			} finally {
				Environment.SetEnvironmentVariable("GAME_SAVE_DIR", oldSave);
				Environment.SetEnvironmentVariable("GAME_RES_DIR", oldRes);
				Directory.Delete(root, true);
			}
		}

		[Theory]
		[InlineData("a\tb\tc", "\t", "a|b|c")]
		[InlineData("a\t\tc", "\t", "a||c")]			// empty fields keep their place
		[InlineData("a|b|", "|", "a|b")]				// a trailing separator adds nothing
		[InlineData("x\r\ny\r\n", "\n", "x|y")]			// CRLF lines
		[InlineData("", "&", "")]
		[InlineData("1,2&3", "&", "1,2|3")]
		public void SplitKeepsFieldsInPlace(string src, string sep, string expected)
		{
			Assert.Equal(expected, string.Join("|", StringUtil.Split(src, sep)));
		}

		[Fact]
		public void SplitVariantsAndPlaceholders()
		{
			Assert.Equal(new string[] { "key", "" }, StringUtil.Split("key\t", "\t", false, false, false));
			Assert.Equal(new string[] { "a", "b" }, StringUtil.Split("a,,b", ",", false, true, false));
			Assert.Empty(StringUtil.Split(null, ","));
			Assert.Equal(new int[] { 3, -1, 20 }, StringUtil.SplitIntegers("3&-1&20", "&"));
			Assert.Empty(StringUtil.SplitIntegers("", "&"));
			Assert.Equal("A<br>B", StringUtil.Replace("A\nB", "\n", "<br>"));
			Assert.Equal("田中さんに10", StringUtil.Replace("<0>さんに<1>", "田中\t10"));
		}

		[Fact]
		public void StreamUtilWritesBigEndian()
		{
			java.io.ByteArrayOutputStream os = new java.io.ByteArrayOutputStream();
			StreamUtil.WriteInt(os, 0x01020304);
			StreamUtil.WriteShort(os, -2);
			StreamUtil.WriteLong(os, 0x0102030405060708L);
			StreamUtil.WriteByte(os, -1);
			byte[] b = os.ToByteArray();
			Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFE, 1, 2, 3, 4, 5, 6, 7, 8, 0xFF }, b);

			java.io.ByteArrayInputStream @is = new java.io.ByteArrayInputStream(b);
			Assert.Equal(0x01020304, StreamUtil.ReadInt(@is));
			Assert.Equal(-2, StreamUtil.ReadShort(@is));
			Assert.Equal(0x0102030405060708L, StreamUtil.ReadLong(@is));
			Assert.Equal(-1, StreamUtil.ReadByte(@is));
			Assert.Throws<EndOfStreamException>(() => StreamUtil.ReadInt(@is));

			os = new java.io.ByteArrayOutputStream();
			StreamUtil.WriteString(os, "選手");
			StreamUtil.WriteString(os, null);
			StreamUtil.Write(os, new byte[] { 5, 6 }, true);
			StreamUtil.WriteFloat(os, 1.5f);
			@is = new java.io.ByteArrayInputStream(os.ToByteArray());
			Assert.Equal("選手", StreamUtil.ReadString(@is));
			Assert.Null(StreamUtil.ReadString(@is));
			Assert.Equal(new byte[] { 5, 6 }, StreamUtil.Read(@is, true));
			Assert.Equal(1.5f, StreamUtil.ReadFloat(@is));
		}
	}
}
