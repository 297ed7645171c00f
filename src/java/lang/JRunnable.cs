// java.lang.Runnable: the body a JThread runs (forms implement it).
namespace java.lang
{
	public interface JRunnable
	{
		void Run();
	}
}
