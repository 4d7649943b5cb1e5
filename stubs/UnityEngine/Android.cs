// Stand-in for the Unity engine: AndroidJavaClass and AndroidJavaObject, the phone. Only the calls
// that reach the audio service are answered; its getRingerMode gives the environment variable
// RINGER_MODE (0 silent, 1 vibrate, 2 normal; 2 when unset).
using System;

namespace UnityEngine {

	public class AndroidJavaObject {
		protected string mClassName;

		public AndroidJavaObject (string className) {
			mClassName = className;
		}

		public T Call<T> (string methodName, params object[] args) {
			object result = null;
			if (methodName == "getSystemService") {
				result = new AndroidJavaObject ("android.media.AudioManager");
			} else if (methodName == "getRingerMode" && mClassName == "android.media.AudioManager") {
				string mode = Environment.GetEnvironmentVariable ("RINGER_MODE");
				result = string.IsNullOrEmpty (mode) ? 2 : int.Parse (mode);
			}
			return (T)result;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) {}

		public T GetStatic<T> (string fieldName) {
			object result = null;
			if (fieldName == "currentActivity") {
				result = new AndroidJavaObject ("android.app.Activity");
			}
			return (T)result;
		}
	}
}
