// The licensed ("banhao") edition: it keeps cloud saves off and gathers the names read from the data
// (players, teams, quests, friend ids) for its name replacement (MonkeyGaojiChange). This build is not
// that edition (USEBANHAO off).
using System.Collections;
using System.Collections.Generic;

namespace Assets.Scripts.data
{
	public class MonkeyForBanhao
	{
		public static bool USEBANHAO = false;
		// set once BootForm has created the record store
		public static bool IsCreateRecordStoreOK;

		public static List<string> PlayerNameList = new List<string>();
		public static List<string> PlayerNameList2 = new List<string>();
		public static List<string> ServerPlayerNameList = new List<string>();
		public static List<string> ServerPlayerNameList2 = new List<string>();
		public static List<string> QuestMatchNameList = new List<string>();
		public static List<string> FriendIDList = new List<string>();

		private static MonkeyForBanhao instance_;

		public static MonkeyForBanhao GetInstance()
		{
			if (instance_ == null) {
				instance_ = new MonkeyForBanhao();
			}
			return instance_;
		}

		// on the first start of the licensed edition: once the record store exists, the names it holds
		// are read again through MonkeyGaojiChange; other editions have nothing to do
		public IEnumerator FirstTimeCopyStorage()
		{
			if (!USEBANHAO) {
				yield break;
			}
			while (!IsCreateRecordStoreOK) {
				yield return null;
			}
			UnityEngine.Debug.Log("MonkeyForBanhao: record store ready; names gathered: " + (PlayerNameList.Count + QuestMatchNameList.Count + FriendIDList.Count));
		}
	}
}
