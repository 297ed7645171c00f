// java.io.IOException: only named by `using IOException = java.io.IOException;` aliases; an I/O exception as in .NET.
namespace java.io
{
	public class IOException : System.IO.IOException
	{
	}
}
