// Stand-in for the Unity engine: Animator, Animation and RuntimeAnimatorController. Nothing moves;
// each keeps what it was last told and fires the animation events that the host attached.
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// The shared part of Animator and Animation (not Unity's): an event names a key (a trigger, a
	/// state, "param=value", or "" for the starting state), a delay and a method that is sent
	/// after that many seconds of frames in which the object is active.
	/// </summary>
	public class AnimationEventsBehaviour : Behaviour {
		private struct AnimEvent {
			public string key;
			public float delay;
			public string method;
		}

		private List<AnimEvent> mEvents = new List<AnimEvent> ();
		private List<AnimEvent> mPending = new List<AnimEvent> ();
		private bool mBegun;

		/// <summary>
		/// What it was last told, for the host's screen print.
		/// </summary>
		public string state = "";

		public void AddEvent (string key, float delay, string method) {
			AnimEvent e = new AnimEvent ();
			e.key = key;
			e.delay = delay;
			e.method = method;
			mEvents.Add (e);
		}

		internal void Fire (string key) {
			foreach (AnimEvent e in mEvents) {
				if (e.key == key) {
					mPending.Add (e);
				}
			}
		}

		internal void Tick (float deltaTime) {
			if (!mBegun) {
				mBegun = true;
				Fire ("");
			}
			List<string> due = new List<string> ();
			for (int i = mPending.Count - 1; i >= 0; i--) {
				AnimEvent e = mPending [i];
				e.delay -= deltaTime;
				mPending [i] = e;
				if (e.delay <= 0f) {
					due.Insert (0, e.method);
					mPending.RemoveAt (i);
				}
			}
			foreach (string method in due) {
				if (gameObject) {
					gameObject.SendMessage (method);
				}
			}
		}
	}

	public class RuntimeAnimatorController : Object {
	}

	public class Animator : AnimationEventsBehaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		private Dictionary<string, int> mIntegers = new Dictionary<string, int> ();

		public void SetTrigger (string name) {
			state = name;
			Fire (name);
		}

		public void SetInteger (string name, int value) {
			int old;
			mIntegers.TryGetValue (name, out old);
			if (old != value) {
				mIntegers [name] = value;
				state = name + "=" + value;
				Fire (state);
			}
		}

		public void Play (string stateName) {
			state = stateName;
			Fire (stateName);
		}
	}

	/// <summary>
	/// The legacy animation component.
	/// </summary>
	public class Animation : AnimationEventsBehaviour {
		public bool Play (string animation) {
			state = animation;
			Fire (animation);
			return true;
		}

		public void Stop () {
			state = "stopped";
		}
	}
}
