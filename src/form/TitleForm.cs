// form.TitleForm (apdat_.frmTitle_): the title screen BootForm switches to when the boot finishes. A menu of
// new game, continue (when the current slot, sysSave_.ints[8], holds a save) and carry-over (a new game that
// keeps the finished game's data, when sysSave_.ints[13] > 0). New game: a fresh game's data is made, then the
// team sheet SubForm TYPE_NEWGAME2 (which opens TYPE_NEWGAME_CREATE for the original character) fills
// createPlayerSuitablePosition_/createPlayerUpParam and pops with the mode (0 hard, 1 normal); then
// AppData.NewGame makes and saves the game. Continue: AppData.LoadGame. Both end with SubForm
// TYPE_CHANGE_GAMEFORM, which switches to the club screen apdat_.frmGame_.
// Data migration (SubForm TYPE_MIGRATION, "データ引き継ぎ": send this game's data to the server, or receive another
// device's with its code): while this device's data waits to be received (sysSave_.ints[74] 0, the code in
// strs[16], refreshed by the boot's migration_state) the title shows the code and offers only to cancel it; once
// received elsewhere (1) the game can't be continued here, a new game clears the migration.
using bririlin.unity.ui;
using data;

namespace form
{
	public class TitleForm : MyFormBase
	{
		// read by AppData.NewGame and the new-game sub-screens
		public bool isContinueData_;						// the new game carries over the loaded game's data
		public int[] createPlayerUpParam = new int[6];		// points added to the original character's parameters
		public int createPlayerSuitablePosition_;			// its position: 0 GK, 1 DF, 2 MF, 3 FW
		public int setGameMode_;							// save_.ints[12]: 0 normal, 1 hard

		private const int MENU_NEW = 0;
		private const int MENU_CONTINUE = 1;
		private const int MENU_CARRYOVER = 2;
		private const int MENU_MIGRATION = 3;
		private const int MENU_MIGRATION_CANCEL = 4;
		private static readonly string[] MENU_STR = { "はじめから", "つづきから", "引き継いではじめる", "データ引き継ぎ", "移行をキャンセル" };
		private const int TOUCH_MENU = 0x20000;
		private const int KEY_UP = 1 << 17;
		private const int KEY_DOWN = 1 << 19;
		private const int KEY_SELECT = 1 << 20;

		private int[] menu_;
		private int select_;
		private SubForm dialog_;		// overwrite question, or a message
		private SubForm newGame_;		// the team sheet (TYPE_NEWGAME2)

		public TitleForm() : base(3)
		{
		}

		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			SetSoftLabel("", "");
			dialog_ = null;
			newGame_ = null;
			select_ = 0;
			MakeMenu();
			return true;
		}

		private int Slot()
		{
			return apdat_.sysSave_.ints[8];
		}

		// 0 this device's data waits to be received, 1 it was received elsewhere, -1 no migration
		private int Migration()
		{
			return java.lang.StringEx.Length(apdat_.sysSave_.strs[16]) > 0 ? apdat_.sysSave_.ints[74] : -1;
		}

		private void MakeMenu()
		{
			bool exist = apdat_.ExistSaveData(Slot()) && Migration() != 1;
			bool carry = exist && apdat_.sysSave_.ints[13] > 0;
			menu_ = exist ? (carry ? new int[] { MENU_NEW, MENU_CONTINUE, MENU_CARRYOVER, MENU_MIGRATION } : new int[] { MENU_NEW, MENU_CONTINUE, MENU_MIGRATION }) : new int[] { MENU_NEW, MENU_MIGRATION };
			if (Migration() == 0) {
				menu_ = new int[] { MENU_MIGRATION_CANCEL };
			}
			select_ = exist && Migration() != 0 ? 1 : 0;
		}

		// back from the migration screen or its cancel (FormManager.ChangeCurrentForm keeps this form): the
		// migration may have changed what the menu offers
		public override bool Resume()
		{
			base.Resume();
			if (dialog_ == null && newGame_ == null) {
				MakeMenu();
			}
			return true;
		}

		public override bool Update()
		{
			base.Update();
			if (dialog_ != null) {
				if (dialog_.IsAlive()) {
					return true;
				}
				int ret = dialog_.result_;
				dialog_ = null;
				if (ret == 0 && menu_[select_] == MENU_NEW) {
					return StartNewGame(false);
				}
				return true;
			}
			if (newGame_ != null) {
				if (newGame_.IsAlive()) {
					return true;
				}
				int ret = newGame_.result_;
				newGame_ = null;
				return ret < 0 ? true : EndNewGame(ret);
			}
			if (canvas_.CheckKeyRepeat(KEY_UP)) {
				select_ = (select_ - 1 + menu_.Length) % menu_.Length;
			}
			if (canvas_.CheckKeyRepeat(KEY_DOWN)) {
				select_ = (select_ + 1) % menu_.Length;
			}
			if (!canvas_.CheckKeyPulse(KEY_SELECT)) {
				return true;
			}
			switch (menu_[select_]) {
			case MENU_NEW:
				if (apdat_.ExistSaveData(Slot())) {
					dialog_ = SubForm.MakeDialog(LT("今のセーブデータは消えます<br>はじめからにしますか"), SubForm.BUTTONSTR_HAI_IIE, 1);
					return Push(dialog_);
				}
				return StartNewGame(false);
			case MENU_MIGRATION:
				return Push(new SubForm(SubForm.TYPE_MIGRATION));
			case MENU_MIGRATION_CANCEL:
				SubForm.Proc_cancelMigration();
				return true;
			case MENU_CONTINUE:
				if (!apdat_.LoadGame(Slot())) {
					return Push(dialog_ = SubForm.MakeDialog(LT("セーブデータを<br>読み込めませんでした")));
				}
				return udat_.savePlace_ == 1 ? ToSoccerForm() : ToGameForm();
			default:
				if (!apdat_.LoadGame(Slot())) {
					return Push(dialog_ = SubForm.MakeDialog(LT("セーブデータを<br>読み込めませんでした")));
				}
				return StartNewGame(true);
			}
		}

