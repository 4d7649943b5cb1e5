/*
 * Loads the title scene so that StageData's Start has read and saved the stage state, then checks
 * that state directly. The tests look at what a fresh save opens, when a high score is kept, and
 * that unlocks are written once and survive a new Stage being built.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The stage rules that the title and result screens rest on, through a StageData whose Start has
/// run in the title scene.
/// </summary>
public class StageRulesTests : Host {

	private StageData LoadStageData () {
		Load ("TopScene");
		return Find<StageData> ("StageData");
	}

	[Fact]
	public void FirstReadOpensOnlyStageOneAndEveryFirstDifficultyAndSavesThem () {
		StageData data = LoadStageData ();
		for (int id = 1; id <= 4; id++) {
			Assert.Equal (id == 1, data.GetStage (id).stageOpen);
			Assert.True (data.GetStage (id).easyOpen);
			Assert.False (data.GetStage (id).normalOpen);
			Assert.False (data.GetStage (id).hardOpen);
		}
		// The prefs file stores one key and its value per line, separated by a tab.
		string saved = System.IO.File.ReadAllText (mPrefsFile);
		Assert.Contains ("Open_1\t1", saved);
		Assert.Contains ("Open_4_1\t1", saved);
		Assert.DoesNotContain ("Open_2\t", saved);
	}

	[Fact]
	public void HighScoreIsKeptOnlyWhenHigher () {
		Stage stage = LoadStageData ().GetStage (2);
		// Only a higher score is saved; an equal or lower one returns false.
		Assert.True (stage.UpdateHighScore (3, 900));
		Assert.False (stage.UpdateHighScore (3, 900));
		Assert.False (stage.UpdateHighScore (3, 500));
		Assert.Equal (900, stage.hardHighScore);
		Assert.Equal (900, PlayerPrefs.GetInt ("HighScore_2_3"));
	}

	[Fact]
	public void UnlockIsWrittenOnceAndNeverCloses () {
		Stage stage = LoadStageData ().GetStage (3);
		Assert.True (stage.UpdateStageOpen ());
		Assert.False (stage.UpdateStageOpen ());
		Assert.True (stage.UpdateOpen (2));
		Assert.False (stage.UpdateOpen (2));
		Assert.True (stage.stageOpen);
		Assert.True (stage.normalOpen);
		PlayerPrefs.SetInt ("Open_3", 1);
		// A new Stage reads its open flags from PlayerPrefs, so it sees the earlier writes.
		Assert.True (new Stage (3, "Waltz Stage", 1, 2, 3).stageOpen);
		Assert.True (new Stage (3, "Waltz Stage", 1, 2, 3).normalOpen);
	}
}
