// Stand-in for Unity's UI: Button, Image, Slider and Text. Nothing is drawn; the host presses
// buttons and moves sliders through onClick and value. A listener's exception is printed, as Unity
// logs it.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {

	public class Button : Behaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			private List<Action> mListeners = new List<Action> ();

			public void AddListener (Action call) {
				mListeners.Add (call);
			}

			public void Invoke () {
				foreach (Action call in mListeners) {
					try {
						call ();
					} catch (Exception e) {
						Console.Error.WriteLine (e);
					}
				}
			}
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	/// <summary>
	/// The value stays within minValue and maxValue; onValueChanged fires when it changes.
	/// </summary>
	public class Slider : Behaviour {
		public float minValue = 0f;
		public float maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent ();
		private float mValue;

		public float value {
			get { return mValue; }
			set {
				float v = Math.Max (minValue, Math.Min (maxValue, value));
				if (v != mValue) {
					mValue = v;
					onValueChanged.Invoke (v);
				}
			}
		}

		public class SliderEvent {
			private List<Action<float>> mListeners = new List<Action<float>> ();

			public void AddListener (Action<float> call) {
				mListeners.Add (call);
			}

			public void Invoke (float value) {
				foreach (Action<float> call in mListeners) {
					try {
						call (value);
					} catch (Exception e) {
						Console.Error.WriteLine (e);
					}
				}
			}
		}
	}
}
