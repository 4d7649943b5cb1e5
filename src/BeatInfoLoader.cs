/*
 * Reads chart data for a stage and difficulty from Resources text assets into the BeatInfo that
 * the caller assigned through beatInfo. Each line is split on commas, and its first field picks
 * the command. An "include" line loads another asset and feeds it through the TextReader overload,
 * recursively. An ActionUnitSequence-Begin line hands the same reader to ReadCsvOnBeatAction,
 * which consumes lines up to the matching End before the outer loop resumes. Nothing creates
 * mBeatInfo here, so it must be set before any ReadCSV call.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class BeatInfoLoader
{
    /// <summary>
    /// Stays null until the beatInfo setter runs; a Start or End line met while it is null throws
    /// NullReferenceException.
    /// </summary>
    private BeatInfo mBeatInfo;

    /// <summary>
    /// Used only for include paths; GetBeatFilePath repeats the same text as its own literal, so
    /// changing this field does not move the main chart files.
    /// </summary>
    public static string BEAT_RESOURCE_DIRECTORY = "BeatInfo/";

    public BeatInfo beatInfo
    {
        get
        {
            return mBeatInfo;
        }
        set
        {
            mBeatInfo = value;
        }
    }

    /// <summary>
    /// ビートファイルのパスを取得
    /// </summary>
    /// <returns>The beat file path.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="difficulty">Difficulty.</param>
    static string GetBeatFilePath(int id, int difficulty)
    {
        string directory = "BeatInfo/";
        // For example, id 2 and difficulty 1 give "BeatInfo/Beat2_1", a Resources path without
        // extension.
        string beatPath = directory + "Beat" + id.ToString() + "_" + difficulty.ToString();
        return beatPath;
    }

    /// <summary>
    /// ビート情報をcsv形式で読み込む
    /// </summary>
    /// <param name="id">ステージID.</param>
    /// <param name="difficulty">難易度.</param>
    public void ReadCSV(int id, int difficulty)
    {
        string line;
        // If no TextAsset exists at that path, Resources.Load returns null and the .bytes access
        // throws.
        TextReader reader = new StringReader(Encoding.UTF8.GetString((Resources.Load(GetBeatFilePath(id, difficulty)) as TextAsset).bytes));
        while ((line = reader.ReadLine()) != null)
        {
            string[] parameters = line.Split(',');
            switch (parameters[0])
            {
                // ビートアクションシーケンスが開始したら、ビート情報を取得する
                case "ActionUnitSequence-Begin":
                    // The shared reader is advanced past the sequence's End line, so this loop
                    // carries on with the line after it.
                    ReadCsvOnBeatAction(reader);
                    break;
                // ビート情報のインクルード
                case "include":
                // parameters[1] names the included asset relative to BEAT_RESOURCE_DIRECTORY; its
                // sequences are appended at this point in file order.
                TextReader reader_include = new StringReader(Encoding.UTF8.GetString((Resources.Load(BEAT_RESOURCE_DIRECTORY + parameters[1]) as TextAsset).bytes));
                    ReadCSV(reader_include);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// ビート情報をcsv形式で読み込む
    /// </summary>
    /// <param name="reader">Reader.</param>
    public void ReadCSV(TextReader reader)
    {
        // Same dispatch as ReadCSV(id, difficulty), but it reads from a reader the caller
        // supplies; included assets come through here and may include further ones.
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            string[] parameters = line.Split(',');
            switch (parameters[0])
            {
                // ビートアクションシーケンスが開始したら、ビート情報を取得する
                case "ActionUnitSequence-Begin":
                ReadCsvOnBeatAction(reader);
                break;
                // ビート情報のインクルード
                case "include":
                TextReader reader_include = new StringReader(Encoding.UTF8.GetString((Resources.Load(BEAT_RESOURCE_DIRECTORY + parameters[1]) as TextAsset).bytes));
                ReadCSV(reader_include);
                break;
                default:
                break;
            }
        }
    }


    /// <summary>
    /// ビートパーツ一つ分を解析
    /// </summary>
    /// <param name="reader">Reader.</param>
    private void ReadCsvOnBeatAction(TextReader reader)
    {
        // Bars and actions are gathered in local lists and committed only when End is reached, so
        // a sequence cut off by end of input adds nothing except any mBeatBarMaxLength raise.
        string line;

        // 解析した小節を格納する配列
        var readBeatBarSequence = new List<OnBeatBar>();
        // 解析したアクション情報を格納する配列（自分か、NPCか
        var readNpcActionSequence = new List<OnBeatAction>();
        var readMyActionSequence = new List<OnBeatAction>();
        // 現在解析している小節
        OnBeatBar act_bar = null;


        //ビートアクションシーケンス終了が見つかるまでループし続ける
        while ((line = reader.ReadLine()) != null)
        {
            string[] parameters = line.Split(',');
            switch (parameters[0])
            {
                // ビートアクションシーケンス終了
                case "ActionUnitSequence-End":
                // Each End line appends to the three lists, so several sequences, included ones
                // among them, add up in file order.
                mBeatInfo.mBeatBarSequence.AddRange(readBeatBarSequence);
                mBeatInfo.mMyBeatActionSequence.AddRange(readMyActionSequence);
                mBeatInfo.mNpcBeatActionSequence.AddRange(readNpcActionSequence);
                return;

                // 小節当たりの情報
                // Start, プレイヤー, 開始タイミング, 小節個数, 小節の終了タイミング
                case "Start":
                act_bar = new OnBeatBar();
                // Enum.Parse is case-sensitive and throws on a name that is not a PlayerType
                // member.
                act_bar.mPlayer = (PlayerType)Enum.Parse(typeof(PlayerType), parameters[1]);
                act_bar.mStartTime = float.Parse(parameters[2]);
                act_bar.mLatestActionIndex = 0;
                act_bar.mBarCount = int.Parse(parameters[3]);
                // Keeps the largest fifth field across all sequences and includes and is never
                // reset; for example, values 4.0 then 3.5 leave 4.0.
                if (mBeatInfo.mBeatBarMaxLength < float.Parse(parameters[4]))
                {
                    mBeatInfo.mBeatBarMaxLength = float.Parse(parameters[4]);
                }
                break;

                // 小節の終了
                // End, プレイヤー, 終了タイミング
                case "End":
                // Only the time in parameters[2] is read; the player field on an End line is
                // ignored.
                act_bar.mEndTime = float.Parse(parameters[2]);
                // A bar is listed only on End; a second Start before End replaces act_bar and
                // drops the open bar from the bar list, though its actions stay in the player
                // lists.
                readBeatBarSequence.Add(act_bar);
                break;

                // 小節の中での動作
                // Action, プレイヤー, タイミング, アクション, 難易度用アクション
                case "Action":
                // 実行するプレイヤー
                PlayerType player = (PlayerType)Enum.Parse(typeof(PlayerType), parameters[1]);
                // 実行するアクションシーケンス
                List<OnBeatAction> usedSequence;
                // Any player value other than PlayerType.My goes to the NPC list.
                if (player == PlayerType.My) { usedSequence = readMyActionSequence; } else { usedSequence = readNpcActionSequence; }

                OnBeatAction act_action = new OnBeatAction();
                act_action.mPlayerAction = (PlayerAction)Enum.Parse(typeof(PlayerAction), parameters[3]);
                act_action.mBeatTiming = float.Parse(parameters[2]);

                // The fifth field is optional; a four-field Action line gets
                // PlayerDifficultyAction.None.
                if (parameters.Length >= 5)
                {
                    act_action.mPlayerDifficultyAction = (PlayerDifficultyAction)Enum.Parse(typeof(PlayerDifficultyAction), parameters[4]);
                } else
                {
                    act_action.mPlayerDifficultyAction = PlayerDifficultyAction.None;
                }

                // The same OnBeatAction instance goes into the player list and the current bar. An
                // Action line before any Start finds act_bar null and throws on the next line.
                usedSequence.Add(act_action);
                act_bar.mBeatActionSequence.Add(act_action);
                break;

                default:
                break;
            }
        }
        // Reached only when input ends before ActionUnitSequence-End; it only logs, and the
        // caller's loop then finds end of input too.
        Debug.LogError("BeatActionUnitSequence.ReadCSV: ParseError - missing ActionUnitSequence-End");
    }
}
