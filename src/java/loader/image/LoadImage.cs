// java.loader.image.LoadImage: only named by a `using LoadImage = java.loader.image.LoadImage;` alias; no member is used.
namespace java.loader.image
{
	public class LoadImage
	{
	}
}
