// One shared instance of T, made on first use (Globals, NetReceiver, PacketManager).
public class Singleton<T> where T : class, new()
{
	private static T instance_;
	private static readonly object lock_ = new object();

	public static T Instance
	{
		get {
			if (instance_ == null) {
				lock (lock_) {
					if (instance_ == null) {
						instance_ = new T();
					}
				}
			}
			return instance_;
		}
	}
}