		// a fresh game's data for the team sheet to show and edit; the save is written only by EndNewGame
		private bool StartNewGame(bool carry)
		{
			GameDefines.LoadGameFinish = false;
			isContinueData_ = carry;
			createPlayerUpParam = new int[6];
			createPlayerSuitablePosition_ = 0;
			setGameMode_ = 0;
			udat_.selectUniform_ = 0;		// the team sheet's choice, kept through AppData.NewGame
			apdat_.NewData();
			udat_.NewGame();
			newGame_ = new SubForm(SubForm.TYPE_NEWGAME2);
			return Push(newGame_);
		}

		// mode: the team sheet's result, 0 hard mode, 1 normal
		private bool EndNewGame(int mode)
		{
			setGameMode_ = mode == 0 ? 1 : 0;
			if (Migration() == 1) {
				// the old data went to another device: this device starts afresh
				apdat_.sysSave_.ints[74] = -1;
				apdat_.sysSave_.strs[16] = "";
			}
			if (!apdat_.NewGame(Slot(), apdat_.tData_[0].name_)) {
				// a banned word in the team name: back to the team sheet
				newGame_ = new SubForm(SubForm.TYPE_NEWGAME2);
				Push(newGame_);
				return Push(SubForm.MakeDialog(LT("そのチーム名は使えません")));
			}
			apdat_.SaveGame();
			return ToGameForm();
		}

		private bool ToGameForm()
		{
			GameDefines.LoadGameFinish = true;
			return Push(new SubForm(SubForm.TYPE_CHANGE_GAMEFORM));
		}

		// a save made in a match (save place 1, on the line-up): the same opponent again (SetBattleData), the match
		// set up as SoccerForm.Init does it, then SoccerForm opens on the line-up (isLoad_)
		private bool ToSoccerForm()
		{
			GameDefines.LoadGameFinish = true;
			apdat_.frmGame_.SetBattleData();
			udat_.gm_.StartSoccerMatch();
			apdat_.frmSoccer_.SetCustomerNum();
			apdat_.frmSoccer_.isLoad_ = true;
			return formMan_.ChangeCurrentForm(apdat_.frmSoccer_, true);
		}

		public override void Draw(Graphics g)
		{
			base.Draw(g);
			g.SetOrigin((view_.GetGameWidth() - 240) / 2, (view_.GetGameHeight() - 240) / 2);
			try {
				_draw(g);
			} finally {
				g.SetOrigin(0, 0);
			}
		}

		private void _draw(Graphics g)
		{
			g.SetColor(Graphics.GetColorOfRGB(40, 120, 60));
			g.FillRect(0, 0, 240, 240);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(Jp() ? "サッカークラブ物語2" : "Pocket League Story 2", 120, 60, Graphics.HCENTER);
			int y = 130;
			for (int i = 0; i < menu_.Length; i++, y += 24) {
				g.SetColor(Graphics.GetColorOfRGB(79, 79, 79));
				g.FillRect(50, y, 140, 20);
				g.SetColor(i == select_ ? Graphics.GetColorOfRGB(255, 118, 163) : Graphics.GetColorOfRGB(108, 167, 255));
				g.FillRect(51, y + 1, 138, 18);
				g.SetColor(SubForm.SC_WINDOW_WHITE);
				g.DrawString(LT(MENU_STR[menu_[i]]), 120, y + 4, Graphics.HCENTER);
				surface.GameView.AddTouch(g, 11, 50, y, 140, 20, TOUCH_MENU | i);
			}
			g.SetColor(SubForm.SC_WINDOW_WHITE);
			if (Migration() == 0) {
				g.DrawString(LT("データ移行中です"), 120, 90, Graphics.HCENTER);
				g.DrawString(LT("ﾃﾞｰﾀｺｰﾄﾞ") + " " + apdat_.sysSave_.strs[16], 120, 106, Graphics.HCENTER);
			} else if (Migration() == 1) {
				g.DrawString(LT("データは移行済みです"), 120, 90, Graphics.HCENTER);
			} else if (System.Array.IndexOf(menu_, MENU_CONTINUE) >= 0) {
				g.DrawString(apdat_.sysSave_.strs[2 + Slot()], 120, y + 4, Graphics.HCENTER);
			}
		}

		public override int GetTouchValue(int type, int index)
		{
			if ((int)(type & 0xFFFF0000L) == TOUCH_MENU) {
				return select_;
			}
			return base.GetTouchValue(type, index);
		}

		public override void SetTouchValue(int type, int value)
		{
			if ((int)(type & 0xFFFF0000L) == TOUCH_MENU) {
				select_ = value;
				return;
			}
			base.SetTouchValue(type, value);
		}
	}
}
