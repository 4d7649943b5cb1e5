// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, GUI and their enums. The
// Engine sets the frame step and the input of each frame.
using System;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime;
	}

	public enum TouchPhase {
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode {
		Escape = 27,
	}

	public static class Input {
		internal static Touch[] sTouches = new Touch[0];
		internal static KeyCode[] sKeys = new KeyCode[0];

		public static Touch[] touches {
			get { return sTouches; }
		}

		public static bool GetKey (KeyCode key) {
			return Array.IndexOf (sKeys, key) >= 0;
		}
	}

	public enum ScreenOrientation {
		Portrait = 1,
	}

	/// <summary>
	/// A portrait phone screen, 1080 x 1920.
	/// </summary>
	public static class Screen {
		public static int width = 1080;
		public static int height = 1920;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum RuntimePlatform {
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public static class Application {
		public static int targetFrameRate = -1;

		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		/// <summary>
		/// The scene changes at the end of the frame.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.mPendingLevel = name;
		}

		public static void Quit () {
			Engine.quitRequested = true;
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}

		public static void LogError (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class GUI {
		/// <summary>
		/// True once after the host asked to click this label.
		/// </summary>
		public static bool Button (Rect position, string text) {
			if (Engine.mGuiClick == text) {
				Engine.mGuiClick = null;
				return true;
			}
			return false;
		}
	}
}
