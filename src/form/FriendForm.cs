// form.FriendForm: the friend screens (0 register the club with the friend server and upload its team and created
// player, 1 the friend list: each application to the club is approved or refused, then the friends are listed,
// 5 send a friend request to the net-battle opponent friend_). It runs the request through friend.FriendData and
// reports the outcome; MakeErrorMsgForm builds the message box for a failed request.
using bririlin.unity.ui;

namespace form
{
	public class FriendForm : MyFormBase
	{
		public static readonly string[] TYPE_NAME = new string[] { "フレンド登録", "フレンド一覧", "フレンド申請一覧", "フレンド削除", "フレンド検索", "フレンド申請" };
		public const int TYPE_REGIST = 0;
		public const int TYPE_LIST = 1;
		public const int TYPE_APPLY = 5;

		public int type_;
		public friend.Friend friend_;
		public int value1_;			// 1: opened by an event (AppData script 58)
		private string message_;
		private SubForm dialog_;	// TYPE_LIST: 承認する / 拒否する for friend_'s application

		public FriendForm(int type) : base(10)
		{
			type_ = type;
		}

		public static SubForm MakeErrorMsgForm(string title, string message)
		{
			return SubForm.MakeDialog(title + "<br>" + message);
		}

		public override bool Update()
		{
			if (message_ == null)
			{
				friend.FriendData fd = friend.FriendData.GetInstance();
				bool ok;
				if (type_ == TYPE_APPLY)
				{
					ok = friend_ != null && fd.CgiApplyFriend(friend_.friendId_);
				}
				else if (type_ == TYPE_REGIST)
				{
					ok = fd.CgiRegistFriendData(apdat_.tData_[0].name_, 0) && fd.CgiRegistTeamData() && fd.CgiRegistCreateData();
				}
				else if (dialog_ != null)
				{
					ok = dialog_.result_ == 0 ? fd.CgiApproveFriend(friend_.friendId_) : fd.CgiRefuseFriend(friend_.friendId_);
					dialog_ = null;
				}
				else
				{
					ok = fd.RefreshFriendList();
				}
				if (ok && type_ == TYPE_LIST)
				{
					for (int i = 0; i < fd.applyList_.Size(); i++)
					{
						friend_ = (friend.Friend)fd.applyList_.ElementAt(i);
						if (friend_.state_ == 1)
						{
							dialog_ = SubForm.MakeDialog(LT("<0>さんから", friend_.name_) + "<br>" + LT("フレンド申請が届いています"), LT("承認する") + "\t" + LT("拒否する"), 0);
							return Push(dialog_);
						}
					}
				}
				if (type_ == TYPE_LIST)
				{
					fd.news_ = false;
				}
				if (!ok)
				{
					string[] msg = friend.FriendData.GetErrorMsg(TYPE_NAME[System.Math.Min(type_, TYPE_NAME.Length - 1)]);
					message_ = msg[0] + "<br>" + msg[1];
				}
				else if (type_ == TYPE_LIST)
				{
					message_ = LT(TYPE_NAME[type_]);
					for (int i = 0; i < fd.friendList_.Size(); i++)
					{
						message_ += "<br>" + ((friend.Friend)fd.friendList_.ElementAt(i)).name_;
					}
				}
				else
				{
					message_ = LT(TYPE_NAME[System.Math.Min(type_, TYPE_NAME.Length - 1)]) + LT("が完了しました");
				}
				return Push(SubForm.MakeDialog(message_));
			}
			return Pop();
		}

		public override void Draw(Graphics g)
		{
		}
	}
}
