// Stand-in for the engine's audio: AudioClip (a silent clip with a length), AudioBehaviour and
// AudioSource (holds its settings; Play makes isPlaying true until the clip's length has passed).
using System;

namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		readonly float pLength;

		internal AudioClip(string name, float length)
		{
			this.name = name;
			pLength = length;
		}

		public float length
		{
			get { return pLength; }
		}

		public AudioDataLoadState loadState
		{
			get { return AudioDataLoadState.Loaded; }
		}

		/// <summary>Length in seconds of a sound file: WAV and Ogg Vorbis headers are read, others are taken at 128 kbit/s.</summary>
		internal static float lengthOf(byte[] data)
		{
			if (data.Length > 44 && ascii(data, 0, "RIFF") && ascii(data, 8, "WAVE"))
			{
				int byteRate = 0;
				for (int pos = 12; pos + 8 <= data.Length;)
				{
					int size = BitConverter.ToInt32(data, pos + 4);
					if (ascii(data, pos, "fmt "))
						byteRate = BitConverter.ToInt32(data, pos + 16);
					else if (ascii(data, pos, "data") && byteRate > 0)
						return (float)Math.Min(size, data.Length - pos - 8) / byteRate;
					pos += 8 + size + (size & 1);
				}
			}
			else if (data.Length > 64 && ascii(data, 0, "OggS"))
			{
				int packet = 27 + data[26];
				int sampleRate = BitConverter.ToInt32(data, packet + 12);
				for (int pos = data.Length - 14; pos >= 0; pos--)
				{
					if (ascii(data, pos, "OggS"))
						return sampleRate > 0 ? (float)BitConverter.ToInt64(data, pos + 6) / sampleRate : 0f;
				}
			}
			return data.Length * 8f / 128000f;
		}

		static bool ascii(byte[] data, int pos, string text)
		{
			if (pos < 0 || pos + text.Length > data.Length)
				return false;
			for (int i = 0; i < text.Length; i++)
			{
				if (data[pos + i] != text[i])
					return false;
			}
			return true;
		}
	}

	public class AudioBehaviour : Behaviour
	{
	}

	public sealed class AudioSource : AudioBehaviour
	{
		float pEndTime;
		bool pPlaying;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;

		public bool isPlaying
		{
			get { return pPlaying && clip != null && (loop || Time.unscaledTime < pEndTime); }
		}

		public void Play()
		{
			pPlaying = true;
			pEndTime = Time.unscaledTime + (clip == null ? 0f : clip.length);
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			pPlaying = false;
		}
	}
}
