// java.io.File: only named by a `using File = java.io.File;` alias; nothing in the game uses a member of it.
namespace java.io
{
	public class File
	{
	}
}
