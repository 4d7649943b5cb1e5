// The host's part: builds in code, as the engine's scene and prefab files would, the objects,
// names, tags, children and components that the scripts look up, the buttons' and sliders'
// wiring, and the animation events. Art is blank: every empty public Sprite field gets a blank
// Sprite named after the field.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	public static void Setup () {
		// Each scene is registered by name with the method that builds it. Prefabs are made once
		// here rather than per scene.
		Engine.Reset ();
		Engine.RegisterScene ("TopScene", TopScene);
		Engine.RegisterScene ("BattleScene", BattleScene);
		Engine.RegisterScene ("AdTestScene", AdTestScene);
		Prefabs ();
	}

	private static GameObject Obj (string name, GameObject parent) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.SetParent (parent.transform);
		}
		return go;
	}

	private static GameObject Prefab (string path) {
		// The object is named after the last path segment, so "Prefabs/Character/NPC3" gives
		// "NPC3". It is registered under the full path, which Prefabs later uses to load it back
		// through Resources.Load.
		GameObject go = new GameObject (path.Substring (path.LastIndexOf ('/') + 1));
		Engine.RegisterAsset (path, go);
		return go;
	}

	private static Button Btn (string name, GameObject parent, Action onClick) {
		Button button = Obj (name, parent).AddComponent<Button> ();
		// The host's click command invokes this listener after checking the button is active and
		// interactable.
		button.onClick.AddListener (onClick);
		return button;
	}

	private static void Images (GameObject parent, params string[] names) {
		foreach (string name in names) {
			Obj (name, parent).AddComponent<Image> ();
		}
	}

	/// <summary>
	/// Arguments come in threes: key, delay, method. A length that is not a multiple of three runs
	/// past the array end. Convert.ToSingle accepts either int or float delays.
	/// </summary>
	private static T Events<T> (GameObject go, params object[] keyDelayMethod) where T : AnimationEventsBehaviour {
		T anim = go.AddComponent<T> ();
		for (int i = 0; i < keyDelayMethod.Length; i += 3) {
			anim.AddEvent ((string)keyDelayMethod [i], Convert.ToSingle (keyDelayMethod [i + 1]), (string)keyDelayMethod [i + 2]);
		}
		return anim;
	}

	private static Slider MakeSlider (string name, GameObject parent, float min, float max, Action onChange) {
		Slider slider = Obj (name, parent).AddComponent<Slider> ();
		slider.minValue = min;
		slider.maxValue = max;
		// The new value is discarded; handlers read the slider themselves. The stub calls this
		// only when the clamped value changes.
		slider.onValueChanged.AddListener (v => onChange ());
		return slider;
	}

	/// <summary>
	/// Fills only public instance fields whose type is exactly Sprite and which are still null, so
	/// a sprite already set is kept. The method then recurses into every child.
	/// </summary>
	private static void BlankSprites (GameObject go) {
		foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour> ()) {
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (f.FieldType == typeof (Sprite) && f.GetValue (c) == null) {
					Sprite sprite = new Sprite ();
					sprite.name = f.Name;
					f.SetValue (c, sprite);
				}
			}
		}
		for (int i = 0; i < go.transform.childCount; i++) {
			BlankSprites (go.transform.GetChild (i).gameObject);
		}
	}

	private static void BlankSprites () {
		// Covers only the roots present at the time of the call, so each scene builder calls it
		// after all its objects exist. AdTestScene never calls it.
		foreach (GameObject root in Engine.roots) {
			BlankSprites (root);
		}
	}

	public static void TopScene () {
		Obj ("StageData", null).AddComponent<StageData> ();
		TopSceneController top = Obj ("TopSceneController", null).AddComponent<TopSceneController> ();

		GameObject topPanel = Obj ("TopPanel", null);
		topPanel.AddComponent<TopPanel> ();
		// Firing the OnPassive trigger sends OnPassiveCallback to TopPanel 0.3 seconds of active
		// frames later.
		Events<Animator> (topPanel, "OnPassive", 0.3f, "OnPassiveCallback");
		Btn ("StartButton", topPanel, top.OnClickTopStartButton);

		GameObject basePanel = Obj ("BasePanel", null);
		GameObject selector = Obj ("StageSelector", basePanel);
		selector.AddComponent<StageSelector> ();
		for (int i = 1; i <= 4; i++) {
			// Copying into id gives each lambda its own value. Capturing the loop variable would
			// make all four buttons see 5, its value after the loop.
			int id = i;
			Btn ("Stage" + id, selector, () => top.OnClickStageSelect (id));
		}
		Btn ("SettingsButton", basePanel, top.OnClickSettings);
		Btn ("BackButton", basePanel, top.OnClickBackTop);

		GameObject popUp = Obj ("PopUpPanel", null);
		GameObject select = Obj ("SelectDifficulty", popUp);
		select.AddComponent<SelectDifficulty> ();
		Events<Animation> (select, "OnPassive", 0.3f, "OnPassiveCallback");
		Images (select, "StageName", "StageImage");
		string[] difficulties = { "Easy", "Normal", "Hard" };
		for (int i = 0; i < 3; i++) {
			// Easy, Normal and Hard map to 1, 2 and 3.
			int difficulty = i + 1;
			GameObject d = Obj (difficulties [i], select);
			GameObject score = Obj ("Score", d);
			score.AddComponent<ScoreText> ();
			Images (score, "Num0", "Num1", "Num2", "Num3", "Num4");
			Button button = Btn ("Button", d, () => top.OnClickStageBattleStart (difficulty));
			button.gameObject.AddComponent<Image> ();
			button.gameObject.AddComponent<Animation> ();
			Images (button.gameObject, "Image");
		}
		// Three objects are named BackButton, so the host's click needs a full path such as
		// "PopUpPanel/SelectDifficulty/BackButton" or "BasePanel/BackButton".
		Btn ("BackButton", select, top.OnClickBackStageSelectFromDifficulty);

		GameObject settings = Obj ("SettingsPanel", popUp);
		SettingsPanel settingsPanel = settings.AddComponent<SettingsPanel> ();
		Events<Animation> (settings, "OnPassive", 0.3f, "OnPassiveCallback");
		MakeSlider ("SliderBGM", settings, 0f, 1f, top.OnBGMValueChange);
		MakeSlider ("SliderSE", settings, 0f, 1f, top.OnSEValueChange);
		// The controller handler runs first, then the panel's, on each change within -10 to 10.
		MakeSlider ("SliderTiming", settings, -10f, 10f, () => { top.OnTimingValueChange (); settingsPanel.OnTimingValueChange (); });
		Images (Obj ("Timing", settings), "Num0", "Num1", "Signed");
		Btn ("BackButton", settings, top.OnClickBackStageSelectFromSettings);

		GameObject loading = Obj ("LoadingPanel", null);
		loading.AddComponent<LoadingPanel> ();
		// OnLoading leads to MoveToBattle and OnLoadingEnd to OnLoadingEndCallBack, each 0.5
		// seconds after its trigger.
		Events<Animator> (loading, "OnLoading", 0.5f, "MoveToBattle", "OnLoadingEnd", 0.5f, "OnLoadingEndCallBack");

		// Unlike the BattleScene version, this PausePanel has no PausePanel component; it is only
		// a parent.
		GameObject pause = Obj ("Pause", Obj ("PausePanel", null));
		Btn ("ExitButton", pause, top.OnClickExit);
		Btn ("CancelButton", pause, top.OnClickExitCancel);
		BlankSprites ();
	}

	public static void BattleScene () {
		Obj ("StageData", null).AddComponent<StageData> ();
		BattleSceneController scene = Obj ("SceneController", null).AddComponent<BattleSceneController> ();
		Obj ("CameraController", null).AddComponent<BattleCameraController> ();
		Obj ("Main Camera", null).AddComponent<Camera> ();
		Obj ("Sub Camera", null).AddComponent<Camera> ();
		Obj ("PlayerNode", null);
		Obj ("MotionController", null).AddComponent<BattleSceneMotionController> ();
		Obj ("Controllers", null);
		GameObject stageInfo = Obj ("StageInfo", null);
		stageInfo.AddComponent<BattleStageInfo> ();
		Images (stageInfo, "IconImage", "NameImage");
		GameObject title = Obj ("TitleImage", null);
		title.AddComponent<TitleImage> ();
		title.AddComponent<Image> ();
		Events<Animator> (title, "OnPassive", 3f, "AnimationCallback");

		GameObject canvas = Obj ("MainCanvas", null);
		// The canvas matches the 1080 x 1920 size of the Screen stub.
		canvas.AddComponent<RectTransform> ().sizeDelta = new Vector2 (1080f, 1920f);
		GameObject seekBar = Obj ("SeekBeatBar", Obj ("MainGuiBarPanel", canvas));
		seekBar.AddComponent<GuiBeatSeekBeatBar> ();
		Obj ("Point", seekBar);
		// With the end point below, this makes the seek bar run from x = -400 to x = 400 at y =
		// 1700, 800 units wide.
		Obj ("StartPoint", seekBar).transform.localPosition = new Vector3 (-400f, 1700f, 0f);
		Obj ("EndPoint", seekBar).transform.localPosition = new Vector3 (400f, 1700f, 0f);
		Obj ("MainGuiPanel", canvas);
		Obj ("MainGuiEffectPanel", canvas);
		GameObject combo = Obj ("GuiComboMark", canvas);
		combo.AddComponent<GuiComboMark> ();
		combo.AddComponent<Animator> ();
		foreach (string num in new string[] { "Num11", "Num21", "Num22", "Num31", "Num32", "Num33" }) {
			Images (Obj (num, combo), "Image");
		}
		GameObject score = Obj ("GuiScoreText", canvas);
		score.AddComponent<GuiScoreText> ();
		score.AddComponent<Animator> ();
		Images (score, "ImageNum0", "ImageNum1", "ImageNum2", "ImageNum3", "ImageNum4");
		Obj ("TouchPanel", canvas);
		Btn ("PauseButton", canvas, scene.OnClickMusicPause);

		GameObject loading = Obj ("LoadingPanel", null);
		loading.AddComponent<LoadingPanel> ();
		Events<Animator> (loading, "OnLoadingEnd", 0.5f, "OnLoadingEndCallBack", "OnLoadingToTop", 0.5f, "MoveToTop");
		GameObject pausePanel = Obj ("PausePanel", null);
		pausePanel.AddComponent<PausePanel> ();
		GameObject pause = Obj ("Pause", pausePanel);
		Btn ("ResumeButton", pause, scene.OnClickMusicStart);
		Btn ("TopButton", pause, scene.OnClickToTop);
		GameObject readyPanel = Obj ("ReadyPanel", null);
		readyPanel.AddComponent<ReadyPanel> ();
		GameObject ready = Obj ("Ready", readyPanel);
		ready.AddComponent<ReadyPanelReady> ();
		// Each of the two triggers sends its callback three seconds after it fires.
		Events<Animator> (ready, "OnReadyGo", 3f, "OnCallBackReadyCount", "OnReadyGoForPause", 3f, "OnCallBackReadyCountForPause");

		GameObject resultPanel = Obj ("ResultPanel", null);
		resultPanel.AddComponent<BattleResultPanel> ();
		GameObject result = Obj ("BattleResult", resultPanel);
		foreach (string row in new string[] { "Score", "Combo", "Perfect", "Good", "Nice", "Bad" }) {
			// Each row gets the path row/Score, for example
			// "ResultPanel/BattleResult/Combo/Score", with a BattleResultPanelScore and five digit
			// images.
			Digits (Obj ("Score", Obj (row, result)));
		}
		GameObject achievement = Obj ("Achievement", result);
		Digits (Obj ("Border", achievement));
		// The achievement slider ranges from 0 to 100 and has no handler.
		MakeSlider ("Slider", achievement, 0f, 100f, () => {});
		Images (result, "StageName", "StageImage");
		Images (Obj ("Difficulty", result), "Background", "Image");
		Btn ("Button", result, scene.OnClickToTopWithAd);
		Obj ("ResultStampClear", resultPanel).AddComponent<Animator> ();
		Obj ("ResultStampFailed", resultPanel).AddComponent<Animator> ();

		GameObject debug = Obj ("DebugController", null);
		foreach (string name in new string[] { "DebugModeText", "DebugMusicTimeText", "DebugMusicPlayerText", "DebugActionScoreListText" }) {
			Obj (name, debug).AddComponent<Text> ();
		}
		BlankSprites ();
	}

	/// <summary>
	/// Gives five digit images, Num0 to Num4, beside a BattleResultPanelScore.
	/// </summary>
	private static void Digits (GameObject go) {
		go.AddComponent<BattleResultPanelScore> ();
		Images (go, "Num0", "Num1", "Num2", "Num3", "Num4");
	}

	public static void AdTestScene () {
		Obj ("AdNetworkTest", null).AddComponent<AdNetworkTest> ();
		Obj ("AdlantisManager", null).AddComponent<AdlantisManager> ();
		Obj ("AdlantisInterstitial", null).AddComponent<AdlantisInterstitial> ();
	}

	private static void Prefabs () {
		GameObject stick = Prefab ("Prefabs/GuiBeat/GuiBeatJoyStick");
		stick.AddComponent<GuiBeatJoyStick> ();
		Events<Animator> (stick, "OnActionEffect", 0.2f, "OnEffectCallBack");
		Images (Obj ("TapPoint", stick), "Image");
		Images (Obj ("ActionEffect", stick), "Image");
		GameObject outer = Obj ("Image", Obj ("Outer", stick));
		// The Outer image is 160 by 160 units.
		outer.AddComponent<RectTransform> ().sizeDelta = new Vector2 (160f, 160f);
		outer.AddComponent<Image> ();

		GameObject tapPoint = Prefab ("Prefabs/GuiBeat/GuiBeatTapPoint");
		tapPoint.AddComponent<GuiBeatTapPoint> ();
		tapPoint.AddComponent<Animator> ();
		GameObject instruct = Prefab ("Prefabs/GuiBeat/GuiBeatSeekInstruct");
		instruct.AddComponent<GuiBeatSeekInstruct> ();
		Events<Animator> (instruct, "OnActive", 0.2f, "OnActiveCallBack", "OnPassive", 0.2f, "OnPassiveCallBack");
		Images (instruct, "Image");
		GameObject rank = Prefab ("Prefabs/GuiBeat/GuiBeatSeekRank");
		rank.AddComponent<GuiBeatSeekRank> ();
		rank.AddComponent<Animator> ();

		Character ("Prefabs/Character/Player", "Player", "EndPlayerM");
		for (int i = 1; i <= 4; i++) {
			Character ("Prefabs/Character/NPC" + i, "NPC", "EndNPCM");
			GameObject book = Prefab ("Prefabs/Stage/Stage" + i + "Book");
			book.AddComponent<StageBook> ();
			book.AddComponent<FloorEffect> ().starEff = new GameObject[] { Obj ("Star", book), Obj ("Star", book) };
			// Events keyed "" are queued when the animator first ticks. Each delay counts from
			// that moment, so the book drops at 0.5 s, opens at 1 s, spins at 1.5 s, shows stars
			// at 2 s and hides them at 3 s.
			Events<Animator> (book, "", 0.5f, "OnDropBook", "", 1f, "OnOpenBook", "", 1.5f, "OnSpinBook", "", 2f, "OnStar", "", 3f, "OffStar");
			// Each controller is registered as an asset, so i = 2 gives "Stage_P002" and
			// "Stage_N002".
			Asset ("Animations/Stage_P00" + i, new RuntimeAnimatorController ());
			Asset ("Animations/Stage_N00" + i, new RuntimeAnimatorController ());
		}
		Prefab ("Effects/Smoke").AddComponent<ParticleSystem> ();
		Prefab ("Effects/Onpu").AddComponent<ParticleSystem> ();
		GameObject floor = Prefab ("Effects/FloorEffect");
		floor.AddComponent<ParticleSystem> ();
		floor.AddComponent<FloorEffectChecker> ();
		// Only these four GuiBeat prefabs are loaded back and given blank sprites. The characters,
		// books and effects get none here.
		foreach (string path in new string[] { "Prefabs/GuiBeat/GuiBeatJoyStick", "Prefabs/GuiBeat/GuiBeatSeekInstruct", "Prefabs/GuiBeat/GuiBeatSeekRank", "Prefabs/GuiBeat/GuiBeatTapPoint" }) {
			BlankSprites ((GameObject)Resources.Load (path));
		}
	}

	private static void Asset (string path, UnityEngine.Object asset) {
		// The asset name is the last path segment, as in Prefab.
		asset.name = path.Substring (path.LastIndexOf ('/') + 1);
		Engine.RegisterAsset (path, asset);
	}

	private static void Character (string path, string tag, string endStartMotion) {
		GameObject body = Prefab (path);
		body.tag = tag;
		// Once the animator starts, StartUp sends the motion-end method (EndPlayerM or EndNPCM)
		// after 2 seconds.
		Events<Animator> (body, "StartUp", 2f, endStartMotion);
		body.AddComponent<MotionChecker> ();
		body.AddComponent<FaceAnimController> ();
		GameObject face = Obj ("Face", body);
		// The face tag is the body tag plus "Face", giving PlayerFace or NPCFace.
		face.tag = tag + "Face";
		// Animator.SetInteger fires "eyeState=1" only when the value changes, so setting 1 twice
		// in a row queues one EndBlink.
		Events<Animator> (face, "eyeState=1", 0.2f, "EndBlink", "eyeState=2", 0.2f, "EndBlink");
		face.AddComponent<FaceMotionChecker> ();
	}
}
