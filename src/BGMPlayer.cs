using UnityEngine;

/// <summary>
/// Loops one BGM clip on its own GameObject, with a fade in and a fade out that update moves on.
/// The object belongs to the scene it was made in; once it is gone every call does nothing.
/// </summary>
public class BGMPlayer {

	enum State {
		Wait,
		FadeIn,
		Play,
		FadeOut,
		Stop,
	}

	private GameObject mPlayerObj;
	private AudioSource mAudioSource;
	private State mState = State.Wait;
	private float mVolume = 1f;
	private float mFadeTime;
	private float mFadeProgress;
	private float mFadeOutVolume;
	private bool mHadFadeOut;

	// Plays nothing.
	public BGMPlayer () {}

	public BGMPlayer (string resourceName) {
		mPlayerObj = new GameObject ("BGMPlayer");
		mAudioSource = mPlayerObj.AddComponent<AudioSource> ();
		mAudioSource.clip = Resources.Load (resourceName) as AudioClip;
		mAudioSource.loop = true;
	}

	/// <summary>
	/// Starts from the beginning, fading in over fadeTime seconds; 0 starts at full volume.
	/// </summary>
	public void playBGM (float fadeTime) {
		if (mAudioSource == null) {
			return;
		}
		mFadeTime = fadeTime;
		mFadeProgress = 0f;
		mState = (fadeTime > 0f) ? State.FadeIn : State.Play;
		mAudioSource.volume = (fadeTime > 0f) ? 0f : mVolume;
		mAudioSource.Play ();
	}

	// Resumes after pauseBGM.
	public void playBGM () {
		if (mAudioSource == null || mState == State.Stop || mAudioSource.isPlaying) {
			return;
		}
		mAudioSource.Play ();
	}

	public void pauseBGM () {
		if (mAudioSource == null) {
			return;
		}
		mAudioSource.Pause ();
	}

	/// <summary>
	/// Fades out over fadeTime seconds, then stops; 0 stops at once.
	/// </summary>
	public void stopBGM (float fadeTime) {
		if (mAudioSource == null || mState == State.Stop) {
			return;
		}
		if (fadeTime > 0f) {
			mState = State.FadeOut;
			mFadeTime = fadeTime;
			mFadeProgress = 0f;
			mFadeOutVolume = mAudioSource.volume;
		} else {
			EndFadeOut ();
		}
	}

	public bool hadFadeOut () {
		return mHadFadeOut;
	}

	public void updateVolume (float volume) {
		mVolume = volume;
		if (mAudioSource != null && mState == State.Play) {
			mAudioSource.volume = volume;
		}
	}

	// Called every frame; a paused player keeps its fade where it is.
	public void update () {
		if (mAudioSource == null || !mAudioSource.isPlaying) {
			return;
		}
		if (mState == State.FadeIn) {
			mFadeProgress += Time.deltaTime;
			if (mFadeProgress >= mFadeTime) {
				mState = State.Play;
				mAudioSource.volume = mVolume;
			} else {
				mAudioSource.volume = mVolume * mFadeProgress / mFadeTime;
			}
		} else if (mState == State.FadeOut) {
			mFadeProgress += Time.deltaTime;
			if (mFadeProgress >= mFadeTime) {
				EndFadeOut ();
			} else {
				mAudioSource.volume = mFadeOutVolume * (1f - mFadeProgress / mFadeTime);
			}
		}
	}

	private void EndFadeOut () {
		mAudioSource.Stop ();
		mState = State.Stop;
		mHadFadeOut = true;
	}

	public void destory () {
		if (mPlayerObj != null) {
			Object.Destroy (mPlayerObj);
		}
	}
}
