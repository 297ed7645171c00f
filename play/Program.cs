// The start: what Unity would do for the game's scene, and no more. It starts the game's servers
// (stand-ins, on loopback), makes the scene's objects (the one carrying main.Main, and weixinbg, Image
// and liyibg that Main.OnCreate finds by name), runs the engine stand-in's frame loop, feeds the
// input script to its input and prints what the screen shows whenever the drawn text changes.
// Script lines: key select|up|down|left|right|soft1|soft2|0-9, tap X Y, text WORDS, wait N, quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace play
{
	public class Runner
	{
		private static readonly Dictionary<string, int> KEYS = new Dictionary<string, int> {
			{ "left", 1 << 16 }, { "up", 1 << 17 }, { "right", 1 << 18 }, { "down", 1 << 19 },
			{ "select", 1 << 20 }, { "soft1", 1 << 21 }, { "soft2", 1 << 22 },
		};
		private readonly TextWriter out_;
		private string last_ = "";
		private int frame_;

		public Runner(TextWriter output)
		{
			out_ = output;
		}

		// makes the scene, as Unity loads it
		public void Load()
		{
			new GameObject("weixinbg");
			new GameObject("Image");
			new GameObject("liyibg");
			new GameObject("Main").AddComponent<main.Main>();
		}

		// runs the script, then extraFrames more; returns the frames run
		public int Run(TextReader script, int extraFrames)
		{
			string line;
			while (!Engine.quitRequested && (line = script.ReadLine()) != null) {
				string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 0 || w[0].StartsWith("#")) {
					continue;
				}
				string arg = w.Length > 1 ? w[1].Trim() : "";
				switch (w[0]) {
				case "key":
					int mask = KEYS.TryGetValue(arg, out int m) ? m : arg.Length == 1 && char.IsDigit(arg[0]) ? 1 << (arg[0] - '0') : 0;
					if (mask == 0) {
						throw new ArgumentException("unknown key: " + arg);
					}
					EngineInput.Press(mask);
					Frames(2);
					EngineInput.Release(mask);
					Frames(2);
					break;
				case "tap":
					string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					EngineInput.Tap(int.Parse(xy[0]), int.Parse(xy[1]));
					Frames(3);
					break;
				case "text":
					EngineInput.Text(arg);
					Frames(2);
					break;
				case "wait":
					Frames(int.Parse(arg));
					break;
				case "quit":
					Engine.quitRequested = true;
					break;
				default:
					throw new ArgumentException("unknown command: " + line);
				}
			}
			Frames(extraFrames);
			Engine.Shutdown();
			return frame_;
		}

		private void Frames(int n)
		{
			for (int i = 0; i < n && !Engine.quitRequested; i++) {
				Engine.Step();
				frame_++;
				Print();
			}
		}

		// prints the shown picture's texts and touch areas when its text has changed
		private void Print()
		{
			StringBuilder texts = new StringBuilder();
			StringBuilder touches = new StringBuilder();
			foreach (EngineScreen.Item it in EngineScreen.GetShown()) {
				if (it.kind == "text") {
					texts.Append("  \"").Append(it.text).Append("\" ").Append(it.x).Append(',').Append(it.y).Append('\n');
				} else if (it.kind == "touch") {
					touches.Append("  touch ").Append(it.x).Append(',').Append(it.y).Append(' ').Append(it.w).Append('x').Append(it.h).Append(" code ").Append(it.value).Append('\n');
				}
			}
			string now = texts.ToString();
			if (now == last_) {
				return;
			}
			last_ = now;
			out_.Write("frame " + frame_ + "\n" + now + touches);
			out_.Flush();
		}

		public static int Main(string[] args)
		{
			TextReader script = args.Length > 0 && args[0] != "-" ? new StreamReader(args[0]) : Console.In;
			int extra = args.Length > 1 ? int.Parse(args[1]) : 100;
			stubs.GameServer.Start();
			stubs.PublisherServer.Start();
			Runner r = new Runner(Console.Out);
			r.Load();
			r.Run(script, extra);
			return 0;
		}
	}
}
