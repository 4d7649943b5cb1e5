using System.Collections.Generic;

/// <summary>
/// 譜面の解析結果
/// </summary>
public class BeatInfo
{
    /// <summary>
    /// 小節の最大経過時間
    /// </summary>
    public float mBeatBarMaxLength;
    /// <summary>
    /// 小節のリスト
    /// </summary>
    public List<OnBeatBar> mBeatBarSequence = new List<OnBeatBar>();
    /// <summary>
    /// NPCの譜面配列
    /// </summary>
    public List<OnBeatAction> mNpcBeatActionSequence = new List<OnBeatAction>();
    /// <summary>
    /// プレイヤーの譜面配列
    /// </summary>
    public List<OnBeatAction> mMyBeatActionSequence = new List<OnBeatAction>();
};
