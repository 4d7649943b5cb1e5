// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour, Transform and RectTransform.
using System.Collections.Generic;

namespace UnityEngine {

	public class Component : Object {
		internal GameObject mGameObject;

		public GameObject gameObject {
			get { return mGameObject; }
		}

		public Transform transform {
			get { return mGameObject.transform; }
		}

		public string tag {
			get { return mGameObject.tag; }
			set { mGameObject.tag = value; }
		}

		public override string name {
			get { return mGameObject.name; }
			set { mGameObject.name = value; }
		}

		public T GetComponent<T> () where T : Component {
			return mGameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> () where T : Component {
			return mGameObject.GetComponentInChildren<T> ();
		}

		public void SendMessage (string methodName) {
			mGameObject.SendMessage (methodName);
		}

		public ParticleSystem particleSystem {
			get { return mGameObject.particleSystem; }
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>
	/// Awake, Start, Update, OnGUI and OnApplicationPause are found by name and sent by the Engine.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool mAwoken;
		internal bool mStarted;

		public static void print (object message) {
			Debug.Log (message);
		}
	}

	public class Transform : Component {
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public int childCount {
			get { return mChildren.Count; }
		}

		public Transform GetChild (int index) {
			return mChildren [index];
		}

		/// <summary>
		/// Here the world position only adds the parent's position; Unity also applies the parent's
		/// rotation and scale.
		/// </summary>
		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public Quaternion rotation {
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse (mParent.rotation) * value; }
		}

		/// <summary>
		/// Keeps the world position, as Unity does by default.
		/// </summary>
		public void SetParent (Transform parent) {
			// Only the world position is kept here; Unity's SetParent also keeps the world
			// rotation and scale.
			Vector3 world = position;
			if (mParent != null) {
				mParent.mChildren.Remove (this);
			} else {
				Engine.mRoots.Remove (gameObject);
			}
			mParent = parent;
			if (parent != null) {
				parent.mChildren.Add (this);
			} else {
				Engine.mRoots.Add (gameObject);
			}
			position = world;
			Engine.AwakeTree (gameObject);
		}

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform FindChild (string name) {
			foreach (Transform child in mChildren) {
				if (child.name == name) {
					return child;
				}
			}
			return null;
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
