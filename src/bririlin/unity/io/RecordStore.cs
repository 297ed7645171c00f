// Numbered record stores kept as files.
// Conventions:
// - Record r of store s is the file <save>/rs<s>/<r>.dat, <save> being the save folder
//   (UnityEngine.Application.persistentDataPath: the GAME_SAVE_DIR setting, default ./save).
// - A record that is not in the save folder is read from the resource folder (see Storage):
//   <res>/rs<s>/<r>.dat. Store 1 holds the game's read-only resources this way (1 res_com1, 2 map jar,
//   3 event, 4 res_com2, 5 mapchip_wmap, 6 mapchip, 7 map objects, 8 common-data jar, 10 mapchip_main,
//   11 human2, 12 human head, 15 friend); store 0 holds the saves (0 system save, 1+slot game saves).
// - Reading a missing record gives null. Writing creates the folder and the record as needed, through a
//   temporary file (a failed write keeps the old record).
// - AddRecord(size) appends an empty record (size is only the space the device reserved for it).
// - GetNumRecords() is the highest record number present (save or resource folder) plus one.
// - RECORDSTORE.FILE is the resource store 1 and RECORDSTORE.BACKCOM its map jar (record 2, *.gmap).
using System.IO;

namespace bririlin.unity.io
{
	public class RecordStore
	{
		public enum RECORDSTORE
		{
			FILE = 1,
			BACKCOM = 2,
		}

		private static RecordStoreListener listener_;
		private readonly int store_;
		private bool closed_;

		private RecordStore(int store)
		{
			store_ = store;
		}

		// Makes the save store (0).
		public static void CreateRecordStore()
		{
			Directory.CreateDirectory(StoreDir(Storage.GetSaveDir(), 0));
		}

		public static RecordStore OpenRecordStore(int store)
		{
			return new RecordStore(store);
		}

		public static void SetListener(RecordStoreListener listener)
		{
			listener_ = listener;
		}

		public static byte[] ReadRecord(int store, int record)
		{
			string path = RecordPath(Storage.GetSaveDir(), store, record);
			if(File.Exists(path)) {
				return File.ReadAllBytes(path);
			}
			string res = Storage.GetResourceDir();
			if(res != null) {
				path = RecordPath(res, store, record);
				if(File.Exists(path)) {
					return File.ReadAllBytes(path);
				}
			}
			return null;
		}

		public static void WriteRecord(int store, int record, byte[] data)
		{
			string path = RecordPath(Storage.GetSaveDir(), store, record);
			try {
				Storage.WriteFile(path, data ?? new byte[0]);
			} catch(System.Exception e) {
				RecordStoreListener l = listener_;
				if(l == null || !l.OnWriteRecordError(new java.io.DataOutputStream(new RetryStream(path, data)), e)) {
					throw;
				}
			}
		}

		public byte[] ReadRecord(int record)
		{
			CheckOpen();
			return ReadRecord(store_, record);
		}

		public void WriteRecord(int record, byte[] data)
		{
			CheckOpen();
			WriteRecord(store_, record, data);
		}

		public void AddRecord(int size)
		{
			CheckOpen();
			WriteRecord(store_, GetNumRecords(), new byte[0]);
		}

		public int GetNumRecords()
		{
			CheckOpen();
			int n = Count(Storage.GetSaveDir());
			string res = Storage.GetResourceDir();
			return res == null ? n : System.Math.Max(n, Count(res));
		}

		public void CloseRecordStore()
		{
			closed_ = true;
		}

		private int Count(string root)
		{
			int n = 0;
			string dir = StoreDir(root, store_);
			if(Directory.Exists(dir)) {
				foreach(string f in Directory.GetFiles(dir, "*.dat")) {
					int r;
					if(int.TryParse(Path.GetFileNameWithoutExtension(f), out r) && r >= n) {
						n = r + 1;
					}
				}
			}
			return n;
		}

		private void CheckOpen()
		{
			if(closed_) {
				throw new IOException("record store " + store_ + " is closed");
			}
		}

		private static string StoreDir(string root, int store)
		{
			return Path.Combine(root, "rs" + store);
		}

		private static string RecordPath(string root, int store, int record)
		{
			return Path.Combine(StoreDir(root, store), record + ".dat");
		}

		// Given to the listener: Flush() tries the failed write again.
		private class RetryStream : java.io.OutputStream
		{
			private readonly string path_;
			private readonly byte[] data_;

			internal RetryStream(string path, byte[] data)
			{
				path_ = path;
				data_ = data ?? new byte[0];
			}

			public override void Write(int b)
			{
				throw new IOException("not writable");
			}

			public override void Flush()
			{
				Storage.WriteFile(path_, data_);
			}
		}
	}
}
