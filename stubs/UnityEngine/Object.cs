// Stand-in for the Unity engine: Object, the base of every engine object, with Unity's null rules
// (a destroyed object equals null and converts to false) and Instantiate, Destroy, DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool mDestroyed;
		private string mName = "";

		public virtual string name {
			get { return mName; }
			set { mName = value; }
		}

		private static bool IsNull (Object o) {
			return ReferenceEquals (o, null) || o.mDestroyed;
		}

		public static bool operator == (Object a, Object b) {
			if (IsNull (a) || IsNull (b)) {
				return IsNull (a) && IsNull (b);
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public static implicit operator bool (Object o) {
			return !IsNull (o);
		}

		public override bool Equals (object o) {
			return (o == null) ? IsNull (this) : (o is Object && this == (Object)o);
		}

		public override int GetHashCode () {
			return base.GetHashCode ();
		}

		public static Object Instantiate (Object original) {
			GameObject go = original as GameObject;
			if (go == null) {
				// Only the component is copied here, shallowly, and it joins no object; Unity
				// clones the component's whole GameObject and returns the copied component.
				Object copy = (Object)original.MemberwiseClone ();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			return CloneTree (go, go.transform.position, go.transform.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return CloneTree ((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Removed at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj) {
				Engine.mDestroyQueue.Add (obj);
			}
		}

		public static void DontDestroyOnLoad (Object target) {
			GameObject go = (target is Component) ? ((Component)target).gameObject : (GameObject)target;
			// Here the root of a child's tree is kept; Unity only accepts root objects and
			// otherwise warns and keeps nothing.
			go.Root ().mKeep = true;
		}

		// Copies a tree with its components; references inside the tree point at the copies.
		private static GameObject CloneTree (GameObject original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyObjects (original, null, map);
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>> (map)) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields ((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.mRoots.Add (copy);
			Engine.AwakeTree (copy);
			return copy;
		}

		private static GameObject CopyObjects (GameObject src, Transform parent, Dictionary<Object, Object> map) {
			GameObject dst = new GameObject (src.name, false);
			dst.tag = src.tag;
			dst.mActiveSelf = src.mActiveSelf;
			if (src.transform is RectTransform) {
				dst.AddComponent<RectTransform> ();
				((RectTransform)dst.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			}
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null) {
				dst.transform.mParent = parent;
				parent.mChildren.Add (dst.transform);
			}
			map [src] = dst;
			map [src.transform] = dst.transform;
			foreach (Component c in src.mComponents) {
				if (!(c is Transform)) {
					Component d = (Component)Activator.CreateInstance (c.GetType (), true);
					d.mGameObject = dst;
					dst.mComponents.Add (d);
					map [c] = d;
				}
			}
			foreach (Transform child in src.transform.mChildren) {
				CopyObjects (child.gameObject, dst.transform, map);
			}
			return dst;
		}

		// Engine components copy all their state; scripts copy their public fields, as Unity
		// copies serialized fields.
		private static void CopyFields (Component src, Component dst, Dictionary<Object, Object> map) {
			for (Type t = src.GetType (); t != typeof (Component) && t != typeof (MonoBehaviour); t = t.BaseType) {
				bool engine = t.Assembly == typeof (Object).Assembly;
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (engine || f.IsPublic) {
						f.SetValue (dst, Remap (f.GetValue (src), map));
					}
				}
			}
		}

		private static object Remap (object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if (!ReferenceEquals (o, null) && map.ContainsKey (o)) {
				return map [o];
			}
			Array array = value as Array;
			if (array != null) {
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) {
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				}
				return copy;
			}
			IDictionary dict = value as IDictionary;
			if (dict != null) {
				IDictionary copy = (IDictionary)Activator.CreateInstance (value.GetType ());
				foreach (DictionaryEntry e in dict) {
					copy [e.Key] = e.Value;
				}
				return copy;
			}
			if (value is IList) {
				// Lists are copied without remapping the objects inside them, and dictionaries are
				// copied too; Unity remaps references in serialized lists and leaves dictionaries,
				// which it does not serialize, at their initial values.
				return Activator.CreateInstance (value.GetType (), value);
			}
			return value;
		}
	}
}
