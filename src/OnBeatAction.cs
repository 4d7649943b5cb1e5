using UnityEngine;

/// <summary>
/// 指定されたタイミングで実行される行動情報
/// </summary>
public class OnBeatAction : BeatElement
{
    /// <summary>
    /// 実行する行動
    /// </summary>
    public PlayerAction mPlayerAction;

    /// <summary>
    /// 行動させるタイミング
    /// </summary>
    public float mBeatTiming;

    /// <summary>
    /// Defaults to None and is set by the loader only from the optional fifth column.
    /// </summary>
    public PlayerDifficultyAction mPlayerDifficultyAction = PlayerDifficultyAction.None;
};
