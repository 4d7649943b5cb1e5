// The host's part, as Unity plays it: builds the scenes (Scenes.cs), loads the one named on the
// command line (TopScene when none), runs 60 frames a second of game time and reads commands, one a
// line, from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	/// <summary>
	/// Game time for one frame. The wait command turns seconds into frames with it, so wait 0.5
	/// gives 0.5 / (1/60) = 30 frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public static void Main (string[] args) {
		Scenes.Setup ();
		Load (args.Length > 0 ? args [0] : "TopScene");
		string line;
		// Reading stops at the end of input, at a quit command, or once something sets
		// Engine.quitRequested, which the Application.Quit stub does.
		while (!Engine.quitRequested && (line = Console.ReadLine ()) != null) {
			if (!Run (line)) {
				break;
			}
		}
	}

	/// <summary>
	/// Loads a scene and runs its first frame, before any input.
	/// </summary>
	public static void Load (string scene) {
		Engine.LoadScene (scene);
		Frames (1);
	}

	public static void Frames (int count) {
		// Once a quit is requested, the remaining frames are skipped, so a command never runs game
		// time past a quit.
		for (int i = 0; i < count && !Engine.quitRequested; i++) {
			Engine.Frame (FrameTime);
		}
	}

	/// <summary>
	/// fingerId is left at 0, so every touch the host makes comes from the same finger.
	/// </summary>
	private static Touch MakeTouch (float x, float y, TouchPhase phase) {
		Touch touch = new Touch ();
		touch.position = new Vector2 (x, y);
		touch.phase = phase;
		return touch;
	}

	/// <summary>
	/// Each call is exactly one frame with these touches. A tap therefore spans two frames and a
	/// flick three.
	/// </summary>
	private static void Touches (params Touch[] touches) {
		Engine.SetInput (touches);
		Frames (1);
	}

	/// <summary>
	/// A name that GameObject.Find finds, then child names.
	/// </summary>
	public static GameObject FindPath (string path) {
		// For example, "BasePanel/StageSelector/Stage2" finds BasePanel with GameObject.Find, then
		// each child in turn. The walk stops at the first missing name, and the method returns
		// null after printing the path.
		string[] names = path.Split ('/');
		GameObject go = GameObject.Find (names [0]);
		for (int i = 1; i < names.Length && go != null; i++) {
			Transform child = go.transform.FindChild (names [i]);
			go = (child == null) ? null : child.gameObject;
		}
		if (go == null) {
			Console.WriteLine ("[host] no object " + path);
		}
		return go;
	}

	/// <summary>
	/// Runs one command; false on quit.
	/// </summary>
	public static bool Run (string line) {
		// Everything from '#' on is dropped. A blank or comment-only line returns true without
		// being echoed.
		int hash = line.IndexOf ('#');
		string[] w = (hash >= 0 ? line.Substring (0, hash) : line).Trim ().Split (new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		Console.WriteLine ("> " + string.Join (" ", w));
		// Parses word i with the invariant culture, so "0.5" reads the same in any locale. A
		// missing word or a malformed number throws, and this method does not catch it.
		Func<int, float> num = i => float.Parse (w [i], CultureInfo.InvariantCulture);
		switch (w [0]) {
		case "wait":
			// Rounds to whole frames: wait 1 gives 60 frames, wait 0.01 gives 0.6, which rounds to
			// 1, and wait 0.005 gives 0.3, which rounds to 0, so no frame runs.
			Frames ((int)Math.Round (num (1) / FrameTime));
			break;
		case "click":
			GameObject target = FindPath (w [1]);
			Button button = (target == null) ? null : target.GetComponent<Button> ();
			// Has three outcomes: no such object (FindPath has already printed it), an object
			// without a Button, or a button that is inactive or locked. In each of these cases no
			// listener runs and no frame passes.
			if (target != null && button == null) {
				Console.WriteLine ("[host] " + w [1] + " is no button");
			} else if (button != null && (!target.activeInHierarchy || !button.interactable)) {
				Console.WriteLine ("[host] " + w [1] + " is not active or not interactable: click ignored");
			} else if (button != null) {
				button.onClick.Invoke ();
				Frames (1);
			}
			break;
		case "slider":
			GameObject sliderObj = FindPath (w [1]);
			if (sliderObj != null) {
				// The Slider stub clamps the value and calls its listeners only when the clamped
				// value differs from the current one.
				sliderObj.GetComponent<Slider> ().value = num (2);
				Frames (1);
			}
			break;
		case "tap":
			Touches (MakeTouch (num (1), num (2), TouchPhase.Began));
			Touches (MakeTouch (num (1), num (2), TouchPhase.Ended));
			break;
		case "flick":
			// Takes the form flick x y dx dy. For example, flick 540 900 0 300 begins at
			// (540,900), then moves to and ends at (540,1200).
			Touches (MakeTouch (num (1), num (2), TouchPhase.Began));
			Touches (MakeTouch (num (1) + num (3), num (2) + num (4), TouchPhase.Moved));
			Touches (MakeTouch (num (1) + num (3), num (2) + num (4), TouchPhase.Ended));
			break;
		case "back":
			// Escape is reported with no touches for one frame.
			Engine.SetInput (new Touch[0], KeyCode.Escape);
			Frames (1);
			break;
		case "background":
			// Pauses for one frame, then resumes for another.
			Engine.ApplicationPause (true);
			Frames (1);
			Engine.ApplicationPause (false);
			Frames (1);
			break;
		case "gui":
			// The label is the remaining words joined by single spaces, so repeated spaces in a
			// label collapse.
			string guiLabel = string.Join (" ", w, 1, w.Length - 1);
			Engine.ClickGui (guiLabel);
			Frames (1);
			// GUI.Button clears the pending click when it draws a matching label. If the click is
			// still pending after the frame, no such button was drawn, and it is cleared so that a
			// later frame cannot fire it.
			if (Engine.guiClickPending) {
				Console.WriteLine ("[host] no GUI button " + guiLabel);
				Engine.ClickGui (null);
			}
			break;
		case "show":
			if (w.Length > 1) {
				GameObject root = FindPath (w [1]);
				if (root != null) {
					Show (root, "");
				}
			} else {
				foreach (GameObject root in Engine.roots) {
					Show (root, "");
				}
			}
			break;
		case "quit":
			// Returning false makes Main stop reading input.
			return false;
		default:
			Console.WriteLine ("[host] unknown command " + w [0]);
			break;
		}
		return true;
	}

	/// <summary>
	/// Prints the active objects with their position when not zero and what they show.
	/// </summary>
	public static void Show (GameObject go, string indent) {
		// Tests activeSelf, so an inactive object is skipped together with all its children.
		if (!go.activeSelf) {
			return;
		}
		string text = indent + go.name;
		if (go.transform.localPosition != Vector3.zero) {
			text += " " + go.transform.localPosition;
		}
		Image image = go.GetComponent<Image> ();
		if (image != null) {
			text += " image=" + (image.sprite == null ? "none" : image.sprite.name);
		}
		Text label = go.GetComponent<Text> ();
		if (label != null) {
			text += " text=\"" + label.text.Replace (Environment.NewLine, " | ") + "\"";
		}
		Slider slider = go.GetComponent<Slider> ();
		if (slider != null) {
			// The "0.##" format prints 0.5 as "0.5", 0.333 as "0.33" and 1 as "1".
			text += " value=" + slider.value.ToString ("0.##", CultureInfo.InvariantCulture);
		}
		Button button = go.GetComponent<Button> ();
		if (button != null) {
			text += button.interactable ? " [button]" : " [button, locked]";
		}
		AnimationEventsBehaviour anim = go.GetComponent<AnimationEventsBehaviour> ();
		// Printed only after a trigger, state or Play has set the state. The type name tells
		// Animator from Animation.
		if (anim != null && anim.state != "") {
			text += " (" + anim.GetType ().Name + ": " + anim.state + ")";
		}
		Console.WriteLine (text);
		for (int i = 0; i < go.transform.childCount; i++) {
			Show (go.transform.GetChild (i).gameObject, indent + "  ");
		}
	}
}
