// The engine component that runs the game (main.Main derives from it; its constructor calls
// Init(this)). Each Unity Update is one frame: OnCreate the first time, the work queued with
// RunOnUiThread, OnUpdate (Main's runs Canvas.Execute: input and the forms' update), OnDraw
// (Main's runs the form manager's OnDraw), then the drawn picture is presented.
// Properties come from <res>/app.properties (key=value lines; # starts a comment).
using System.Collections.Generic;
using System.IO;
using System.Threading;
using bririlin.unity.form;
using UnityEngine;

namespace bririlin.unity.ui
{
	public abstract class IApplication : MonoBehaviour
	{
		public delegate object UIMethod();

		private static IApplication current_;
		private static int uiThread_ = -1;
		private readonly List<UIMethod> queue_ = new List<UIMethod>();
		private Dictionary<string, string> properties_;
		private int[] viewport_ = { 240, 240 };
		private int orientation_;
		private int frames_;
		private bool created_;
		private bool terminated_;

		public static IApplication GetCurrentApp()
		{
			return current_;
		}

		// the frame loop runs on the calling thread (before the first frame: the thread that made the app)
		internal static bool IsUiThread()
		{
			return uiThread_ < 0 || uiThread_ == Thread.CurrentThread.ManagedThreadId;
		}

		protected void Init(IApplication app)
		{
			current_ = app;
			uiThread_ = Thread.CurrentThread.ManagedThreadId;
		}

		public abstract FormManagerBase GetFormManager();

		private ResourceManager resource_;

		// the framework's own sprites (a button, the connecting spinner), from <res>/app.dat
		public ResourceManager GetResource()
		{
			if (resource_ == null) {
				resource_ = new ResourceManager(null, null, null, null, null, null, null);
				resource_.Load("app.dat", 3);
			}
			return resource_;
		}

		// Unity's frame callback
		protected void Update()
		{
			uiThread_ = Thread.CurrentThread.ManagedThreadId;
			if (terminated_) {
				return;
			}
			frames_++;
			if (!created_) {
				created_ = true;
				OnCreate();
			}
			RunQueued();
			if (terminated_) {
				return;
			}
			OnUpdate();
			bririlin.unity.graphics.Offscreen.RenderAll();
			OnDraw();
			Canvas.GetInstance().PresentFrame();
		}

		// Unity's pause callback: the app goes to the background and comes back
		protected void OnApplicationPause(bool paused)
		{
			if (paused) {
				OnSuspend();
			} else {
				FormManagerBase fm = GetFormManager();
				if (fm != null) {
					fm.Resume();
				}
				OnResume();
			}
		}

		protected virtual void OnCreate()
		{
		}

		protected virtual void OnUpdate()
		{
			Canvas.GetInstance().Execute();
		}

		protected virtual void OnDraw()
		{
			FormManagerBase fm = GetFormManager();
			if (fm != null) {
				fm.OnDraw();
			}
		}

		protected virtual void OnSuspend()
		{
		}

		protected virtual void OnResume()
		{
		}

		protected virtual void OnDestroy()
		{
			if (current_ == this) {
				current_ = null;
			}
		}

		// ends the application
		public void Terminate()
		{
			terminated_ = true;
			Application.Quit();
		}

		public int GetTotalFrames()
		{
			return frames_;
		}

		// ---- work for the frame loop ----

		// runs action at the next frame; with wait, blocks until it has run (at once on the frame loop)
		public bool RunOnUiThread(ThreadStart action, bool wait)
		{
			RunOnUiThread(delegate () {
				action();
				return null;
			}, wait);
			return true;
		}

		// as above; with wait, returns what method returned (or throws what it threw)
		public object RunOnUiThread(UIMethod method, bool wait)
		{
			if (wait && IsUiThread()) {
				return method();
			}
			if (!wait) {
				lock (queue_) {
					queue_.Add(method);
				}
				return null;
			}
			object result = null;
			System.Runtime.ExceptionServices.ExceptionDispatchInfo error = null;
			bool done = false;
			lock (queue_) {
				queue_.Add(delegate () {
					try {
						result = method();
					} catch (System.Exception e) {
						error = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);
					} finally {
						lock (queue_) {
							done = true;
							Monitor.PulseAll(queue_);
						}
					}
					return null;
				});
				while (!done && !terminated_ && !Engine.quitRequested) {
					Monitor.Wait(queue_, 100);
				}
			}
			error?.Throw();
			return result;
		}

		private void RunQueued()
		{
			UIMethod[] work;
			lock (queue_) {
				work = queue_.ToArray();
				queue_.Clear();
			}
			for (int i = 0; i < work.Length; i++) {
				try {
					work[i]();
				} catch {
					lock (queue_) {
						queue_.InsertRange(0, work[(i + 1)..]);		// the rest run at the next frame
					}
					throw;
				}
			}
		}

		// ---- screen ----

		// the size the game draws in (the game view's size)
		public void SetViewport(int width, int height)
		{
			viewport_ = new int[] { width, height };
		}

		public int[] GetViewport()
		{
			return new int[] { viewport_[0], viewport_[1] };
		}

		// the screen here is the viewport itself
		public int GetWidth()
		{
			return viewport_[0];
		}

		public int GetHeight()
		{
			return viewport_[1];
		}

		// percent the screen is scaled by: the screen here is the viewport, unscaled
		public float GetScaleRatio(bool pad)
		{
			return 100f;
		}

		// 0 upright, 1 on its side, -1 as the device turns
		public void SetOrientation(int orientation)
		{
			orientation_ = orientation;
		}

		public void ResetOrientation()
		{
			orientation_ = 0;
		}

		public int GetOrientation()
		{
			return orientation_;
		}

		public bool IsSide()
		{
			return orientation_ == 1;
		}

		// ---- properties ----

		public string GetProperty(string key)
		{
			if (properties_ == null) {
				properties_ = LoadProperties();
			}
			string v;
			return properties_.TryGetValue(key, out v) ? v : null;
		}

		public string GetPackageName()
		{
			return GetProperty("package");
		}

		private static Dictionary<string, string> LoadProperties()
		{
			Dictionary<string, string> map = new Dictionary<string, string>();
			string dir = bririlin.unity.io.Storage.GetResourceDir();
			string file = dir != null ? Path.Combine(dir, "app.properties") : null;
			if (file == null || !File.Exists(file)) {
				return map;
			}
			foreach (string raw in File.ReadAllLines(file)) {
				string line = raw.Trim();
				int eq = line.IndexOf('=');
				if (line.StartsWith("#") || eq <= 0) {
					continue;
				}
				map[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return map;
		}
	}
}
