// java.loader.translate.Translate: only named by a `using Translate = java.loader.translate.Translate;` alias; no member is used.
namespace java.loader.translate
{
	public class Translate
	{
	}
}
