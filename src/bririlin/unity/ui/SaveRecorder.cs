// The base of the game's save data holder (main.AppData): it writes the game when asked
// (auto: an automatic save rather than one the player chose).
namespace bririlin.unity.ui
{
	public abstract class SaveRecorder
	{
		public abstract void OnSaveGame(bool auto);
	}
}
