// The form stack: GetForm(0) is the bottom (current) form, the last one the top form.
// Each frame Canvas.Execute calls OnUpdate (the top form's Init once, then its Update) and
// the application's OnDraw calls OnDraw (every form's Draw, bottom-up). The stack may be
// changed from other threads (loading threads push and pop forms); an emptied stack ends the game.
using System.Collections.Generic;
using System.Threading;
using bririlin.unity.ui;

namespace bririlin.unity.form
{
	public class FormManagerBase
	{
		internal static FormBase drawingForm_;		// the form whose Draw is running (touch areas belong to it)
		private readonly List<FormBase> forms_ = new List<FormBase>();
		private bool started_;
		private bool drawing_;
		private int drawRequest_;
		private int drawnRequest_;

		protected FormManagerBase()
		{
		}

		public void SetTargetFps(int fps)
		{
			Canvas.GetInstance().SetTargetFps(fps);
		}

		// the frame rate the engine runs at
		public int GetFps()
		{
			return (int) (1f / UnityEngine.Time.deltaTime + 0.5f);
		}

		public int GetFormsNum()
		{
			lock (forms_) {
				return forms_.Count;
			}
		}

		public FormBase GetForm(int index)
		{
			lock (forms_) {
				return index >= 0 && index < forms_.Count ? forms_[index] : null;
			}
		}

		public FormBase GetTopForm()
		{
			lock (forms_) {
				return forms_.Count > 0 ? forms_[forms_.Count - 1] : null;
			}
		}

		public FormBase GetCurrentForm()
		{
			return GetForm(0);
		}

		public bool Push(FormBase form)
		{
			lock (forms_) {
				if (form == null || forms_.Contains(form)) {
					return false;
				}
				Enter(form);
				forms_.Add(form);
			}
			return true;
		}

		// takes off the top form
		public bool Pop()
		{
			return Pop(GetTopForm());
		}

		// takes off this form (wherever it lies); the form it uncovers resumes
		public bool Pop(FormBase form)
		{
			bool top;
			lock (forms_) {
				int i = forms_.IndexOf(form);
				if (i < 0) {
					return false;
				}
				top = i == forms_.Count - 1;
				forms_.RemoveAt(i);
			}
			Leave(form);
			if (top) {
				FormBase next = GetTopForm();
				if (next != null && next.inited_) {
					next.Resume();
				}
			}
			return true;
		}

		// makes form the only form; with reinit false a form already on the stack stays as it is
		// (no Finish, no new Init) and resumes, else every form leaves and form starts afresh.
		// Kept with it: forms still waiting their turn under the running top form that asks for the
		// change (pushed before it and never shown, e.g. the item a released player leaves behind,
		// SubForm 25 then 113); they show over form in their order
		public bool ChangeCurrentForm(FormBase form, bool reinit = false)
		{
			if (form == null) {
				return false;
			}
			bool keep;
			List<FormBase> gone = new List<FormBase>();
			List<FormBase> queued = new List<FormBase>();
			lock (forms_) {
				keep = !reinit && forms_.Contains(form);
				int at = forms_.IndexOf(form);
				int running = forms_.Count - 1;
				while (running > at && !forms_[running].inited_) {
					running--;
				}
				for (int i = forms_.Count - 1; i >= 0; i--) {
					if (keep && i > at && i < running && !forms_[i].inited_) {
						queued.Insert(0, forms_[i]);
					} else if (!keep || forms_[i] != form) {
						gone.Add(forms_[i]);
					}
				}
				forms_.Clear();
				forms_.Add(form);
				forms_.AddRange(queued);
			}
			foreach (FormBase f in gone) {
				Leave(f);
			}
			if (!keep) {
				Enter(form);
			}
			if (keep && form.inited_ && queued.Count == 0) {
				form.Resume();
			}
			return true;
		}

		public bool RemoveAllForms()
		{
			List<FormBase> gone;
			lock (forms_) {
				gone = new List<FormBase>(forms_);
				forms_.Clear();
			}
			gone.Reverse();
			foreach (FormBase f in gone) {
				Leave(f);
			}
			return true;
		}

		private void Enter(FormBase form)
		{
			form.manager_ = this;
			form.lastManager_ = this;
			form.inited_ = false;
			started_ = true;
		}

		private void Leave(FormBase form)
		{
			bool inited = form.inited_;
			form.manager_ = null;
			form.inited_ = false;
			if (inited) {
				form.Finish();
			}
		}

		// one frame's update: the top form's Init (once), then its Update; an empty stack ends the game
		public void OnUpdate()
		{
			if (GetFormsNum() == 0) {
				if (started_) {
					ExitGame();
				}
				return;
			}
			PreUpdate();
			FormBase top = GetTopForm();
			if (top != null) {
				if (!top.inited_) {
					top.inited_ = true;
					top.Init();
				}
				if (top.IsAlive()) {
					top.Update();
				}
			}
			Updated();
			if (GetFormsNum() == 0) {
				ExitGame();
			}
		}

		// one frame's picture: every form that has run its Init, bottom-up
		public void OnDraw()
		{
			Canvas canvas = Canvas.GetInstance();
			Graphics g = canvas.BeginDraw();
			drawing_ = true;
			int request = drawRequest_;
			try {
				PreDraw();
				FormBase[] forms;
				lock (forms_) {
					forms = forms_.ToArray();
				}
				foreach (FormBase f in forms) {
					if (!f.inited_) {
						continue;
					}
					drawingForm_ = f;
					try {
						f.Draw(g);
					} finally {
						drawingForm_ = null;
					}
				}
				Drawn();
			} finally {
				drawing_ = false;
				canvas.EndDraw(g);
			}
			lock (forms_) {
				drawnRequest_ = request;
				Monitor.PulseAll(forms_);
			}
		}

		// asks for the whole stack to be drawn (every frame draws it here); with wait, a thread
		// other than the frame loop's blocks until that picture has been drawn
		public void DrawAllForms(bool wait = false)
		{
			lock (forms_) {
				int request = ++drawRequest_;
				if (!wait || IApplication.IsUiThread()) {
					return;
				}
				while (drawnRequest_ < request && !UnityEngine.Engine.quitRequested) {
					Monitor.Wait(forms_, 100);
				}
			}
		}

		// true while the forms are being drawn into the frame's picture
		public bool IsCapturing()
		{
			return drawing_;
		}

		public void ExitGame()
		{
			RemoveAllForms();
			IApplication app = IApplication.GetCurrentApp();
			if (app != null) {
				app.Terminate();
			} else {
				UnityEngine.Engine.quitRequested = true;
			}
		}

		// the application came back to the foreground: the top form resumes
		public virtual void Resume()
		{
			FormBase top = GetTopForm();
			if (top != null && top.inited_) {
				top.Resume();
			}
		}

		protected virtual void PreUpdate()
		{
		}

		protected virtual void Updated()
		{
		}

		protected virtual void PreDraw()
		{
		}

		protected virtual void Drawn()
		{
		}
	}
}
