// Storage areas for bririlin.unity.io.Storage: 1 is the save folder, 3 the resource folder (shipped data).
namespace bririlin.common.io.intf
{
	public static class StorageDefines
	{
		public const int EXT_RESOURCE = 3;
	}
}
