// Data the game reads from its streaming folder: the list of words banned in names (banword.txt in
// the resource folder, one word a line; none when the file is not there).
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class StreamingData
{
	private static StreamingData instance_;
	private readonly List<string> banWords_ = new List<string>();

	public static StreamingData GetInstance()
	{
		if (instance_ == null) {
			instance_ = new StreamingData();
		}
		return instance_;
	}

	public IEnumerator LoadBanWordData()
	{
		string path = Assets.Scripts.data.PathKit.GetStreamingPathByExt("banword", ".txt");
		banWords_.Clear();
		if (File.Exists(path)) {
			foreach (string line in File.ReadAllLines(path)) {
				string w = line.Trim();
				if (w.Length > 0) {
					banWords_.Add(w);
				}
			}
		}
		yield break;
	}

	public bool CheckIfHaveBanWord(string text)
	{
		if (string.IsNullOrEmpty(text)) {
			return false;
		}
		foreach (string w in banWords_) {
			if (text.Contains(w)) {
				return true;
			}
		}
		return false;
	}
}
