// bririlin.unity.system.lobi.LobiManager: base of the game's Lobi (chat/ranking) manager.
// The Lobi service is not available here: scores are collected from the subclass but never sent.
namespace bririlin.unity.system.lobi
{
	public abstract class LobiManager
	{
		protected static LobiManager instance_;

		// {ranking number, score} pairs to report
		protected abstract long[][] GetScoreList();

		// global ranking (true) or the local one
		protected virtual bool IsGlobal()
		{
			return false;
		}
	}
}
