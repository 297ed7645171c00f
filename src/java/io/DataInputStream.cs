// java.io.DataInputStream: only named by a `using DataInputStream = java.io.DataInputStream;` alias; nothing in the game uses a member of it.
namespace java.io
{
	public class DataInputStream
	{
	}
}
