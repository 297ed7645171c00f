// Stand-in for the Unity engine (UnityEngine): scene objects, components and their
// frame loop, coroutines, time, and the stand-in's own input and screen record.
// No engine is here: Engine.Step runs one frame the way Unity would call a component's
// Awake/Start/Update and advance its coroutines; EngineInput holds what play/ feeds
// (keys as the masks the forms test, taps, text); EngineScreen keeps what one frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
	}

	public class Component : Object
	{
		public GameObject gameObject;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds_;

		public WaitForSeconds(float seconds)
		{
			seconds_ = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
		internal float waitUntil_;
		internal bool done_;
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> coroutines_ = new List<Coroutine>();
		internal bool awoken_;
		internal bool started_;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.stack_.Push(routine);
			coroutines_.Add(co);
			Engine.Advance(co);
			return co;
		}
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> all_ = new List<GameObject>();
		internal readonly List<Component> components_ = new List<Component>();
		private bool active_ = true;

		public GameObject(string name)
		{
			this.name = name;
			all_.Add(this);
		}

		public bool activeSelf
		{
			get { return active_; }
		}

		// Unity finds active objects only
		public static GameObject Find(string name)
		{
			foreach (GameObject go in all_) {
				if (go.active_ && go.name == name) {
					return go;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			active_ = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components_.Add(c);
			if (c is MonoBehaviour mb && active_) {
				Engine.Awake(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components_) {
				if (c is T t) {
					return t;
				}
			}
			return default(T);
		}

		public static void Destroy(GameObject go)
		{
			foreach (Component c in go.components_) {
				if (c is MonoBehaviour mb) {
					Engine.Call(mb, "OnDestroy");
				}
			}
			go.components_.Clear();
			all_.Remove(go);
		}
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float time;
		public static int frameCount;
	}

	// The stand-in's frame loop: what Unity's player loop does for each component.
	public static class Engine
	{
		public static bool quitRequested;

		internal static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) {
				m.Invoke(mb, null);
			}
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (!mb.awoken_) {
				mb.awoken_ = true;
				Call(mb, "Awake");
			}
		}

		// Runs one frame: Start once, Update, then the coroutines, as Unity orders them.
		public static void Step()
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			Time.deltaTime = 1f / fps;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all_.ToArray()) {
				if (!go.activeSelf) {
					continue;
				}
				foreach (Component c in go.components_.ToArray()) {
					if (c is MonoBehaviour mb && mb.enabled) {
						live.Add(mb);
					}
				}
			}
			foreach (MonoBehaviour mb in live) {
				Awake(mb);
				if (!mb.started_) {
					mb.started_ = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in live) {
				Call(mb, "Update");
			}
			foreach (MonoBehaviour mb in live) {
				foreach (Coroutine co in mb.coroutines_.ToArray()) {
					if (Time.time >= co.waitUntil_) {
						Advance(co);
					}
					if (co.done_) {
						mb.coroutines_.Remove(co);
					}
				}
			}
		}

		// Ends the scene: OnApplicationQuit and OnDestroy on every component, as Unity does on exit.
		public static void Shutdown()
		{
			foreach (GameObject go in GameObject.all_.ToArray()) {
				foreach (Component c in go.components_) {
					if (c is MonoBehaviour mb) {
						Call(mb, "OnApplicationQuit");
					}
				}
				GameObject.Destroy(go);
			}
		}

		internal static void Advance(Coroutine co)
		{
			while (co.stack_.Count > 0) {
				IEnumerator top = co.stack_.Peek();
				if (!top.MoveNext()) {
					co.stack_.Pop();
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) {
					co.waitUntil_ = Time.time + w.seconds_;
					return;
				}
				if (y is IEnumerator inner) {
					co.stack_.Push(inner);
					continue;
				}
				if (y is WWW www && !www.isDone) {
					co.stack_.Push(www.Wait());
				}
				return;
			}
			co.done_ = true;
		}
	}

	// What play/ feeds the program: held keys and the presses since the game last looked
	// (as the masks the forms test, 1<<code), taps in screen coordinates, and typed text.
	public static class EngineInput
	{
		private static readonly object lock_ = new object();
		private static int held_;
		private static int pressed_;
		private static readonly List<int[]> taps_ = new List<int[]>();
		private static readonly Queue<string> texts_ = new Queue<string>();

		public static void Press(int mask)
		{
			lock (lock_) {
				held_ |= mask;
				pressed_ |= mask;
			}
		}

		public static void Release(int mask)
		{
			lock (lock_) {
				held_ &= ~mask;
			}
		}

		public static int GetHeld()
		{
			lock (lock_) {
				return held_;
			}
		}

		// the keys pressed since the last call; each press is seen once
		public static int TakePressed()
		{
			lock (lock_) {
				int p = pressed_;
				pressed_ = 0;
				return p;
			}
		}

		public static void Tap(int x, int y)
		{
			lock (lock_) {
				taps_.Add(new int[] { x, y });
			}
		}

		// the taps since the last call, each {x, y}
		public static int[][] TakeTaps()
		{
			lock (lock_) {
				int[][] t = taps_.ToArray();
				taps_.Clear();
				return t;
			}
		}

		public static void Text(string text)
		{
			lock (lock_) {
				texts_.Enqueue(text);
			}
		}

		// the next typed text, or null when none waits
		public static string TakeText()
		{
			lock (lock_) {
				return texts_.Count > 0 ? texts_.Dequeue() : null;
			}
		}
	}

	// What one frame drew: texts, rectangles, images and touch areas, in screen coordinates.
	public static class EngineScreen
	{
		public sealed class Item
		{
			public string kind;		// "text", "rect", "fill", "line", "image", "touch"
			public string text;		// the string, or the image's name
			public int x, y, w, h, value;	// value: colour, or the touch area's code
		}

		private static List<Item> drawing_ = new List<Item>();
		private static List<Item> shown_ = new List<Item>();

		public static void Add(string kind, string text, int x, int y, int w, int h, int value)
		{
			lock (drawing_) {
				drawing_.Add(new Item { kind = kind, text = text, x = x, y = y, w = w, h = h, value = value });
			}
		}

		// the frame drawn so far is now shown, and the next starts empty
		public static void Present()
		{
			lock (drawing_) {
				shown_ = drawing_;
				drawing_ = new List<Item>();
			}
		}

		public static List<Item> GetShown()
		{
			return shown_;
		}
	}
}
