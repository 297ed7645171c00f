// A mail in the player's server mailbox, with the items attached to it.
using System.Collections.Generic;

public class Mail
{
	public class MailAwardItem
	{
		public int nLogicID;
		public int nItemAmount;
	}

	public long MailID;
	public int MailType;
	public string Name = string.Empty;
	public string Text = string.Empty;
	public string Avatar = string.Empty;
	public string SendTime = string.Empty;
	public bool IsHaveItem;
	public bool IsRead;
	public List<MailAwardItem> MailItemList = new List<MailAwardItem>();

	public Mail(long mailId)
	{
		MailID = mailId;
	}
}
