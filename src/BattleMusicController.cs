/*
 * Plays a song and tracks where playback is in its beat data. Initialize must run first: it loads
 * the clip for a song id and sets volume from stage data, muted in manner mode. Each frame while
 * playing, Update advances the current bar index and the player and NPC action indices, and flags
 * the song finished in its last two seconds. Other controllers read the current bar and its owner
 * through GetCurrentBeatBar and GetCurrentPlayer.
 */
using UnityEngine;

public class BattleMusicController : MonoBehaviour {

	/// <summary>
	/// All three indices start at -1, meaning nothing has been reached yet; PlayMusicFromStart
	/// restores this.
	/// </summary>
	private int mBeatBarIndex = -1;
	private int mBeatMyActIndex = -1;
	private int mBeatNpcActIndex = -1;

	public int beatBarIndex{
		get{return mBeatBarIndex;}
	}

	public int beatMyActionIndex{
		get{return mBeatMyActIndex;} 
	}

	public int beatNpcActionIndex{
		get{return mBeatNpcActIndex;}
	}

	public BeatInfo beatInfo{
		get{return mBeatInfo;}
		set{mBeatInfo = value;}
	}

	const int ANDROID_RINGER_MODE_NORMAL = 2;
	private BeatInfo mBeatInfo;
	private AudioSource mAudioSource;
	private bool mIsMusicFinished;
	private StageData mStageData;

	public float length{
		get{return mAudioSource.clip.length;}
	}

	public float time{
		get{return mAudioSource.time;}
	}

	public float pitch{
		get{return mAudioSource.pitch;}
	}

	public void UpdatePitch(float pitch){
		mAudioSource.pitch = pitch;
	}


	private void UpdatePlayer(){
	}

	private void Awake()
	{
		Application.targetFrameRate = 60;
	}

	public void Initialize (int id , int difficulty) {
		mAudioSource = gameObject.GetComponent<AudioSource>();

		mAudioSource.Stop();
		AudioClip songClip = Resources.Load<AudioClip>(Util.GetMusicFilePath(id));
		mAudioSource.clip = songClip;

		mStageData = GameObject.Find ("StageData").GetComponent<StageData>();
		mAudioSource.volume = mStageData.GetBGMVolume();
		// Manner mode forces volume to 0 after the stage volume is applied, so the song still
		// plays silently and timing continues.
		if(Singleton<SoundPlayer>.instance.IsMannarMode())
		{
			mAudioSource.volume = 0;
		}
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {

		// Reads the clip before the checks below, so Initialize must have run; the flag rises once
		// playback is within 2 s of the clip's end.
		if (mAudioSource.time > mAudioSource.clip.length-2.0f){
			mIsMusicFinished = true;
		}

		if (mAudioSource && mBeatInfo!=null && mAudioSource.isPlaying){
			float time = mAudioSource.time;

			//  小節の消化
			if (mBeatBarIndex+1 < mBeatInfo.mBeatBarSequence.Count){
				float nextFirstBeatTime = mBeatInfo.mBeatBarSequence[mBeatBarIndex+1].mStartTime;
				// Advances at most one bar per frame, once the next bar's start time has passed.
				if (nextFirstBeatTime < time){
					mBeatBarIndex++;
					UpdatePlayer();
				}
			}

			// 自分のビートの消化
			if (mBeatMyActIndex+1 < mBeatInfo.mMyBeatActionSequence.Count){
				// Moves to the next action once it is nearer in time than the current one; with
				// timings 1.0 and 2.0 at time 1.6, the gaps 0.6 and 0.4 advance the index. At -1
				// the gap is measured from time 0.
				float currentDiff = (mBeatMyActIndex<0) ? 
					time: Mathf.Abs(time-mBeatInfo.mMyBeatActionSequence[mBeatMyActIndex].mBeatTiming);
				float nextDiff = Mathf.Abs(time-mBeatInfo.mMyBeatActionSequence[mBeatMyActIndex+1].mBeatTiming);
				if(currentDiff > nextDiff){
					mBeatMyActIndex++;
				}
			}
			
			// NPCのビートの消化
			if (mBeatNpcActIndex+1< mBeatInfo.mNpcBeatActionSequence.Count){
				// Same nearest-beat tracking for the NPC sequence, at most one step per frame.
				float currentDiff = (mBeatNpcActIndex<0) ? 
					time:Mathf.Abs(time-mBeatInfo.mNpcBeatActionSequence[mBeatNpcActIndex].mBeatTiming);
				float nextDiff = Mathf.Abs(time-mBeatInfo.mNpcBeatActionSequence[mBeatNpcActIndex+1].mBeatTiming);
				if(currentDiff > nextDiff){
					mBeatNpcActIndex++;
				}
			}
		}
	}

	/// <summary>
	/// Resetting the indices lets the beat tracking rerun from the first bar; Play below resumes
	/// without resetting.
	/// </summary>
	public void PlayMusicFromStart(){

		mIsMusicFinished = false;
		
		mBeatBarIndex = -1;
		mBeatMyActIndex = -1;
		mBeatNpcActIndex = -1;
		mAudioSource.Play();
	}

	public bool IsPlaying(){
		return mAudioSource.isPlaying;
	}

	public bool IsFinished(){
		return mIsMusicFinished;
	}

	public void Pause(){
		mAudioSource.Pause();
	}

	public void Play(){
		mAudioSource.Play();
	}

	public OnBeatBar GetCurrentBeatBar(){
		// Returns null before the first bar starts, while the index is still -1.
		if (mBeatBarIndex < 0 || mBeatBarIndex>= mBeatInfo.mBeatBarSequence.Count){
			return null;
		}
		return mBeatInfo.mBeatBarSequence[mBeatBarIndex];
	}

	public OnBeatBar GetNextBeatBar() {
		int nextBeat = mBeatBarIndex + 1;
		// Returns null after the last bar.
		if (nextBeat < 0 || nextBeat >= mBeatInfo.mBeatBarSequence.Count) {
			return (null);
		}
		return (mBeatInfo.mBeatBarSequence[nextBeat]);
	}

	public PlayerType GetCurrentPlayer(){
		OnBeatBar beatBarData = GetCurrentBeatBar();
		if (beatBarData != null){
			return beatBarData.mPlayer;
		}
		// None before the first bar, which BattleGuiBeatController treats as no change of owner.
		return PlayerType.None;
	}
}
