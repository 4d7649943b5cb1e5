// Stand-in for the Unity engine: Engine, the host interface (not Unity's). The host resets the
// world, registers scene builders and assets, sets the resources folder, gives the touches and keys
// of the next frame, queues GUI clicks, runs frames and asks whether Quit was called.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static List<GameObject> mRoots = new List<GameObject> ();
		internal static List<Object> mDestroyQueue = new List<Object> ();
		internal static Dictionary<string, Object> mAssets = new Dictionary<string, Object> ();
		internal static string mPendingLevel;
		internal static string mGuiClick;
		private static Dictionary<string, Action> sScenes = new Dictionary<string, Action> ();
		private static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo> ();

		public static string resourcesFolder = Path.Combine (AppContext.BaseDirectory, "Resources");
		public static bool quitRequested;

		/// <summary>
		/// Destroys every object and forgets scenes, assets, input and saved settings read so far.
		/// </summary>
		public static void Reset () {
			foreach (GameObject root in new List<GameObject> (mRoots)) {
				DestroyNow (root);
			}
			mRoots.Clear ();
			mDestroyQueue.Clear ();
			mAssets.Clear ();
			sScenes.Clear ();
			mPendingLevel = null;
			mGuiClick = null;
			quitRequested = false;
			Input.sTouches = new Touch[0];
			Input.sKeys = new KeyCode[0];
			PlayerPrefs.Reset ();
			Random.Reset ();
		}

		public static void RegisterScene (string name, Action builder) {
			sScenes [name] = builder;
		}

		/// <summary>
		/// A GameObject registered here leaves the scene: it is a prefab, and its scripts never run.
		/// </summary>
		public static void RegisterAsset (string path, Object asset) {
			GameObject go = asset as GameObject;
			if (go != null) {
				go.mAsset = true;
				mRoots.Remove (go);
			}
			mAssets [path] = asset;
		}

		public static IList<GameObject> roots {
			get { return mRoots.AsReadOnly (); }
		}

		/// <summary>
		/// Every object not kept by DontDestroyOnLoad is destroyed, then the scene's builder runs.
		/// </summary>
		public static void LoadScene (string name) {
			foreach (GameObject root in new List<GameObject> (mRoots)) {
				if (!root.mKeep) {
					DestroyNow (root);
				}
			}
			mPendingLevel = null;
			if (!sScenes.ContainsKey (name)) {
				Debug.LogError ("Scene " + name + " couldn't be loaded");
				return;
			}
			sScenes [name] ();
			Console.WriteLine ("[scene] " + name + " loaded");
		}

		public static void SetInput (Touch[] touches, params KeyCode[] keys) {
			Input.sTouches = touches;
			Input.sKeys = keys;
		}

		public static void ClickGui (string label) {
			mGuiClick = label;
		}

		/// <summary>
		/// True while a queued GUI click has found no button.
		/// </summary>
		public static bool guiClickPending {
			get { return mGuiClick != null; }
		}

		/// <summary>
		/// Sends OnApplicationPause to every active script.
		/// </summary>
		public static void ApplicationPause (bool paused) {
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (Active (mb)) {
					Send (mb, "OnApplicationPause", paused);
				}
			}
		}

		/// <summary>
		/// Starts, then Updates, then animation, audio and particle time, then OnGUI; destroyed
		/// objects go and a requested scene loads at the end. The input lasts one frame.
		/// </summary>
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (!mb.mStarted && Active (mb)) {
					Awake (mb);
					mb.mStarted = true;
					Send (mb, "Start", null);
				}
			}
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (mb.mStarted && Active (mb)) {
					Send (mb, "Update", null);
				}
			}
			foreach (GameObject go in SceneObjects ()) {
				foreach (Component c in new List<Component> (go.mComponents)) {
					if (!Active (c)) {
						continue;
					}
					if (c is AudioSource) {
						((AudioSource)c).Tick (deltaTime);
					} else if (c is ParticleSystem) {
						((ParticleSystem)c).Tick (deltaTime);
					} else if (c is AnimationEventsBehaviour) {
						((AnimationEventsBehaviour)c).Tick (deltaTime);
					}
				}
			}
			foreach (MonoBehaviour mb in Behaviours ()) {
				if (mb.mStarted && Active (mb)) {
					Send (mb, "OnGUI", null);
				}
			}
			foreach (Object o in new List<Object> (mDestroyQueue)) {
				if (o is GameObject) {
					DestroyNow ((GameObject)o);
				} else if (o is Component) {
					((Component)o).gameObject.mComponents.Remove ((Component)o);
					o.mDestroyed = true;
				}
			}
			mDestroyQueue.Clear ();
			if (mPendingLevel != null) {
				LoadScene (mPendingLevel);
			}
			Input.sTouches = new Touch[0];
			Input.sKeys = new KeyCode[0];
		}

		private static void DestroyNow (GameObject go) {
			if (go.mDestroyed) {
				return;
			}
			if (go.transform.mParent != null) {
				go.transform.mParent.mChildren.Remove (go.transform);
			} else {
				mRoots.Remove (go);
			}
			MarkDestroyed (go);
		}

		private static void MarkDestroyed (GameObject go) {
			go.mDestroyed = true;
			foreach (Component c in go.mComponents) {
				c.mDestroyed = true;
			}
			foreach (Transform child in go.transform.mChildren) {
				MarkDestroyed (child.gameObject);
			}
		}

		/// <summary>
		/// The objects active in the hierarchy, parents before children.
		/// </summary>
		internal static List<GameObject> SceneObjects () {
			List<GameObject> list = new List<GameObject> ();
			foreach (GameObject root in new List<GameObject> (mRoots)) {
				Collect (root, list);
			}
			return list;
		}

		private static void Collect (GameObject go, List<GameObject> list) {
			if (go.mDestroyed || !go.mActiveSelf) {
				return;
			}
			list.Add (go);
			foreach (Transform child in go.transform.mChildren) {
				Collect (child.gameObject, list);
			}
		}

		private static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject go in SceneObjects ()) {
				foreach (Component c in go.mComponents) {
					if (c is MonoBehaviour) {
						list.Add ((MonoBehaviour)c);
					}
				}
			}
			return list;
		}

		private static bool Active (Component c) {
			return !c.mDestroyed && c.gameObject.inScene;
		}

		internal static void AwakeTree (GameObject go) {
			if (!go.inScene) {
				return;
			}
			foreach (Component c in new List<Component> (go.mComponents)) {
				Awake (c);
			}
			foreach (Transform child in new List<Transform> (go.transform.mChildren)) {
				AwakeTree (child.gameObject);
			}
		}

		internal static void Awake (Component c) {
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.mAwoken && Active (mb)) {
				mb.mAwoken = true;
				Send (mb, "Awake", null);
			}
		}

		/// <summary>
		/// Calls a script's method by name, private ones too; an exception is printed, as Unity
		/// logs it, and the frame goes on. False when the script has no such method.
		/// </summary>
		internal static bool Send (Component c, string methodName, object value) {
			MethodInfo method = FindMethod (c.GetType (), methodName, value != null);
			if (method == null) {
				return false;
			}
			try {
				method.Invoke (c, method.GetParameters ().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine (e.InnerException);
			}
			return true;
		}

		private static MethodInfo FindMethod (Type type, string name, bool withValue) {
			string key = type.FullName + "." + name + withValue;
			MethodInfo found;
			if (sMethods.TryGetValue (key, out found)) {
				return found;
			}
			for (Type t = type; t != null && t != typeof (MonoBehaviour) && found == null; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters ().Length;
					if (m.Name == name && n <= 1 && (found == null || n == (withValue ? 1 : 0))) {
						found = m;
					}
				}
			}
			sMethods [key] = found;
			return found;
		}
	}
}
