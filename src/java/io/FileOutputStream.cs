// java.io.FileOutputStream: only named by a `using FileOutputStream = java.io.FileOutputStream;` alias; nothing in the game uses a member of it.
namespace java.io
{
	public class FileOutputStream
	{
	}
}
