/*
 * Plays background music and sound effects from Resources paths. The constructor maps each SeName
 * to a path, finds StageData for the stored volumes, and reads the Android ringer mode; any mode
 * other than normal sets a flag that forces volumes to zero. Music uses two BGMPlayer slots:
 * starting a track moves the current one into the fade-out slot and destroys whatever was already
 * fading there. The owner must call Update each frame so both players can advance.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer
{
		/// <summary>
		/// Value that getRingerMode returns for the normal ringer mode; silent or vibrate sets the
		/// silence flag.
		/// </summary>
		private const int ANDROID_RINGER_MODE_NORMAL = 2;
		/// <summary>
		/// Pairs a Resources path with a name; the clip stays null until playSE first loads it.
		/// </summary>
		private class AudioClipInfo
		{
				public AudioClipInfo (string resourceName, string name)
				{
						mResourceName = resourceName;
						mName = name;
				}
		
				public string mResourceName;
				public string mName;
				public AudioClip mClip;
		}
		private Dictionary<SeName,AudioClipInfo> mAudioClips = new Dictionary<SeName,AudioClipInfo> ();
		
		public SoundPlayer ()
		{
				mAudioClips.Add (SeName.TitleBgm, new AudioClipInfo ("Sounds/BGM/Title", "title"));
				mAudioClips.Add (SeName.InputTap, new AudioClipInfo ("Sounds/SE/se_tap", "se_tap"));
				mAudioClips.Add (SeName.InputFlick, new AudioClipInfo ("Sounds/SE/se_flick", "se_flick"));
				mAudioClips.Add (SeName.Clear, new AudioClipInfo ("Sounds/SE/se_clear", "se_clear"));
				mAudioClips.Add (SeName.Failed, new AudioClipInfo ("Sounds/SE/se_failed", "se_failed"));
				mAudioClips.Add (SeName.Cancel, new AudioClipInfo ("Sounds/SE/se_cancel", "se_cancel"));
				mAudioClips.Add (SeName.Select, new AudioClipInfo ("Sounds/SE/se_select", "se_select"));
				mAudioClips.Add (SeName.Appear, new AudioClipInfo ("Sounds/SE/se_appear", "se_appear"));
				mAudioClips.Add (SeName.BookDrop, new AudioClipInfo ("Sounds/SE/se_bookdrop", "se_bookdrop"));
				mAudioClips.Add (SeName.BookOpen, new AudioClipInfo ("Sounds/SE/se_bookopen", "se_bookopen"));
				mAudioClips.Add (SeName.BookSpin, new AudioClipInfo ("Sounds/SE/se_bookspin", "se_bookspin"));
				mAudioClips.Add (SeName.Guage, new AudioClipInfo ("Sounds/SE/se_guage", "se_guage"));
				mAudioClips.Add (SeName.TitleSelect, new AudioClipInfo ("Sounds/SE/se_titleselect", "se_titleselect"));
		
				// A scene object named StageData with a StageData component must exist when this
				// constructor runs.
				mStageData = GameObject.Find ("StageData").GetComponent<StageData> ();
		
				// The ringer mode is read once here, so the player does not see later changes to
				// the phone's mode.
				AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = player.GetStatic<AndroidJavaObject> ("currentActivity");
				AndroidJavaObject am = activity.Call<AndroidJavaObject> ("getSystemService", "audio");
				int ringerMode = am.Call<int> ("getRingerMode");
		
				if (ringerMode == ANDROID_RINGER_MODE_NORMAL) {
				} else {
						mIsMannarMode = true;
				}
		}
		
		public bool IsMannarMode ()
		{
				return mIsMannarMode;
		}
		
		/// <summary>
		/// Starts the track mapped to bgmName and fades the current one over fadeTime. Any key in
		/// the table is accepted, effect clips included. A name with no entry installs a BGMPlayer
		/// built without a path, which is never started or given a volume.
		/// </summary>
		public void playBGM (SoundPlayer.SeName bgmName, float fadeTime)
		{
				// Only two players are kept, so a fade-out still in progress is destroyed before
				// the current player takes its slot.
				if (fadeOutBGMPlayer != null) {
						fadeOutBGMPlayer.destory ();
				}
				if (curBGMPlayer != null) {
						curBGMPlayer.stopBGM (fadeTime);
						fadeOutBGMPlayer = curBGMPlayer;
				}
		
		
				if (!mAudioClips.ContainsKey (bgmName)) {
						curBGMPlayer = new BGMPlayer ();
				} else {
						curBGMPlayer = new BGMPlayer (mAudioClips [bgmName].mResourceName);
						// The volume is applied after play starts; in silent ringer mode it is
						// zero.
						float tempBGMVolume = mStageData.GetBGMVolume ();
						if (mIsMannarMode) {
								tempBGMVolume = 0f;
						}
						curBGMPlayer.playBGM (fadeTime);
						curBGMPlayer.updateVolume (tempBGMVolume);
				}
		}
		
		
		/// <summary>
		/// Resumes both slots, but skips a player whose hadFadeOut returns true so that a finished
		/// fade is not restarted.
		/// </summary>
		public void playBGM ()
		{
				if (curBGMPlayer != null && !curBGMPlayer.hadFadeOut ()) {
						curBGMPlayer.playBGM ();
				}
				if (fadeOutBGMPlayer != null && !fadeOutBGMPlayer.hadFadeOut ()) {
						fadeOutBGMPlayer.playBGM ();
				}
		}
		
		public void pauseBGM ()
		{
				if (curBGMPlayer != null) {
						curBGMPlayer.pauseBGM ();
				}
				if (fadeOutBGMPlayer != null) {
						fadeOutBGMPlayer.pauseBGM ();
				}
		}
		
		/// <summary>
		/// Fades out both players over fadeTime but leaves them in their slots.
		/// </summary>
		public void stopBGM (float fadeTime)
		{
				if (curBGMPlayer != null) {
						curBGMPlayer.stopBGM (fadeTime);
				}
				if (fadeOutBGMPlayer != null) {
						fadeOutBGMPlayer.stopBGM (fadeTime);
				}
		
		}
		
		/// <summary>
		/// Plays a one-shot effect and returns false only for a name with no table entry. The clip
		/// is loaded from Resources on first use and cached in its entry.
		/// </summary>
		public bool playSE (SeName seName)
		{
				if (!mAudioClips.ContainsKey (seName)) {
						return false;
				}
		
				AudioClipInfo info = mAudioClips [seName];
				if (info.mClip == null) {
						// If the resource is missing or is not an AudioClip, the as-cast leaves
						// mClip null, and the load is tried again on the next call.
						info.mClip = Resources.Load (info.mResourceName) as AudioClip;
				}
		
				// One shared GameObject with one AudioSource is created on first use and reused
				// for every effect.
				if (mSoundPlayerObj == null) {
						mSoundPlayerObj = new GameObject ("SoundPlayer");
						mAudioSource = mSoundPlayerObj.AddComponent<AudioSource> ();
				}
		
				// The audio property returns the AudioSource added above. The volume is read again
				// on each call, so a changed setting applies to the next effect.
				if (mIsMannarMode) {
						mSoundPlayerObj.audio.volume = 0f;
				} else {
						mSoundPlayerObj.audio.volume = mStageData.GetSEVolume ();
				}
				mAudioSource.PlayOneShot (info.mClip);
				return true;
		}
		
		/// <summary>
		/// Acts only while a music player exists. It then clears the silence flag, so later tracks
		/// and effects use the stored volumes.
		/// </summary>
		public void UpdateBGMVolume (float volume)
		{
				if (curBGMPlayer != null) {
						mIsMannarMode = false;
						curBGMPlayer.updateVolume (volume);
				}
		}
		
		/// <summary>
		/// Forwards the per-frame tick to both slots so their fades advance.
		/// </summary>
		public void Update ()
		{
				if (curBGMPlayer != null) {
						curBGMPlayer.update ();
				}
				if (fadeOutBGMPlayer != null) {
						fadeOutBGMPlayer.update ();
				}
		}
		
		/// <summary>
		/// Keys for the clip table. The constructor maps every member; TitleBgm is the only one
		/// pointing at a music path.
		/// </summary>
		public enum SeName
		{
				InputTap,
				InputFlick,
				Clear,
				Failed,
				Cancel,
				Select,
				TitleBgm,
				BookDrop,
				BookSpin,
				BookOpen,
				Guage,
				Appear,
				TitleSelect}
		;
		
		private StageData mStageData;
		/// <summary>
		/// Set when the ringer mode is not normal; only UpdateBGMVolume clears it.
		/// </summary>
		private bool mIsMannarMode;
		private GameObject mSoundPlayerObj;
		private AudioSource mAudioSource;
		/// <summary>
		/// curBGMPlayer is the playing track; fadeOutBGMPlayer is the previous one while it fades.
		/// </summary>
		private BGMPlayer curBGMPlayer;
		private BGMPlayer fadeOutBGMPlayer;
}
