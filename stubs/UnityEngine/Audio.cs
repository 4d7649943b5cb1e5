// Stand-in for the Unity engine: AudioSource. Nothing is heard; the play time advances with the
// frames, and Play, Pause, Stop and PlayOneShot print a line.
using System;
using System.Globalization;

namespace UnityEngine {

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public float time;
		private float mVolume = 1f;
		private bool mPlaying;
		private bool mPaused;

		public float volume {
			get { return mVolume; }
			set {
				if (mPlaying && Math.Round (value, 2) != Math.Round (mVolume, 2)) {
					Print (clipName + " volume " + Format (value));
				}
				mVolume = value;
			}
		}

		public bool isPlaying {
			get { return mPlaying; }
		}

		private string clipName {
			get { return clip == null ? "(no clip)" : clip.name; }
		}

		private static string Format (float v) {
			return v.ToString ("0.00", CultureInfo.InvariantCulture);
		}

		private static void Print (string line) {
			Console.WriteLine ("[audio] " + line);
		}

		/// <summary>
		/// Resumes a paused clip, else starts it from the beginning.
		/// </summary>
		public void Play () {
			if (!mPaused) {
				time = 0f;
			}
			mPaused = false;
			mPlaying = true;
			Print ("play " + clipName + " (volume " + Format (mVolume) + ")");
		}

		public void Pause () {
			if (mPlaying) {
				mPaused = true;
				mPlaying = false;
			}
			Print ("pause " + clipName);
		}

		public void Stop () {
			if (mPlaying || mPaused) {
				Print ("stop " + clipName);
			}
			mPlaying = false;
			mPaused = false;
			time = 0f;
		}

		public void PlayOneShot (AudioClip clip) {
			Print ((clip == null ? "(no clip)" : clip.name) + " (volume " + Format (mVolume) + ")");
		}

		internal void Tick (float deltaTime) {
			if (!mPlaying || clip == null) {
				return;
			}
			time += deltaTime * pitch;
			if (time >= clip.length) {
				if (loop && clip.length > 0f) {
					time %= clip.length;
				} else {
					mPlaying = false;
					time = 0f;
				}
			}
		}
	}
}
