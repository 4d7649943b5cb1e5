// Stand-in for the Unity engine: GameObject, a named, tagged object in the loaded scene that holds
// components. Find and the tag lookups see only objects active in the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {
		internal List<Component> mComponents = new List<Component> ();
		internal bool mActiveSelf = true;
		internal bool mKeep;
		internal bool mAsset;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object") {}

		public GameObject (string name) : this (name, true) {}

		internal GameObject (string name, bool joinScene) {
			this.name = name;
			Transform t = new Transform ();
			t.mGameObject = this;
			mComponents.Add (t);
			if (joinScene) {
				Engine.mRoots.Add (this);
			}
		}

		public Transform transform {
			get { return (Transform)mComponents [0]; }
		}

		public GameObject gameObject {
			get { return this; }
		}

		public bool activeSelf {
			get { return mActiveSelf; }
		}

		public bool activeInHierarchy {
			get { return !mDestroyed && mActiveSelf && (transform.mParent == null || transform.mParent.gameObject.activeInHierarchy); }
		}

		internal GameObject Root () {
			Transform t = transform;
			while (t.mParent != null) {
				t = t.mParent;
			}
			return t.gameObject;
		}

		internal bool inScene {
			get { return activeInHierarchy && !Root ().mAsset; }
		}

		public void SetActive (bool value) {
			mActiveSelf = value;
			if (value) {
				Engine.AwakeTree (this);
			}
		}

		public T AddComponent<T> () where T : Component {
			if (typeof (T) == typeof (RectTransform)) {
				// A UI object's Transform is replaced by a RectTransform, as in Unity.
				RectTransform rt = new RectTransform ();
				rt.mGameObject = this;
				rt.mParent = transform.mParent;
				rt.mChildren = transform.mChildren;
				if (rt.mParent != null) {
					rt.mParent.mChildren [rt.mParent.mChildren.IndexOf (transform)] = rt;
				}
				foreach (Transform child in rt.mChildren) {
					child.mParent = rt;
				}
				mComponents [0] = rt;
				return rt as T;
			}
			T c = (T)Activator.CreateInstance (typeof (T), true);
			c.mGameObject = this;
			mComponents.Add (c);
			Engine.Awake (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in mComponents) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component {
			List<T> found = new List<T> ();
			foreach (Component c in mComponents) {
				if (c is T) {
					found.Add ((T)c);
				}
			}
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			// Inactive children are searched here too; Unity's GetComponentInChildren skips
			// inactive objects by default.
			T c = GetComponent<T> ();
			for (int i = 0; c == null && i < transform.childCount; i++) {
				c = transform.GetChild (i).gameObject.GetComponentInChildren<T> ();
			}
			return c;
		}

		public void SendMessage (string methodName) {
			SendMessage (methodName, null);
		}

		/// <summary>
		/// Calls the method, private ones too, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage (string methodName, object value) {
			bool received = false;
			foreach (Component c in new List<Component> (mComponents)) {
				if (c is MonoBehaviour && Engine.Send (c, methodName, value)) {
					received = true;
				}
			}
			if (!received) {
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
			}
		}

		public ParticleSystem particleSystem {
			get { return GetComponent<ParticleSystem> (); }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource> (); }
		}

		public static GameObject Find (string name) {
			// A name containing slashes is compared whole here; Unity treats it as a path through
			// the hierarchy.
			foreach (GameObject go in Engine.SceneObjects ()) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag (string tag) {
			// A tag that is not defined gives null here, unlike Unity, which throws; any string is
			// accepted as a tag.
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.SceneObjects ()) {
				if (go.tag == tag) {
					found.Add (go);
				}
			}
			return found.ToArray ();
		}
	}
}
