// bririlin.unity.ui.SoundBase / SoundPlayer: sounds and the player that starts them. There is
// no audio device: a sound keeps its state, and a playing sound ends when its length (from
// its resource record) has passed in engine time, unless it loops.
// States: 0 ready (never played or stopped), 2 playing, 3 ended.
using System;
using UnityEngine;

namespace bririlin.unity.ui
{
	public class SoundBase
	{
		internal const int STATE_READY = 0;
		internal const int STATE_PLAYING = 2;
		internal const int STATE_END = 3;

		internal string name_;
		private readonly int length_;	// ms
		private int loop_;				// -1: forever; n > 0: n times; 0: once
		private int type_;				// 0 BGM, 1 SE: the player's volume channel
		private int state_ = STATE_READY;
		private float start_;

		internal SoundBase(string name, int lengthMs)
		{
			name_ = name;
			length_ = lengthMs;
		}

		public int GetState()
		{
			if (state_ == STATE_PLAYING && loop_ >= 0) {
				float plays = loop_ > 0 ? loop_ : 1;
				if ((Time.time - start_) * 1000f >= length_ * plays) {
					state_ = STATE_END;
				}
			}
			return state_;
		}

		public void Stop()
		{
			state_ = STATE_READY;
		}

		public void SetLoop(int loop)
		{
			loop_ = loop;
		}

		public void SetSoundType(int type)
		{
			type_ = type;
		}

		internal void Play()
		{
			start_ = Time.time;
			state_ = STATE_PLAYING;
		}
	}

	public class SoundPlayer
	{
		private static readonly SoundPlayer instance_ = new SoundPlayer();

		private readonly int[] volumes_ = { 255, 255 };	// per channel: 0 BGM, 1 SE

		public static SoundPlayer GetInstance()
		{
			return instance_;
		}

		// starts the sound from its beginning
		public void Play(SoundBase sound)
		{
			sound.Play();
		}

		public void SetVolume(int channel, int volume)
		{
			volumes_[channel] = Math.Max(0, Math.Min(255, volume));
		}
	}
}
