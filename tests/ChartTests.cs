/*
 * Loads the title scene so that StageData is set up, then reads the chart of each stage from 1 to
 * 4 at each of the three difficulties with a fresh BeatInfoLoader. Each chart is checked against
 * that stage's song and border scores.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The shipped charts and songs, read as the battle reads them.
/// </summary>
public class ChartTests : Host {

	[Fact]
	public void EveryChartAlternatesOwnersMatchesCuesClearsItsBorderAndFitsItsSong () {
		Load ("TopScene");
		StageData data = Find<StageData> ("StageData");
		for (int id = 1; id <= 4; id++) {
			AudioClip song = Resources.Load<AudioClip> (Util.GetMusicFilePath (id));
			Stage stage = data.GetStage (id);
			int[] borders = { stage.easyBorderScore, stage.normalBorderScore, stage.hardBorderScore };
			for (int difficulty = 1; difficulty <= 3; difficulty++) {
				BeatInfoLoader loader = new BeatInfoLoader ();
				loader.beatInfo = new BeatInfo ();
				loader.ReadCSV (id, difficulty);
				BeatInfo info = loader.beatInfo;
				for (int i = 0; i < info.mBeatBarSequence.Count; i++) {
					// Bars must alternate owners starting with the NPC: even indexes are Npc and
					// odd ones are My.
					Assert.Equal (i % 2 == 0 ? PlayerType.Npc : PlayerType.My, info.mBeatBarSequence [i].mPlayer);
				}
				Assert.Equal (info.mNpcBeatActionSequence.Count, info.mMyBeatActionSequence.Count);
				// An all-S run must beat the border by more than four S scores.
				Assert.True (info.mMyBeatActionSequence.Count * BattleScoringController.mScoreS > borders [difficulty - 1] + 4 * BattleScoringController.mScoreS);
				// The song must run at least two seconds past the end of the last bar.
				Assert.True (song.length >= info.mBeatBarSequence [info.mBeatBarSequence.Count - 1].mEndTime + 2f);
			}
		}
	}
}
