/*
 * Drives the game through Host's scene and command helpers, one test per player-facing job. The
 * jobs covered are the title and stage select, the stage pop-up, settings, loading a battle, the
 * intro, play, pause, the result, the exit dialog, silent ringer mode and the ad test screen. Most
 * tests start from the title scene. Some first seed PlayerPrefs to unlock stages or set scores.
 * Each test then checks scene objects, sprite names, saved prefs and the lines the game prints to
 * the captured output. Battle tests go through StartBattle, and answer beats at their exact timing
 * with Answer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One short test for each job the game offers, through the example's scenes and commands.
/// </summary>
public class JobTests : Host {
	/// <summary>
	/// Prefix of every banner line the ads layer prints, followed by its event.
	/// </summary>
	private const string Banner = "[ads] banner YOUR_ANDROID_BANNER_AD_UNIT_ID ";

	/// <summary>
	/// Digit and state displays are checked by the name of the sprite their Image shows.
	/// </summary>
	private static string Sprite (string path) {
		return Find<Image> (path).sprite.name;
	}

	[Fact]
	public void TitleOpensWithHiddenBannerAnalyticsAndStagesByUnlock () {
		// Unlocks stage 2 before the title reads the prefs, so its button comes up interactable
		// while stage 3 stays locked.
		PlayerPrefs.SetInt ("Open_2", 1);
		Load ("TopScene");
		// The banner is requested, then the Top analytics event is sent, then the banner is hidden
		// on the title.
		Assert.Contains (Banner + "requested\n[analytics] Top\n" + Banner + "hidden", Output);
		Assert.Equal (Vector3.zero, GameObject.Find ("TopPanel").transform.localPosition);
		Assert.True (Find<Button> ("StageSelector/Stage2").interactable);
		Assert.False (Find<Button> ("StageSelector/Stage3").interactable);
	}

	[Fact]
	public void StartGoesToStageSelectWithMusicAndBackPausesIt () {
		Load ("TopScene");
		Run ("click StartButton", "wait 0.5");
		AudioSource music = Find<AudioSource> ("BGMPlayer");
		// The title panel is moved out to x 5000 while stage select shows, and back to zero on
		// Back.
		Assert.Equal (5000f, GameObject.Find ("TopPanel").transform.localPosition.x);
		Assert.True (music.isPlaying);
		Assert.Equal ("Title", music.clip.name);
		// The banner is shown before the title music starts, so it is the last line printed before
		// that play line.
		Assert.EndsWith (Banner + "shown", Output.Substring (0, Output.IndexOf ("[audio] play Title")).Trim ());
		Run ("click BackButton");
		Assert.Equal (Vector3.zero, GameObject.Find ("TopPanel").transform.localPosition);
		Assert.False (music.isPlaying);
	}

	[Fact]
	public void StagePopUpShowsArtScoresAndLocksAndClosesOnBack () {
		// A score of 305 shows digits from the lowest up: Num0 is 5, Num2 is 3, and Num3 is hidden
		// because there is no fourth digit.
		PlayerPrefs.SetInt ("HighScore_1_1", 305);
		Load ("TopScene");
		Run ("click StartButton", "click Stage2");
		// Stage 2 is locked on a fresh save, so clicking it opens no pop-up.
		Assert.Null (GameObject.Find ("PopUpPanel"));
		Run ("click Stage1");
		Assert.Equal ("Stage1Name", Sprite ("SelectDifficulty/StageName"));
		Assert.Equal ("SpriteNum5", Sprite ("SelectDifficulty/Easy/Score/Num0"));
		Assert.Equal ("SpriteNum3", Sprite ("SelectDifficulty/Easy/Score/Num2"));
		Assert.False (Find<Image> ("SelectDifficulty/Easy/Score/Num3").gameObject.activeSelf);
		// Normal is locked on stage 1 until Easy is cleared, so its button shows the disabled
		// sprite and clicking it loads no battle.
		Assert.Equal ("SioriDisabled", Sprite ("SelectDifficulty/Normal/Button"));
		Run ("click SelectDifficulty/Normal/Button", "wait 1");
		Assert.DoesNotContain ("BattleScene", Output);
		Run ("click SelectDifficulty/BackButton", "wait 0.5");
		Assert.Null (GameObject.Find ("PopUpPanel"));
	}

	[Fact]
	public void SettingsSaveVolumesAndTimingShowDigitsAndApplyBGMVolume () {
		Load ("TopScene");
		Run ("click StartButton", "click SettingsButton");
		// 0.8 is the BGM volume on a fresh save.
		Assert.Equal (0.8f, Find<Slider> ("SliderBGM").value);
		// Timing -7 shows a minus sign and a single 7 digit, and the cancel sound of Back plays at
		// the new SE volume.
		Run ("slider SliderBGM 0.5", "slider SliderSE 0.3", "slider SliderTiming -7", "click SettingsPanel/BackButton");
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("BGMVolume"));
		Assert.Equal (-7, PlayerPrefs.GetInt ("Timing"));
		Assert.Equal (0.5f, Find<AudioSource> ("BGMPlayer").volume);
		Assert.Contains ("[audio] se_cancel (volume 0.30)", Output);
		Assert.Equal ("SignedM", Sprite ("SettingsPanel/Timing/Signed"));
		Assert.Equal ("Sprite7", Sprite ("SettingsPanel/Timing/Num0"));
	}

	[Fact]
	public void DifficultyLoadsTheBattleOfThatStageAndDifficulty () {
		PlayerPrefs.SetInt ("Open_2", 1);
		// Open_2 unlocks stage 2 and Open_2_2 unlocks its Normal difficulty, so the difficulty
		// click goes through.
		PlayerPrefs.SetInt ("Open_2_2", 1);
		Load ("TopScene");
		Run ("click StartButton", "click Stage2", "click SelectDifficulty/Normal/Button");
		// The loading panel is brought to zero at once, before the battle scene loads.
		Assert.Equal (Vector3.zero, GameObject.Find ("LoadingPanel").transform.localPosition);
		Run ("wait 1");
		// The battle's analytics event is named Stage, then the stage, an underscore and the
		// difficulty.
		Assert.Contains ("[scene] BattleScene loaded\n[analytics] Stage2_2", Output);
		Assert.Equal (2, GlobalObject.getInstance ().BattleSceneParam.mStage);
		Assert.Equal (2, GlobalObject.getInstance ().BattleSceneParam.mDifficulty);
	}

	[Fact]
	public void IntroSetsUpTheStageAndCharactersThenCountsIntoPlay () {
		StartBattle (1, 1);
		Assert.Equal (4, GameObject.Find ("Controllers").transform.childCount);
		// Stage 1 on Easy has 28 beats for the player to answer.
		Assert.Equal (28, Music.beatInfo.mMyBeatActionSequence.Count);
		Assert.NotNull (GameObject.Find ("Stage1Book(Clone)"));
		Assert.Null (GameObject.Find ("TitleImage"));
		Assert.Equal ("StageIcon1", Sprite ("StageInfo/IconImage"));
		Assert.Contains ("[audio] se_bookdrop", Output);
		Assert.Contains ("[audio] se_appear", Output);
		// The player stands at x 4 and the NPC at x -4.
		Assert.Equal (new Vector3 (4f, 0.25f, 2f), GameObject.FindWithTag ("Player").transform.position);
		Assert.Equal (new Vector3 (-4f, 0.25f, 2f), GameObject.FindWithTag ("NPC").transform.position);
		Assert.Equal ("Stage_N001(Clone)", GameObject.FindWithTag ("NPC").GetComponent<Animator> ().runtimeAnimatorController.name);
		Assert.Equal (Mode.Play, Find<BattleSceneController> ("SceneController").mode);
		Assert.True (Find<Button> ("PauseButton").interactable);
		Assert.Contains ("[audio] play Stage1 (volume 0.80)", Output);
	}

	[Fact]
	public void PlayShowsCuesScoresAnswersAndMissesTheUnanswered () {
		StartBattle (1, 1);
		// By 2.2 seconds the first cue is on the panel and the NPC is in its teaching state.
		Run ("wait 2.2");
		Transform cue = GameObject.Find ("MainGuiPanel").transform.GetChild (0);
		float y = cue.localPosition.y;
		Assert.Equal ("teachState=2", GameObject.FindWithTag ("NPC").GetComponent<Animator> ().state);
		Run ("wait 1");
		// One second later the cue has moved down but is still above 385.
		Assert.InRange (cue.localPosition.y, 385f, y - 1f);
		Answer (0, 0f);
		Assert.Equal ("animState=2", GameObject.FindWithTag ("Player").GetComponent<Animator> ().state);
		Answer (1, 0f);
		Answer (2, 0f);
		Run ("wait 1");
		// Beats 0 to 2 each score 50 as S, giving 150. Beat 3 passes unanswered during the wait
		// and counts as the one miss.
		Assert.Equal (150, Scoring.score);
		Assert.Equal (3, Scoring.rankSCount);
		Assert.Equal (1, Scoring.rankMissCount);
		// 150 puts a 5 in the tens digit, ImageNum1. The combo shows 3.
		Assert.Equal ("SpriteNum5", Sprite ("GuiScoreText/ImageNum1"));
		Assert.Equal ("SpriteNum3", Sprite ("GuiComboMark/Num11/Image"));
		Assert.Equal ("OnActiveMiss", GameObject.Find ("MainGuiEffectPanel").transform.GetChild (0).GetComponent<Animator> ().state);
	}

	[Fact]
	public void PauseShowsPanelAndBannerAndResumeGoesOnFromTheSameTime () {
		StartBattle (1, 1);
		Run ("wait 1", "click PauseButton");
		float paused = Music.time;
		Assert.NotNull (GameObject.Find ("PausePanel"));
		Assert.EndsWith (Banner + "shown", Output.Trim ());
		// Resuming counts down first, so 2.9 seconds after Resume the song time has not moved.
		Run ("wait 2", "click ResumeButton", "wait 2.9");
		Assert.Equal (paused, Music.time);
		Run ("wait 0.2");
		Assert.True (Music.IsPlaying ());
		// By 3.1 seconds the song plays again, at most 0.2 seconds past where it was paused.
		Assert.InRange (Music.time, paused, paused + 0.2f);
		Assert.Null (GameObject.Find ("PausePanel"));
		Assert.Equal (Mode.Play, Find<BattleSceneMotionController> ("MotionController").mode);
		// The back key pauses the battle the same way as the pause button.
		Run ("back");
		Assert.False (Music.IsPlaying ());
		// Going to the background also pauses the battle and brings the panel back.
		Run ("click ResumeButton", "wait 3.2", "background");
		Assert.NotNull (GameObject.Find ("PausePanel"));
		int mark = Output.Length;
		Run ("click TopButton", "wait 1");
		Assert.Contains ("[scene] TopScene loaded", Since (mark));
	}

	[Fact]
	public void PerfectPlayClearsSavesTheScoreAndUnlocksAndCountsUpTheResult () {
		StartBattle (1, 1);
		// Answering all 28 beats at their timing gives 28 S results.
		for (int i = 0; i < 28; i++) {
			Answer (i, 0f);
		}
		PlayToResult ();
		Assert.Contains ("[analytics] Stage1_1_Clear", Output);
		// 28 × 50 gives a saved high score of 1400. Clearing unlocks stage 2 and Normal on stage
		// 1.
		Assert.Equal (1400, PlayerPrefs.GetInt ("HighScore_1_1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Open_2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Open_1_2"));
		Assert.NotNull (GameObject.Find ("ResultStampClear"));
		Assert.Equal (100f, Find<Slider> ("ResultPanel/BattleResult/Achievement/Slider").value);
		// 1400 gives Num3 = 1 and Num2 = 4. A combo of 28 puts 2 in its Num1, and 28 perfects put
		// 8 in Num0.
		Assert.Equal ("SpriteNum1", Sprite ("ResultPanel/BattleResult/Score/Score/Num3"));
		Assert.Equal ("SpriteNum4", Sprite ("ResultPanel/BattleResult/Score/Score/Num2"));
		Assert.Equal ("SpriteNum2", Sprite ("ResultPanel/BattleResult/Combo/Score/Num1"));
		Assert.Equal ("SpriteNum8", Sprite ("ResultPanel/BattleResult/Perfect/Score/Num0"));
		Assert.True (Find<Button> ("ResultPanel/BattleResult/Button").gameObject.activeInHierarchy);
	}

	[Fact]
	public void ResultButtonReturnsToStageSelect () {
		StartBattle (1, 1);
		PlayToResult ();
		int mark = Output.Length;
		Run ("click ResultPanel/BattleResult/Button", "wait 1");
		// Under the seed 1 that Host sets, no interstitial comes before the return; RuleTests
		// shows one under seed 2.
		Assert.DoesNotContain ("[ads] interstitial", Since (mark));
		Assert.Contains ("[scene] TopScene loaded", Since (mark));
		Assert.Equal (5000f, GameObject.Find ("TopPanel").transform.localPosition.x);
		Assert.True (Find<AudioSource> ("BGMPlayer").isPlaying);
	}

	[Fact]
	public void BackKeyOnTopAsksToExitCancelClosesAndExitQuits () {
		Load ("TopScene");
		Run ("back");
		// The back key on the title opens the exit dialog; Cancel closes it without quitting.
		Assert.NotNull (GameObject.Find ("Pause"));
		Run ("click CancelButton");
		Assert.Null (GameObject.Find ("PausePanel"));
		Assert.False (Engine.quitRequested);
		Run ("back", "click ExitButton");
		Assert.True (Engine.quitRequested);
	}

	[Fact]
	public void SilentRingerPlaysMusicSongAndEffectsAtVolumeZero () {
		// Ringer mode 0 is read when the scene loads and silences music, effects and the battle
		// song alike.
		Environment.SetEnvironmentVariable ("RINGER_MODE", "0");
		Load ("TopScene");
		Run ("click StartButton");
		Assert.Equal (0f, Find<AudioSource> ("BGMPlayer").volume);
		Assert.Contains ("[audio] se_titleselect (volume 0.00)", Output);
		Run ("wait 0.1");
		EnterBattle (1, 1);
		Assert.Equal (0f, Find<AudioSource> ("MusicController").volume);
	}

	[Fact]
	public void AdTestScreenAnswersItsButtonsAndAdLantis () {
		Load ("AdTestScene");
		// The ad test scene sets up its banner and interstitial as soon as it loads.
		Assert.Contains ("[ads] AdLantis banner at Bottom", Output);
		Assert.Contains ("[unity]interstitialAdRequestComplete", Output);
		Run ("gui Banner Request", "gui Banner Show", "gui Banner Hide", "gui IS Show");
		// Each banner event line follows the echoed command that caused it, and a destroyed line
		// comes right after hidden.
		Assert.Contains (Banner + "requested\n> gui Banner Show\n" + Banner + "shown\n> gui Banner Hide\n" + Banner + "hidden\n" + Banner + "destroyed", Output);
		Assert.Contains ("[ads] interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID requested", Output);
	}
}
