// A modal message with buttons. Show returns the button chosen: 0 (the first: OK / yes) for
// select, 1 (the second: no) for soft2. Called from a thread other than the frame loop's, Show
// blocks until the frame loop's input answers; called on the frame loop (which cannot wait for
// input it reads itself) it shows the message for this frame and returns 0.
using System.Threading;

namespace bririlin.unity.ui
{
	public class Dialog
	{
		private readonly int type_;
		private readonly string title_;
		private string text_;
		private string[] buttons_;
		private int answer_ = -1;

		public Dialog(int type, string title)
		{
			type_ = type;
			title_ = title;
		}

		public void SetText(string text)
		{
			text_ = text;
		}

		public void SetButtons(string[] buttons)
		{
			buttons_ = buttons;
		}

		public int Show()
		{
			System.Console.Error.WriteLine("[dialog] " + title_ + ": " + text_);
			Canvas canvas = Canvas.GetInstance();
			if (IApplication.IsUiThread()) {
				canvas.OpenDialog(this, false);
				return 0;
			}
			lock (this) {
				answer_ = -1;
				canvas.OpenDialog(this, true);
				while (answer_ < 0 && !UnityEngine.Engine.quitRequested) {
					Monitor.Wait(this, 100);
				}
				return answer_ < 0 ? 0 : answer_;
			}
		}

		internal int GetButtonsNum()
		{
			return buttons_ != null ? buttons_.Length : (type_ == 0 ? 1 : 2);
		}

		internal void Answer(int button)
		{
			lock (this) {
				answer_ = button;
				Monitor.PulseAll(this);
			}
		}

		// the title, the text's lines and the buttons, over the frame's picture
		internal void Draw()
		{
			int y = 80;
			UnityEngine.EngineScreen.Add("text", title_, 8, y, 0, 0, Graphics.GetColorOfRGB(255, 255, 255));
			if (text_ != null) {
				foreach (string line in text_.Replace("<br>", "\n").Split('\n')) {
					y += 16;
					UnityEngine.EngineScreen.Add("text", line, 8, y, 0, 0, Graphics.GetColorOfRGB(255, 255, 255));
				}
			}
			if (buttons_ != null) {
				y += 16;
				UnityEngine.EngineScreen.Add("text", "[" + string.Join("] [", buttons_) + "]", 8, y, 0, 0, Graphics.GetColorOfRGB(255, 255, 255));
			}
		}
	}
}
