// Stand-in for UnityEngine.AndroidJavaClass: static calls into the app's native Android plugin
// (plugin.Config, plugin.Utility, plugin.WebBox). No such plugin exists here: a call reaches nothing,
// is logged, and returns the default value of its type (0, false, null). Nothing acts on it:
// in particular the licence key handed to plugin.Config.init is checked by nobody.
namespace UnityEngine
{
	public class AndroidJavaClass
	{
		private readonly string className_;

		public AndroidJavaClass(string className)
		{
			className_ = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			LogCall(methodName, args);
		}

		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			LogCall(methodName, args);
			return default(ReturnType);
		}

		private void LogCall(string methodName, object[] args)
		{
			// the arguments are not printed: one of them may be a licence key
			int n = args == null ? 0 : args.Length;
			Debug.Log("AndroidJavaClass " + className_ + "." + methodName + " (" + n + " args): no native plugin here, nothing done");
		}
	}
}
