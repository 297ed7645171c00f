// bririlin.unity.ui.ResourceManager: a resource set: images (img[]), sprite animations
// (seb[], SebAnimation) and sounds (sound[]), loaded from one resource record.
//
// Resource record format (the bytes of a record or resource file): UTF-8 text, one entry a
// line, fields separated by spaces or tabs; blank lines and lines starting with '#' are
// skipped. Entries are numbered in order of appearance within their table.
//   img NAME W H        an image (img[i]) NAME of W x H pixels; no pixels are kept, so the
//                       image is a blank of that size
//   seb NAME            a sprite animation (seb[j]); the "f" lines after it are its frames
//   f PART | PART ...   one frame: its parts, each 8 integers
//                       FLAGS IMG SX SY W H DX DY: the part (SX, SY, W, H) of img[IMG] drawn
//                       with its top-left at (DX, DY) from the draw point; FLAGS is kept and
//                       read by nobody here. A bare "f" is an empty frame.
//   snd NAME MS         a sound (sound[k]) lasting MS milliseconds
// NAME is one word. Example:
//   img load_bar 5 8
//   seb loading
//   f 0 0 0 0 5 8 -2 -4
//   f 0 0 0 0 5 8 -2 -4 | 0 0 0 0 5 8 4 -4
//   snd bgm_title 60000
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace bririlin.unity.ui
{
	public class ResourceManager
	{
		public Image[] img = new Image[0];
		public SebAnimation[] seb = new SebAnimation[0];
		public SoundBase[] sound = new SoundBase[0];

		private int recordNameBits_ = -1;

		// the seven sources every caller passes as null; the tables come from Load
		public ResourceManager(object p0, object p1, object p2, object p3, object p4, object p5, object p6)
		{
		}

		// kept for the callers; the records here name every entry themselves, so the bits select nothing
		public ResourceManager SetRecordNameBits(int bits)
		{
			recordNameBits_ = bits;
			return this;
		}

		// the resource file of that name in the resource storage (Storage.Read(3, false, name))
		public void Load(string name, int mode)
		{
			Load(bririlin.unity.io.Storage.Read(3, false, name), mode);
		}

		// mode: bit 1 loads the images, bit 2 the animations and sounds (callers pass 3)
		public void Load(byte[] data, int mode)
		{
			if (data == null) {
				throw new IOException("ResourceManager.Load: no data");
			}
			List<Image> imgs = new List<Image>();
			List<SebAnimation> sebs = new List<SebAnimation>();
			List<SoundBase> sounds = new List<SoundBase>();
			string[] lines = Encoding.UTF8.GetString(data).TrimStart('\uFEFF').Split('\n');
			for (int n = 0; n < lines.Length; n++) {
				string line = lines[n].Trim();
				if (line.Length == 0 || line[0] == '#') {
					continue;
				}
				string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				try {
					switch (f[0]) {
					case "img":
						imgs.Add(new Image(f[1], int.Parse(f[2]), int.Parse(f[3])));
						break;
					case "seb":
						sebs.Add(new SebAnimation(f[1]));
						break;
					case "f":
						sebs[sebs.Count - 1].frames_.Add(ParseFrame(line.Substring(1)));
						break;
					case "snd":
						sounds.Add(new SoundBase(f[1], int.Parse(f[2])));
						break;
					default:
						throw new FormatException("unknown entry " + f[0]);
					}
				} catch (Exception e) when (!(e is IOException)) {
					throw new IOException("ResourceManager.Load: line " + (n + 1) + ": " + line, e);
				}
			}
			if ((mode & 1) != 0) {
				img = imgs.ToArray();
			}
			if ((mode & 2) != 0) {
				seb = sebs.ToArray();
				sound = sounds.ToArray();
			}
		}

		private static int[][] ParseFrame(string parts)
		{
			List<int[]> frame = new List<int[]>();
			foreach (string part in parts.Split('|')) {
				string[] f = part.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (f.Length == 0) {
					continue;
				}
				if (f.Length != 8) {
					throw new FormatException("a part has 8 numbers");
				}
				frame.Add(Array.ConvertAll(f, int.Parse));
			}
			return frame.ToArray();
		}

		public void Dispose()
		{
			foreach (Image i in img) {
				i.Dispose();
			}
			foreach (SoundBase s in sound) {
				s.Stop();
			}
			img = new Image[0];
			seb = new SebAnimation[0];
			sound = new SoundBase[0];
		}

		// seb[index] at its current frame
		public void DrawSeb(Graphics g, float x, float y, int index)
		{
			seb[index].Draw(g, x, y, img);
		}

		public void DrawSeb(Graphics g, float x, float y, int index, int frame)
		{
			seb[index].DrawFrame(g, x, y, img, frame);
		}
	}

	// a sprite animation: frames, each a list of parts {FLAGS, IMG, SX, SY, W, H, DX, DY}
	// (see the record format above); Frame() advances the current frame, which Draw shows
	public class SebAnimation
	{
		internal readonly string name_;
		internal readonly List<int[][]> frames_ = new List<int[][]>();
		private int frame_;

		internal SebAnimation(string name)
		{
			name_ = name;
		}

		public int GetMaxFrame()
		{
			return frames_.Count;
		}

		public void Frame()
		{
			if (frames_.Count > 0) {
				frame_ = (frame_ + 1) % frames_.Count;
			}
		}

		// part `part` of frame `frame`: {FLAGS, IMG, SX, SY, W, H, DX, DY}
		public int[] GetSprite(int frame, int part)
		{
			return frames_[frame][part];
		}

		public void Draw(Graphics g, float x, float y, Image[] img)
		{
			DrawFrame(g, x, y, img, frame_);
		}

		// attr: the callers' drawing attribute (-1 or 0); it changes no position here
		public void Draw(Graphics g, float x, float y, Image[] img, int attr)
		{
			DrawFrame(g, x, y, img, frame_);
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] img)
		{
			DrawFrame(g, x, y, img, 0);
		}

		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame, int attr)
		{
			DrawFrame(g, x, y, img, frame);
		}

		// each part of the frame at (x + DX, y + DY) from img[IMG]
		public void DrawFrame(Graphics g, float x, float y, Image[] img, int frame)
		{
			foreach (int[] p in frames_[frame]) {
				g.DrawImagePart(img[p[1]], x + p[6], y + p[7], p[4], p[5], x, y);
			}
		}

		// every part from the one image given (for callers that pair a seb with one image)
		public void DrawFrame(Graphics g, float x, float y, Image image, int frame)
		{
			foreach (int[] p in frames_[frame]) {
				g.DrawImagePart(image, x + p[6], y + p[7], p[4], p[5], x, y);
			}
		}
	}
}
