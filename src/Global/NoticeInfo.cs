// A bulletin shown before login (from the login server or the game-options answer).
public class NoticeInfo
{
	public enum ELinkType
	{
		NoLink = 0,
		WebLink = 1,
		GameLink = 2,
	}

	public string title = string.Empty;
	public string content = string.Empty;
	public string strLink = string.Empty;
	public ELinkType eType = ELinkType.NoLink;
}
