// Told when writing a record fails: it may free memory and retry the write with dos.Flush();
// true when the record got written.
namespace bririlin.unity.io
{
	public interface RecordStoreListener
	{
		bool OnWriteRecordError(java.io.DataOutputStream dos, System.Exception err);
	}
}
