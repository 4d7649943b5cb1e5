/*
 * Checks the rules behind the jobs: timing bands and their scores, combo resets, how gestures map
 * to moves, chart loading with includes and bad input, failing, the interstitial, timing digits,
 * music crossfades and hard-mode cues. Battle tests share Host's StartBattle and Answer, so each
 * beat is answered at a chosen offset from its timing. Loader tests skip the scenes and feed chart
 * text through Read. The include test points Engine.resourcesFolder at a temporary folder and
 * restores it afterwards.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : Host {

	[Fact]
	public void TimingBandsScoreSABAndAnEarlyMiss () {
		StartBattle (1, 1);
		// 0.6 seconds early is a miss. 0.1 late is S (50), 0.25 late is A (24) and 0.35 late is B
		// (8), giving 82.
		Answer (0, -0.6f);
		Answer (1, 0.1f);
		Answer (2, 0.25f);
		Answer (3, 0.35f);
		Run ("wait 0.2");
		Assert.Equal (50 + 24 + 8, Scoring.score);
		Assert.Equal (1, Scoring.rankSCount);
		Assert.Equal (1, Scoring.rankACount);
		Assert.Equal (1, Scoring.rankBCount);
		Assert.Equal (1, Scoring.rankMissCount);
		Assert.Equal (Rank.B, Scoring.latestResult.mRank);
	}

	[Fact]
	public void WrongDirectionAndRepeatResetTheCombo () {
		StartBattle (1, 1);
		Answer (0, 0f);
		Answer (1, 0f);
		// A wrong direction on beat 2 breaks the combo, so beat 3 starts again at 1.
		Answer (2, 0f, PlayerAction.Down);
		Answer (3, 0f);
		Run ("wait 0.1");
		Assert.Equal (1, Scoring.latestResult.mComboCount);
		// Answering beat 3 a second time resets the combo too, and neither this answer nor the
		// wrong one scores. Beats 0, 1, 3 and 4 make 200, and the best combo stays 2.
		Answer (3, 0.15f);
		Answer (4, 0f);
		Run ("wait 0.1");
		Assert.Equal (1, Scoring.latestResult.mComboCount);
		Assert.Equal (2, Scoring.maxComboCount);
		Assert.Equal (4 * 50, Scoring.score);
	}

	/// <summary>
	/// Reads the animator state right after the gesture, then waits 0.6 seconds so the next move
	/// starts from rest.
	/// </summary>
	private string PlayerMove (string gesture) {
		Run (gesture);
		string state = GameObject.FindWithTag ("Player").GetComponent<Animator> ().state;
		Run ("wait 0.6");
		return state;
	}

	[Fact]
	public void FlicksGiveTheirDirectionShortMovesTapAndTheTopFifthIsIgnored () {
		StartBattle (1, 1);
		Assert.Equal ("animState=2", PlayerMove ("flick 540 400 200 0"));
		Assert.Equal ("animState=1", PlayerMove ("flick 540 400 -200 0"));
		// The diagonal 100,100 gives animState 3, the same move as Up.
		Assert.Equal ("animState=3", PlayerMove ("flick 540 400 100 100"));
		Assert.Equal ("animState=4", PlayerMove ("flick 540 400 0 -200"));
		// A 50-pixel flick is too short for a direction and counts as a tap.
		Assert.Equal ("animState=5", PlayerMove ("flick 540 400 50 0"));
		// A touch at y 1540 is ignored (state 0), while one at y 1530 still counts as a tap.
		Assert.Equal ("animState=0", PlayerMove ("tap 540 1540"));
		Assert.Equal ("animState=5", PlayerMove ("tap 540 1530"));
	}

	/// <summary>
	/// Parses chart text given as a string, so no chart file is needed.
	/// </summary>
	private BeatInfo Read (string chart) {
		BeatInfoLoader loader = new BeatInfoLoader ();
		loader.beatInfo = new BeatInfo ();
		loader.ReadCSV (new StringReader (chart));
		return loader.beatInfo;
	}

	[Fact]
	public void LoaderFollowsIncludesAndReadsTheOptionalFifthColumn () {
		string folder = Engine.resourcesFolder;
		// A fresh temporary resources folder lets the include line find Part.txt; the finally
		// block deletes it and restores the old folder.
		Engine.resourcesFolder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Directory.CreateDirectory (Path.Combine (Engine.resourcesFolder, "BeatInfo"));
		File.WriteAllText (Path.Combine (Engine.resourcesFolder, "BeatInfo/Part.txt"),
			"ActionUnitSequence-Begin\nStart,My,2.0,1,4.0\nAction,My,2.0,Up,Rotation\nAction,My,2.5,Tap\nEnd,My,4.0\nActionUnitSequence-End\n");
		try {
			BeatInfo info = Read ("include,Part\nActionUnitSequence-Begin\nStart,Npc,4.0,1,6.0\nAction,Npc,4.0,Left\nEnd,Npc,6.0\nActionUnitSequence-End\n");
			Assert.Equal (2, info.mBeatBarSequence.Count);
			Assert.Single (info.mNpcBeatActionSequence);
			Assert.Equal (6f, info.mBeatBarMaxLength);
			Assert.Equal (PlayerAction.Up, info.mMyBeatActionSequence [0].mPlayerAction);
			// The fifth column gives Rotation on the first action; the second action has no fifth
			// column and reads as None.
			Assert.Equal (PlayerDifficultyAction.Rotation, info.mMyBeatActionSequence [0].mPlayerDifficultyAction);
			Assert.Equal (PlayerDifficultyAction.None, info.mMyBeatActionSequence [1].mPlayerDifficultyAction);
		} finally {
			Directory.Delete (Engine.resourcesFolder, true);
			Engine.resourcesFolder = folder;
		}
	}

	[Fact]
	public void LoaderDropsASequenceMissingItsEnd () {
		// Without ActionUnitSequence-End the whole sequence is dropped and a message is printed.
		BeatInfo info = Read ("ActionUnitSequence-Begin\nStart,Npc,2.0,1,4.0\nAction,Npc,2.0,Tap\nEnd,Npc,4.0\n");
		Assert.Empty (info.mBeatBarSequence);
		Assert.Empty (info.mNpcBeatActionSequence);
		Assert.Contains ("missing ActionUnitSequence-End", Output);
	}

	[Fact]
	public void FailingUnlocksNothingAndSavesNoScore () {
		// Playing to the end with no input fails the stage.
		StartBattle (1, 1);
		PlayToResult ();
		Assert.Contains ("[analytics] Stage1_1_Failed", Output);
		Assert.NotNull (GameObject.Find ("ResultStampFailed"));
		Assert.Null (GameObject.Find ("ResultStampClear"));
		Assert.False (PlayerPrefs.HasKey ("Open_2"));
		Assert.False (PlayerPrefs.HasKey ("Open_1_2"));
		Assert.False (PlayerPrefs.HasKey ("HighScore_1_1"));
		// The ones digit of the Bad count reads 8, as 28 does.
		Assert.Equal ("SpriteNum8", Find<Image> ("ResultPanel/BattleResult/Bad/Score/Num0").sprite.name);
	}

	[Fact]
	public void InterstitialAfterTheResultShowsThenReturnsToStageSelect () {
		Environment.SetEnvironmentVariable ("RANDOM_SEED", "2");
		// Setup runs again so the new seed takes effect.
		Scenes.Setup ();
		StartBattle (1, 1);
		PlayToResult ();
		int mark = Output.Length;
		Run ("click ResultPanel/BattleResult/Button", "wait 0.1");
		Assert.Contains ("[ads] interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown and closed", Since (mark));
		Assert.Contains ("[scene] TopScene loaded", Since (mark));
		Assert.Equal (5000f, GameObject.Find ("TopPanel").transform.localPosition.x);
	}

	[Fact]
	public void TimingDigitsCoverMinusTenToTen () {
		Load ("TopScene");
		// At 10 the display shows a plus sign with Num1 = 1 and Num0 = 0. At 0 it keeps the plus
		// sign and hides Num1.
		Run ("click StartButton", "click SettingsButton", "slider SliderTiming 10");
		GameObject timing = Program.FindPath ("SettingsPanel/Timing");
		Func<string, string> sprite = name => timing.transform.FindChild (name).GetComponent<Image> ().sprite.name;
		Assert.Equal ("SignedP", sprite ("Signed"));
		Assert.True (timing.transform.FindChild ("Num1").gameObject.activeSelf);
		Assert.Equal ("Sprite1", sprite ("Num1"));
		Assert.Equal ("Sprite0", sprite ("Num0"));
		Run ("slider SliderTiming -10");
		Assert.Equal ("SignedM", sprite ("Signed"));
		Assert.Equal ("Sprite0", sprite ("Num0"));
		Run ("slider SliderTiming 0");
		Assert.Equal ("SignedP", sprite ("Signed"));
		Assert.False (timing.transform.FindChild ("Num1").gameObject.activeSelf);
		Assert.Equal ("Sprite0", sprite ("Num0"));
	}

	[Fact]
	public void NewMusicCrossfadesAndResumeSkipsTheFadedOut () {
		Load ("TopScene");
		SoundPlayer sound = Singleton<SoundPlayer>.instance;
		// The music fades in over one second: about 0.4 at 0.5 seconds, half of the 0.8 target,
		// and 0.8 by 1.1 seconds.
		sound.playBGM (SoundPlayer.SeName.TitleBgm, 1f);
		AudioSource first = Find<AudioSource> ("BGMPlayer");
		Run ("wait 0.5");
		Assert.InRange (first.volume, 0.35f, 0.45f);
		Run ("wait 0.6");
		Assert.Equal (0.8f, first.volume);
		sound.playBGM (SoundPlayer.SeName.TitleBgm, 1f);
		// The first player is renamed so that Find picks up the new one while the old one fades
		// out.
		first.name = "Fading";
		AudioSource second = Find<AudioSource> ("BGMPlayer");
		Run ("wait 0.5");
		Assert.InRange (first.volume, 0.35f, 0.45f);
		Assert.InRange (second.volume, 0.35f, 0.45f);
		Run ("wait 0.6");
		Assert.False (first.isPlaying);
		Assert.Equal (0.8f, second.volume);
		// After a crossfade, resuming plays only the new player; the faded one stays stopped.
		sound.pauseBGM ();
		Assert.False (second.isPlaying);
		sound.playBGM ();
		Assert.True (second.isPlaying);
		Assert.False (first.isPlaying);
	}

	/// <summary>
	/// Returns the first cue on the panel that matches, or null if none does.
	/// </summary>
	private static Transform Cue (Func<Transform, bool> match) {
		Transform panel = GameObject.Find ("MainGuiPanel").transform;
		for (int i = 0; i < panel.childCount; i++) {
			if (match (panel.GetChild (i))) {
				return panel.GetChild (i);
			}
		}
		return null;
	}

	[Fact]
	public void HardCuesHideTheirMoveUntilArrivalAndSpin () {
		PlayerPrefs.SetInt ("Open_1_3", 1);
		StartBattle (1, 3);
		while (Music.time < 8f) {
			Program.Frames (1);
		}
		// On Hard a cue first shows a question mark. 0.45 seconds later it shows the move of beat
		// 5.
		Transform question = Cue (c => c.FindChild ("Image").GetComponent<Image> ().sprite.name == "SpriteQuestion");
		Run ("wait 0.45");
		Assert.Equal ("Sprite" + Beat (5).mPlayerAction, question.FindChild ("Image").GetComponent<Image> ().sprite.name);
		while (Music.time < 13f) {
			Program.Frames (1);
		}
		// A |w| below 0.99 means the cue is turned more than about 16 degrees, so at least one cue
		// spins.
		Assert.NotNull (Cue (c => Math.Abs (c.rotation.w) < 0.99f));
	}
}
