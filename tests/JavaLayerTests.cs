// Rules of the java.* layer the game rests on: Java byte order in the data streams,
// Vector's Java argument order and failures, and Calendar fields (month from 0).
using java.io;
using java.util;
using Xunit;

namespace Game.Tests
{
	public class JavaLayerTests
	{
		[Fact]
		public void DataOutputStreamWritesBigEndianAndReadsBackThroughByteArrayStreams()
		{
			ByteArrayOutputStream bo = new ByteArrayOutputStream();
			DataOutputStream dos = new DataOutputStream(bo);
			dos.WriteShort(0x1234);
			dos.WriteInt(-2);
			dos.WriteLong(0x0102030405060708L);
			dos.Write(new byte[] { 9, 10, 11 }, 1, 2);
			dos.Flush();
			byte[] bytes = bo.ToByteArray();
			Assert.Equal(new byte[] { 0x12, 0x34, 0xFF, 0xFF, 0xFF, 0xFE, 1, 2, 3, 4, 5, 6, 7, 8, 10, 11 }, bytes);

			ByteArrayInputStream bi = new ByteArrayInputStream(bytes);
			Assert.Equal(16, bi.Available());
			Assert.Equal(0x12, bi.Read());
			Assert.Equal(5, bi.Skip(5));
			byte[] rest = new byte[20];
			Assert.Equal(10, bi.Read(rest, 0, rest.Length));
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 10, 11 }, rest[..10]);
			Assert.Equal(0, bi.Available());
			Assert.Equal(-1, bi.Read());
			Assert.Equal(-1, bi.Read(rest, 0, 1));
		}

		[Fact]
		public void VectorTakesObjectFirstThenIndexAndThrowsOnBadIndex()
		{
			Vector v = new Vector();
			v.AddElement("a");
			v.AddElement("c");
			v.InsertElementAt("b", 1);
			Assert.Equal(new object[] { "a", "b", "c" }, v);
			v.SetElementAt("B", 1);
			Assert.Equal("B", v.ElementAt(1));
			Assert.Equal(2, v.IndexOf("c"));
			v.RemoveElementAt(0);
			Assert.Equal("B", v.FirstElement());
			Assert.Equal(2, v.Size());

			Assert.ThrowsAny<System.Exception>(() => v.ElementAt(2));
			Assert.ThrowsAny<System.Exception>(() => v.ElementAt(-1));
			Assert.ThrowsAny<System.Exception>(() => v.SetElementAt("x", 2));
			v.RemoveAllElements();
			Assert.ThrowsAny<System.Exception>(() => v.FirstElement());
		}

		[Fact]
		public void CalendarCountsMonthsFromZeroAndSetGetRoundTrips()
		{
			JCalendar cal = JCalendar.GetInstance();
			cal.Set(2024, 1, 29, 23, 59, 58);	// 29 February 2024
			Assert.Equal(2024, cal.Get(JCalendar.YEAR));
			Assert.Equal(1, cal.Get(JCalendar.MONTH));
			Assert.Equal(29, cal.Get(JCalendar.DAY_OF_MONTH));
			Assert.Equal(23, cal.Get(JCalendar.HOUR_OF_DAY));
			Assert.Equal(59, cal.Get(JCalendar.MINUTE));
			Assert.Equal(58, cal.Get(JCalendar.SECOND));

			// the raw numbers the game passes are Java's field numbers
			Assert.Equal(new[] { 2024, 1, 29, 23, 59, 58 }, new[] { cal.Get(1), cal.Get(2), cal.Get(5), cal.Get(11), cal.Get(12), cal.Get(13) });

			// lenient like Java: month 12 is January of the next year
			cal.Set(2024, 12, 1, 0, 0, 0);
			Assert.Equal(2025, cal.Get(JCalendar.YEAR));
			Assert.Equal(0, cal.Get(JCalendar.MONTH));

			JCalendar other = JCalendar.GetInstance();
			other.SetTimeInMillis(cal.GetTimeInMillis());
			Assert.Equal(cal.Get(JCalendar.DAY_OF_MONTH), other.Get(JCalendar.DAY_OF_MONTH));
			other.SetTime(new JDate(0L));
			other.SetTimeZone(JTimeZone.GetDefault());
			Assert.Equal(0L, other.GetTimeInMillis());
		}
	}
}
