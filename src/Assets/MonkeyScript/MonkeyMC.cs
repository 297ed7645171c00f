// Save upload by patches: the last save the server holds (system and game data), and the difference of
// a new save against it in blocks: changed blocks, bytes appended at the end, bytes cut from the end.
using System.Collections.Generic;

namespace Assets.MonkeyScript
{
	public static class MonkeyMC
	{
		public const int BLOCK = 64;

		public class PatchNode
		{
			public int index;
			// the new bytes at index (changed or appended); for a cut, null and length = bytes removed from index on
			public byte[] data;
			public int length;

			public PatchNode(int index, byte[] data, int length)
			{
				this.index = index;
				this.data = data;
				this.length = length;
			}
		}

		// a part of the game save patched on its own, at LastIndex in the whole save
		public class BinPatchNode
		{
			public bool isOK;
			public int LastIndex;
			public List<PatchNode> PatchNodeList = new List<PatchNode>();
			public List<PatchNode> ExtNodeList = new List<PatchNode>();
			public List<PatchNode> RemoveNodeList = new List<PatchNode>();
		}

		public static byte[] LastSystemData;
		public static byte[] LastGameData;
		public static byte[] B_GamePatchLastData;
		public static BinPatchNode[] GameUpdateDataBinNode = new BinPatchNode[0];
		public static int I_GameStartIndex;
		public static int I_GameEndIndex;
		public static int I_GameLastStartIndex;
		public static int I_GameLastEndIndex;

		// a game-data upload waits for the server's answer
		public static bool B_GameUpdateWaiting;
		public static float F_GameUpdateWaitTime;
		public static float F_GameUpdateWaitLimitTime = 30f;

		// the patches that turn oldData (null: nothing yet) into newData; false if there is no new data
		public static bool DoPatchFile(byte[] oldData, byte[] newData, List<PatchNode> changed, List<PatchNode> appended, List<PatchNode> removed)
		{
			if (newData == null) {
				return false;
			}
			byte[] old = oldData ?? new byte[0];
			int common = System.Math.Min(old.Length, newData.Length);
			for (int i = 0; i < common; i += BLOCK) {
				int n = System.Math.Min(BLOCK, common - i);
				for (int k = 0; k < n; k++) {
					if (old[i + k] != newData[i + k]) {
						byte[] d = new byte[n];
						System.Array.Copy(newData, i, d, 0, n);
						changed.Add(new PatchNode(i, d, n));
						break;
					}
				}
			}
			if (newData.Length > old.Length) {
				int n = newData.Length - old.Length;
				byte[] d = new byte[n];
				System.Array.Copy(newData, old.Length, d, 0, n);
				appended.Add(new PatchNode(old.Length, d, n));
			} else if (newData.Length < old.Length) {
				removed.Add(new PatchNode(newData.Length, null, old.Length - newData.Length));
			}
			return true;
		}

		public static byte[] ApplyPatch(byte[] oldData, List<PatchNode> changed, List<PatchNode> appended, List<PatchNode> removed)
		{
			List<byte> b = new List<byte>(oldData ?? new byte[0]);
			foreach (PatchNode p in removed) {
				if (p.index >= 0 && p.index <= b.Count) {
					b.RemoveRange(p.index, System.Math.Min(p.length, b.Count - p.index));
				}
			}
			foreach (PatchNode p in appended) {
				if (p.index > b.Count) {
					return null;
				}
				b.InsertRange(p.index, p.data);
			}
			foreach (PatchNode p in changed) {
				if (p.index + p.data.Length > b.Count) {
					return null;
				}
				for (int k = 0; k < p.data.Length; k++) {
					b[p.index + k] = p.data[k];
				}
			}
			return b.ToArray();
		}

		// true if the patches really turn oldData into newData
		public static bool DoCheckFile(byte[] oldData, byte[] newData, List<PatchNode> changed, List<PatchNode> appended, List<PatchNode> removed)
		{
			byte[] r = ApplyPatch(oldData, changed, appended, removed);
			if (r == null || newData == null || r.Length != newData.Length) {
				return false;
			}
			for (int i = 0; i < r.Length; i++) {
				if (r[i] != newData[i]) {
					return false;
				}
			}
			return true;
		}
	}
}
