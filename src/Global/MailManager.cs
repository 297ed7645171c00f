// The player's server mailbox (filled by NetReceiver from the game server) and the state of the last
// "take the attached items" request.
using System.Collections.Generic;

public class MailManager
{
	public class PlayerMailGoods
	{
		public int goodsID;
		public int goodsNum;
	}

	// items of the last mail taken; MailsDataGet: -1 waiting, 1 received, 2 refused
	public static List<PlayerMailGoods> MailsData = new List<PlayerMailGoods>();
	public static int MailsDataGet;
	public static long GetMailID;
	public static bool NeedCheckMail;

	public List<Mail> InBoxMailList = new List<Mail>();
	public int NewMailCount;

	// a new mail goes first, a listed one after the others; a mail already held is replaced
	public void AddInBoxMail(Mail mail, bool isNew)
	{
		int i = InBoxMailList.FindIndex(m => m.MailID == mail.MailID);
		if (i >= 0) {
			InBoxMailList[i] = mail;
		} else if (isNew) {
			InBoxMailList.Insert(0, mail);
		} else {
			InBoxMailList.Add(mail);
		}
	}

	public void RemoveInBoxMail(long mailId)
	{
		InBoxMailList.RemoveAll(m => m.MailID == mailId);
	}

	public void RemoveInBoxMail(Mail mail)
	{
		InBoxMailList.Remove(mail);
	}

	public void ClearBoxMail()
	{
		InBoxMailList.Clear();
	}
}
