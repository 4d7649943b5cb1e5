using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on a fresh engine, with PlayerPrefs in a temporary file, and keeps
/// what the game prints.
/// </summary>
public class Host : IDisposable {
	protected StringWriter mOut = new StringWriter ();
	private TextWriter mStdout = Console.Out;
	private TextWriter mStderr = Console.Error;
	protected string mPrefsFile = Path.GetTempFileName ();

	public Host () {
		File.Delete (mPrefsFile);
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", mPrefsFile);
		Environment.SetEnvironmentVariable ("RANDOM_SEED", "1");
		Environment.SetEnvironmentVariable ("RINGER_MODE", null);
		typeof (Singleton<SoundPlayer>).GetField ("obj", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Console.SetOut (mOut);
		Console.SetError (mOut);
		Scenes.Setup ();
	}

	public virtual void Dispose () {
		Console.SetOut (mStdout);
		Console.SetError (mStderr);
		File.Delete (mPrefsFile);
	}

	protected string Output {
		get { return mOut.ToString (); }
	}

	/// <summary>
	/// What was printed since Output had this length.
	/// </summary>
	protected string Since (int mark) {
		return Output.Substring (mark);
	}

	protected void Load (string scene) {
		Program.Load (scene);
	}

	protected void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	protected static T Find<T> (string path) where T : Component {
		return Program.FindPath (path).GetComponent<T> ();
	}

	protected static BattleMusicController Music {
		get { return Find<BattleMusicController> ("MusicController"); }
	}

	protected static BattleScoringController Scoring {
		get { return Find<BattleScoringController> ("ScoringController"); }
	}

	/// <summary>
	/// From the title to a battle whose song has just started.
	/// </summary>
	protected void StartBattle (int stage, int difficulty) {
		Load ("TopScene");
		EnterBattle (stage, difficulty);
	}

	protected void EnterBattle (int stage, int difficulty) {
		Run ("click StartButton", "wait 0.5", "click Stage" + stage, "click SelectDifficulty/" + new string[] { "", "Easy", "Normal", "Hard" } [difficulty] + "/Button", "wait 1");
		for (int i = 0; i < 1200 && (GameObject.Find ("MusicController") == null || !Music.IsPlaying ()); i++) {
			Program.Frames (1);
		}
		Assert.True (Music.IsPlaying ());
	}

	protected static OnBeatAction Beat (int index) {
		return Music.beatInfo.mMyBeatActionSequence [index];
	}

	/// <summary>
	/// Gives the beat's move, or another, offset seconds from its timing (the game takes the move
	/// on the gesture's second frame).
	/// </summary>
	protected void Answer (int beat, float offset, PlayerAction action) {
		while (Music.time < Beat (beat).mBeatTiming + offset - Program.FrameTime) {
			Program.Frames (1);
		}
		Run (Gesture (action));
	}

	protected void Answer (int beat, float offset) {
		Answer (beat, offset, Beat (beat).mPlayerAction);
	}

	protected void PlayToEnd () {
		while (!Music.IsFinished ()) {
			Program.Frames (1);
		}
	}

	/// <summary>
	/// Plays on to the end of the song and waits for the result's count-up.
	/// </summary>
	protected void PlayToResult () {
		PlayToEnd ();
		Run ("wait 8");
	}

	protected static string Gesture (PlayerAction action) {
		switch (action) {
		case PlayerAction.Right: return "flick 540 400 200 0";
		case PlayerAction.Left: return "flick 540 400 -200 0";
		case PlayerAction.Up: return "flick 540 400 0 200";
		case PlayerAction.Down: return "flick 540 400 0 -200";
		default: return "tap 540 400";
		}
	}
}
