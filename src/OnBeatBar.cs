using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 指定時間内で有効になるオブジェクト
/// </summary>
public class OnBeatBar : BeatElement
{
    /// <summary>
    /// どちらのプレイヤーの皿か
    /// </summary>
    public PlayerType mPlayer;

    /// <summary>
    /// 開始時間
    /// </summary>
    public float mStartTime;

    /// <summary>
    /// 終了時間
    /// </summary>
    public float mEndTime;

    /// <summary>
    /// 実行した要素数
    /// </summary>
    public int mLatestActionIndex;

    /// <summary>
    /// 小節の数
    /// </summary>
    public int mBarCount;

    /// <summary>
    /// 組み込むビートキー
    /// </summary>
    public List<OnBeatAction> mBeatActionSequence = new List<OnBeatAction>();
};
