// The framework's form stack (Init, Update, Draw, Resume, Finish order) and the canvas's
// keys (pulse, held, repeat) and taps, driven through the engine stand-in's input.
using System.Collections.Generic;
using bririlin.unity.form;
using bririlin.unity.surface;
using bririlin.unity.ui;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// the canvas, the engine's input and screen are shared: tests using them run one at a time
	[Collection("Engine")]
	public class FormStackTests
	{
		class Manager : FormManagerBase
		{
		}

		class App : IApplication
		{
			public Manager fm_ = new Manager();
			public App() { Init(this); }
			public override FormManagerBase GetFormManager() { return fm_; }
		}

		class Form : FormBase
		{
			public readonly List<string> log_;
			public readonly string name_;
			public int lastKeys_;
			public Form(string name, List<string> log) : base(0) { name_ = name; log_ = log; }
			public override bool Init() { log_.Add(name_ + ".Init"); return true; }
			public override bool Update()
			{
				log_.Add(name_ + ".Update");
				lastKeys_ = Canvas.GetInstance().CheckKeyPulse(Canvas.KEY_UP) ? 1 : 0;
				return true;
			}
			public override void Draw(Graphics g)
			{
				log_.Add(name_ + ".Draw");
				GameView.AddTouch(g, 1, 10, 10, 20, 20, 0x20000 | 3);
				GameView.AddTouch(g, 2, 50, 50, 10, 10, 0x10000 | 17);
			}
			public override bool Resume() { log_.Add(name_ + ".Resume"); return true; }
			public override bool Finish() { log_.Add(name_ + ".Finish"); return true; }
		}

		[Fact]
		public void StackRunsInitUpdateDrawResumeFinishInOrder()
		{
			List<string> log = new List<string>();
			Manager fm = new Manager();
			Form a = new Form("A", log), b = new Form("B", log);
			fm.ChangeCurrentForm(a);
			fm.OnUpdate();
			fm.Push(b);
			fm.OnDraw();			// B has not run its Init: only A draws
			fm.OnUpdate();
			fm.OnDraw();
			Assert.Same(b, fm.GetTopForm());
			Assert.Same(a, fm.GetCurrentForm());
			fm.Pop();
			fm.OnUpdate();
			Assert.Equal(new[] { "A.Init", "A.Update", "A.Draw", "B.Init", "B.Update", "A.Draw", "B.Draw",
				"B.Finish", "A.Resume", "A.Update" }, log);
			log.Clear();
			fm.Push(b);
			fm.ChangeCurrentForm(a, false);		// A stays as it is; B leaves before its Init: no Finish
			Assert.Equal(new[] { "A.Resume" }, log);
			Assert.Equal(1, fm.GetFormsNum());
			Assert.False(b.IsAlive());
			log.Clear();
			fm.ChangeCurrentForm(a, true);		// A leaves and starts afresh
			fm.OnUpdate();
			Assert.Equal(new[] { "A.Finish", "A.Init", "A.Update" }, log);
		}

		[Fact]
		public void KeysPulseHoldAndRepeat()
		{
			Canvas canvas = Canvas.GetInstance();
			canvas.SetKeyRepeatInterval(3);
			EngineInput.Press(Canvas.KEY_DOWN);
			canvas.Execute();
			Assert.True(canvas.CheckKeyPulse(Canvas.KEY_DOWN) && canvas.CheckKeyState(Canvas.KEY_DOWN) && canvas.CheckKeyRepeat(Canvas.KEY_DOWN));
			List<bool> repeats = new List<bool>();
			for (int i = 0; i < 5; i++) {
				canvas.Execute();
				Assert.False(canvas.CheckKeyPulse(Canvas.KEY_DOWN));
				Assert.True(canvas.CheckKeyState(Canvas.KEY_DOWN));
				repeats.Add(canvas.CheckKeyRepeat(Canvas.KEY_DOWN));
			}
			Assert.Equal(new[] { false, false, false, true, true }, repeats);
			canvas.DecideKeyState();
			Assert.False(canvas.CheckKeyRepeat(Canvas.KEY_DOWN));
			EngineInput.Release(Canvas.KEY_DOWN);
			canvas.Execute();
			Assert.False(canvas.CheckKeyState(Canvas.KEY_DOWN));
		}

		[Fact]
		public void TapsReachTheTopFormsTouchAreas()
		{
			App app = new App();
			Canvas canvas = Canvas.GetInstance();
			canvas.SetDisplayCurrent(app);
			Form a = new Form("A", new List<string>());
			app.fm_.ChangeCurrentForm(a);
			canvas.Execute();
			app.fm_.OnDraw();
			EngineInput.Tap(55, 55);			// a key area: up is pressed for this frame
			canvas.Execute();
			Assert.Equal(1, a.lastKeys_);
			EngineInput.Tap(15, 15);			// a touch value: the form's value 0x20000 becomes 3
			canvas.Execute();
			Assert.Equal(3, a.GetTouchValue(0x20000, 3));
			Assert.Equal(0, a.lastKeys_);
		}
	}
}
