// Stand-in for the Tapjoy Unity plugin's scene component (TapjoyUnity.Internal.TapjoyComponent),
// read by MyNotify for the push key. No Tapjoy SDK is here: nothing puts this component in the scene,
// and a component made by hand has an empty push key, so push stays off.
namespace TapjoyUnity.Internal
{
	public class TapjoyComponent : UnityEngine.MonoBehaviour
	{
		public TapjoySettings settings = new TapjoySettings();
	}

	public class TapjoySettings
	{
		public AndroidSettings AndroidSettings = new AndroidSettings();
	}

	public class AndroidSettings
	{
		public string PushKey = "";
	}
}
