// Stand-in for UnityEngine.QualitySettings: the render quality settings. Nothing is rendered here;
// the value is kept for whoever reads it (0 = no vertical sync, as Main sets it).
namespace UnityEngine
{
	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}
}
