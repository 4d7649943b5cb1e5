// Stand-in for the Unity engine: Camera, ParticleSystem, Sprite and Collider. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {

	public class Camera : Behaviour {
		public Rect rect = new Rect (0f, 0f, 1f, 1f);
		public float depth;

		private static List<Camera> All () {
			List<Camera> cameras = new List<Camera> ();
			foreach (GameObject go in Engine.SceneObjects ()) {
				Camera c = go.GetComponent<Camera> ();
				if (c != null && c.enabled) {
					cameras.Add (c);
				}
			}
			return cameras;
		}

		public static int allCamerasCount {
			get { return All ().Count; }
		}

		public static int GetAllCameras (Camera[] cameras) {
			List<Camera> all = All ();
			int n = System.Math.Min (all.Count, cameras.Length);
			all.CopyTo (0, cameras, 0, n);
			return n;
		}
	}

	/// <summary>
	/// Starts when its object is created and stays alive for its duration.
	/// </summary>
	public class ParticleSystem : Component {
		public float duration = 1f;
		private float mTime;

		public void Play () {
			mTime = 0f;
		}

		public bool IsAlive () {
			return mTime < duration;
		}

		internal void Tick (float deltaTime) {
			mTime += deltaTime;
		}
	}

	public class Sprite : Object {
	}

	public class Collider : Component {
	}
}
