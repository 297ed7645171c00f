// form.FriendForm: the friend screens (0 register the club with the friend server, 5 send a friend request to
// the net-battle opponent friend_). It runs the request through friend.FriendData and reports the outcome;
// MakeErrorMsgForm builds the message box for a failed request.
using bririlin.unity.ui;

namespace form
{
	public class FriendForm : MyFormBase
	{
		public static readonly string[] TYPE_NAME = new string[] { "フレンド登録", "フレンド一覧", "フレンド申請一覧", "フレンド削除", "フレンド検索", "フレンド申請" };
		public const int TYPE_REGIST = 0;
		public const int TYPE_APPLY = 5;

		public int type_;
		public friend.Friend friend_;
		public int value1_;			// 1: opened by an event (AppData script 58)
		private string message_;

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
					ok = fd.CgiRegistFriendData(apdat_.tData_[0].name_, 0);
				}
				else
				{
					ok = fd.RefreshFriendList();
				}
				if (!ok)
				{
					string[] msg = friend.FriendData.GetErrorMsg(TYPE_NAME[System.Math.Min(type_, TYPE_NAME.Length - 1)]);
					message_ = msg[0] + "<br>" + msg[1];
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
