// system.panel.FormDefines: the limits of the system text-entry panel (InputPanel's default name length).
namespace system.panel
{
	public static class FormDefines
	{
		public const int MAX_NAME_LENGTH = 8;
	}
}
