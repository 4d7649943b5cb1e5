// Stand-in for the Unity engine: Resources, TextAsset, AudioClip and PlayerPrefs. Resources reads
// .txt and .wav files under the resources folder, else the assets the host registered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

	public class TextAsset : Object {
		internal byte[] mBytes;

		public byte[] bytes {
			get { return mBytes; }
		}
	}

	public class AudioClip : Object {
		internal float mLength;

		/// <summary>
		/// Seconds, from the WAV header.
		/// </summary>
		public float length {
			get { return mLength; }
		}

		internal static AudioClip FromWav (string name, byte[] data) {
			int channels = 1, rate = 8000, bits = 8, size = 0;
			for (int p = 12; p + 8 <= data.Length; ) {
				string id = Encoding.ASCII.GetString (data, p, 4);
				int chunk = BitConverter.ToInt32 (data, p + 4);
				if (id == "fmt ") {
					channels = BitConverter.ToInt16 (data, p + 10);
					rate = BitConverter.ToInt32 (data, p + 12);
					bits = BitConverter.ToInt16 (data, p + 22);
				} else if (id == "data") {
					size = chunk;
					break;
				}
				p += 8 + chunk + (chunk & 1);
			}
			AudioClip clip = new AudioClip ();
			clip.name = name;
			clip.mLength = (float)size / (rate * channels * bits / 8);
			return clip;
		}
	}

	public static class Resources {
		/// <summary>
		/// A path without extension; null when nothing is found.
		/// </summary>
		public static Object Load (string path) {
			Object asset;
			if (Engine.mAssets.TryGetValue (path, out asset)) {
				return asset;
			}
			string file = Path.Combine (Engine.resourcesFolder, path);
			// Only .txt and .wav files are read here; Unity also loads other text extensions and
			// other audio formats.
			if (File.Exists (file + ".txt")) {
				TextAsset text = new TextAsset ();
				text.name = Path.GetFileName (path);
				text.mBytes = File.ReadAllBytes (file + ".txt");
				asset = text;
			} else if (File.Exists (file + ".wav")) {
				asset = AudioClip.FromWav (Path.GetFileName (path), File.ReadAllBytes (file + ".wav"));
			} else {
				return null;
			}
			Engine.mAssets [path] = asset;
			return asset;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path) as T;
		}
	}

	/// <summary>
	/// Kept in the file named by PLAYERPREFS_FILE (else .playerprefs in the home folder), read at
	/// first use and written on every Set.
	/// </summary>
	public static class PlayerPrefs {
		private static Dictionary<string, string> sValues;

		internal static void Reset () {
			sValues = null;
		}

		private static string FilePath () {
			string path = Environment.GetEnvironmentVariable ("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty (path)) {
				path = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".playerprefs");
			}
			return path;
		}

		private static Dictionary<string, string> Values () {
			if (sValues == null) {
				sValues = new Dictionary<string, string> ();
				if (File.Exists (FilePath ())) {
					foreach (string line in File.ReadAllLines (FilePath ())) {
						int tab = line.IndexOf ('\t');
						if (tab > 0) {
							sValues [line.Substring (0, tab)] = line.Substring (tab + 1);
						}
					}
				}
			}
			return sValues;
		}

		private static void Set (string key, string value) {
			Values () [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> pair in sValues) {
				lines.Add (pair.Key + "\t" + pair.Value);
			}
			// The file is written on every Set here; Unity writes on Save or when the application
			// quits.
			File.WriteAllLines (FilePath (), lines);
		}

		public static bool HasKey (string key) {
			return Values ().ContainsKey (key);
		}

		public static int GetInt (string key) {
			// A key saved with SetFloat is read here truncated toward zero, so 2.7 gives 2; Unity
			// keeps int and float keys apart.
			return HasKey (key) ? (int)float.Parse (sValues [key], CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt (string key, int value) {
			Set (key, value.ToString (CultureInfo.InvariantCulture));
		}

		public static float GetFloat (string key) {
			return HasKey (key) ? float.Parse (sValues [key], CultureInfo.InvariantCulture) : 0f;
		}

		public static void SetFloat (string key, float value) {
			Set (key, value.ToString ("R", CultureInfo.InvariantCulture));
		}
	}
}
