/*
 * Spawns and animates the player and NPC characters for a stage. Start loads the player prefab,
 * one of four NPC prefabs chosen by STAGE, per-stage animator controllers and a smoke effect, and
 * hides the effect and spray points. PlayerMotion and TeachMotion set an Animator integer for one
 * action and start a countdown; CountTimer and CountTeachTimer then reset the animation and drop
 * the character to the recorded action position. In Play mode, Update glides each idle character
 * back toward its home position and turns the effect points on once. Start motions suspend that
 * glide until the matching End call.
 */
using UnityEngine;

public class BattleMotionController : MonoBehaviour {


	public enum Mode{
		Ready1 = 1,
		Ready2 = 2,
		Play = 3,
		Retry = 4,
		StageSelect = 5,
	}

	/// <summary>
	/// Effects and the home glide only run in Play; the other modes have no behaviour in this
	/// class.
	/// </summary>
	Mode mMode = Mode.Ready1;

	public Mode mode{
		get{return mMode;}
		set{mMode = value;}
	}


	/// <summary>
	/// プレイヤーのモーション状態を増減
	/// </summary>
	public bool isAction;

	/// <summary>
	/// True while an NPC action animation is counting down; it blocks the NPC home glide.
	/// </summary>
	public  bool isTeach;

	/// <summary>
	/// アクションModeなってから見る
	/// </summary>
	public float TIMER = 0.5f;

	/// <summary>
	/// タイマー
	/// </summary>
	private float actionTimer;

	/// <summary>
	/// Read once in Start to pick the NPC prefab and animators; only values 1 to 4 spawn an NPC.
	/// </summary>
	public int STAGE = 1;

	/// <summary>
	/// アクションModeなってから見る
	/// </summary>
	public float TEACHTIMER = 0.5f;

	/// <summary>
	/// タイマー
	/// </summary>
	private float teachTimer;

	private GameObject initPlayer;
	private GameObject initNpc;
	private GameObject player;
	private GameObject npc;
	private Animator pAnimt;
	private Animator nAnimt;
	/// <summary>
	/// Home positions the characters glide back to; replaced by SetPlayerPosition and
	/// SetNpcPosition.
	/// </summary>
	private Vector3 defPPos;
	/// <summary>
	/// Position recorded when an action starts; the end of the countdown puts the character back
	/// here with y forced to 0.25.
	/// </summary>
	private Vector3 actPpos;
	/// <summary>
	/// Position at the end of the previous Update, used to undo large jumps made between frames.
	/// </summary>
	private Vector3 lastPpos;
	private Vector3 lastNpos;
	private Vector3 actNpos;
	private Vector3 defNPos;
	/// <summary>
	/// Set by the start motions; while true the matching character is not glided home.
	/// </summary>
	private bool isStartP;
	private bool isStartN;
	/// <summary>
	/// Makes SetEffect run only on the first Play-mode frame.
	/// </summary>
	private bool isSet;


	private GameObject[] effects;
	private GameObject[] sprays;

	private GameObject smoke;
		

	void Start(){
		// Stores STAGE as it already is; prefabs and animators below are chosen from that value.
		SetStage (STAGE);
		//プレイヤーの初期設定
		initPlayer = Resources.Load("Prefabs/Character/Player") as GameObject;
		// Player and NPC share the spawn point (0, -10, 100) and face backwards with a 180-degree
		// turn about Y.
		Instantiate(initPlayer,new Vector3(0,-10,100),Quaternion.Euler(0,180,0));		
		//NPCの初期設　
		switch(STAGE){
		case 1:
			initNpc = Resources.Load("Prefabs/Character/NPC1") as GameObject;
			Instantiate(initNpc,new Vector3(0,-10,100),Quaternion.Euler(0,180,0));
			break;
		case 2:
			initNpc = Resources.Load ("Prefabs/Character/NPC2") as GameObject;
			Instantiate(initNpc,new Vector3(0,-10,100),Quaternion.Euler(0,180,0));
			break;
		case 3:
			initNpc = Resources.Load ("Prefabs/Character/NPC3") as GameObject;
			Instantiate(initNpc,new Vector3(0,-10,100),Quaternion.Euler(0,180,0));
			break;
		case 4:
			initNpc = Resources.Load ("Prefabs/Character/NPC4") as GameObject;
			Instantiate(initNpc,new Vector3(0,-10,100),Quaternion.Euler(0,180,0));
			break;
		default:
			break;
		}

		//アクションのリミット初期処理
		actionTimer = TIMER;
		teachTimer = TEACHTIMER;

		//プレイヤーとNPCのモーション
		player = GameObject.FindWithTag("Player");
		npc = GameObject.FindWithTag("NPC");
		pAnimt = player.GetComponent<Animator>();
		nAnimt = npc.GetComponent<Animator>();
		// Home positions start wherever the spawned characters stand.
		defPPos = player.transform.position;
		defNPos = npc.transform.position;


		SetAnimation (STAGE);

		// Effect and spray points start hidden and are shown by SetEffect when Play mode begins.
		effects = GameObject.FindGameObjectsWithTag("EffectPoint");
		for (int i = 0; i < effects.Length; i++) 
		{
			effects [i].SetActive(false);
		}

		sprays = GameObject.FindGameObjectsWithTag("SprayPoint");
		for (int i = 0; i < sprays.Length; i++) 
		{
			sprays [i].SetActive(false);
		}


		smoke = Resources.Load ("Effects/Smoke") as GameObject;
		// The loaded prefab is also kept in smoke for the position setters.
		Instantiate (smoke, new Vector3 (0, -10, 100), Quaternion.identity);


	}


	public void SetPlayerPosition(Vector3 pos)
	{
		Vector3 vec3 = pos;
		// Smoke appears 3 units above and 3 units back along z from the new home, e.g. (2, 0, 10)
		// gives smoke at (2, 3, 7).
		vec3.y += 3f;
		vec3.z -= 3f;
		Instantiate (smoke, vec3, Quaternion.identity);

		// Only the home changes here; Update moves the player there over the following frames.
		defPPos = pos;

	}

	public void SetNpcPosition(Vector3 pos)
	{
		Vector3 vec3 = pos;
		vec3.y += 3f;
		vec3.z -= 3f;
		Instantiate (smoke, vec3, Quaternion.identity);

		defNPos = pos;
	}


	void Update(){

		Debug.Log ("mode"+mMode);

		if (!isSet && mMode == Mode.Play) 
		{
			Debug.Log ("EffectSet");
			SetEffect();
			isSet = true;
		}
			

		//プレイヤーの座標を移動させる処理
		if (!isAction && mMode == Mode.Play && !isStartP) 
		{
			
			// Distance is measured before moving, so the snap and jump checks below see this
			// frame's starting gap.
			float dist = Vector3.Distance (player.transform.position, defPPos);

			// The step is proportional to the remaining gap, so the glide slows as it closes; a
			// 2-unit gap at 60 fps moves about 0.017 units this frame.
			float speed = Time.deltaTime * dist /2f;
			player.transform.position = Vector3.MoveTowards (player.transform.position, defPPos, speed);

			// Within 0.1 units the player snaps onto home and its facing is restored.
			if (dist <= 0.1f) {
				player.transform.position = defPPos;
				player.transform.localRotation = Quaternion.Euler(0, 180, 0);
			}

			// When 3 or more units away, the position is reset to last frame's end and stepped
			// from there, so any displacement from elsewhere since then is discarded.
			if (dist >= 3f) {
				player.transform.position = lastPpos;
				player.transform.position = Vector3.MoveTowards (player.transform.position, defPPos, speed);
			}

		}


		//NPCの座標を移動させる処理
		if (!isTeach && mMode == Mode.Play && !isStartN) 
		{
			// Same glide as the player, for the NPC and gated on isTeach.
			float dist = Vector3.Distance (npc.transform.position, defNPos);

			float speed = Time.deltaTime * dist /2f;
			npc.transform.position = Vector3.MoveTowards (npc.transform.position, defNPos, speed);

			if (dist <= 0.1f) {
				npc.transform.position = defNPos;
				npc.transform.localRotation = Quaternion.Euler(0, 180, 0);
			}

			if (dist >= 3f) {
				npc.transform.position = lastNpos;
				npc.transform.position = Vector3.MoveTowards (npc.transform.position, defNPos, speed);
			}
		}
			


		//アクションスタートで時間を計測し最終モーションに戻す

		//プレイヤーのアクション
		if(isAction){
			CountTimer ();

		}
		//NPCのアクション
		if(isTeach){
			CountTeachTimer ();
		}

		//プレイヤーのラストポジションを更新
		if (player) 
		{
			lastPpos = player.transform.position;
		}

		//NPCのラストポジションを更新
		if (npc) 
		{
			lastNpos = npc.transform.position;
		}
	
	
	}

	//プレイヤーのリミット時間制御メソッド
	void CountTimer(){
		// With TIMER at 0.5 the action lasts about 30 frames at 60 fps before the reset below.
		actionTimer -= Time.deltaTime;
		if (actionTimer <= 0f) 
		{
			pAnimt.SetInteger ("animState", 0);
			isAction = false;
			actionTimer = TIMER;
			player.transform.localRotation = Quaternion.Euler(0, 180, 0);

			// The height is forced to 0.25 while x and z come from the position recorded when the
			// action started.
			actPpos.y = 0.25f;
			player.transform.position = actPpos;
		}
	}

	/// <summary>
	/// Mirrors CountTimer for the NPC, using teachState, TEACHTIMER and actNpos.
	/// </summary>
	void CountTeachTimer(){
		teachTimer -= Time.deltaTime;
		if (teachTimer <= 0f) 
		{
			nAnimt.SetInteger ("teachState", 0);
			isTeach = false;
			teachTimer = TEACHTIMER;
			npc.transform.localRotation = Quaternion.Euler(0, 180, 0);

			actNpos.y = 0.25f;
			npc.transform.position = actNpos;
		}
	}


	/// <summary>
	/// アクションモーションがtureかfalseかを判別
	/// </summary>
	/// <returns>アクションモーションが実行中はtrue　実行完了でfalse</returns>
	public bool IsAction(){
		return isAction;
	}

	/// <summary>
	/// モーション実行完了までの、リミットを取る
	/// </summary>
	/// <returns>アクションのリミット時間</returns>
	public float ActionLimit()
	{
		// Remaining seconds of the current player action; equals TIMER when idle.
		return actionTimer;
	}
		
	/// <summary>
	///アクションモーションがtureかfalseかを判別
	/// </summary>
	/// <returns>アクションモーションが実行中はtrue　実行完了でfalse</returns>
	public bool IsTeach()
	{
		return isTeach;
	}

	/// <summary>
	/// モーション実行完了までの、リミットを取る
	/// </summary>
	/// <returns>アクションのリミット時間</returns>
	public float TeachLimit()
	{
		return teachTimer;
	}


	/// <summary>
	/// NPC Animator Controller
	/// MusicManager Call for npc motion
	/// </summary>
	/// <param name="action">アクションが入る</param>
	public void TeachMotion(PlayerAction action){

		// Left, Right, Up, Down and Tap map to teachState 1 to 5; any other action changes
		// nothing.
		switch (action) {
		case PlayerAction.Left:
			// Playing Default first restarts the animator so a repeated action replays from the
			// beginning.
			nAnimt.Play("Default");
			nAnimt.SetInteger ("teachState", 1);
			nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			// An action arriving mid-countdown restarts the timer and snaps the NPC home, so the
			// new action starts from home rather than from the interrupted pose.
			if (isTeach) 
			{
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
			}
			//アクション状態のvec3を格納
			actNpos = npc.transform.position;


			isTeach = true;
			break;

		case PlayerAction.Right :
			nAnimt.Play("Default");
			nAnimt.SetInteger ("teachState", 2);
			nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isTeach) 
			{
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
			}
			//アクション状態のvec3を格納
			actNpos = npc.transform.position;
			

			isTeach = true;
			break;

		case PlayerAction.Up :
			nAnimt.Play("Default");
			nAnimt.SetInteger ("teachState", 3);
			nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isTeach) 
			{
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
			}
			//アクション状態のvec3を格納
			actNpos = npc.transform.position;


			isTeach = true;
			break;
			
		case PlayerAction.Down :
			nAnimt.Play("Default");
			nAnimt.SetInteger ("teachState", 4);
			nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isTeach) 
			{
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
			}
			//アクション状態のvec3を格納
			actNpos = npc.transform.position;


			isTeach = true;
			break;

		case PlayerAction.Tap :
			nAnimt.Play("Default");
			nAnimt.SetInteger ("teachState", 5);
			nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isTeach) 
			{
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
			}
			//アクション状態のvec3を格納
			actNpos = npc.transform.position;


			isTeach = true;
			break;

		default:
			break;
		}

	}


	/// <summary>
	/// プレイヤー Animator Controller
	/// アクションのコンポーネントにアクセスしアニメーションを実行
	/// </summary>
	/// <param name="action">アクションモーション</param>
	public void PlayerMotion(PlayerAction action){

		// Same scheme as TeachMotion for the player: animState 1 to 5, TIMER and actPpos.
		switch (action) {
		case PlayerAction.Left:
			pAnimt.Play("Default");
			pAnimt.SetInteger ("animState", 1);
			pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isAction) 
			{
				actionTimer = TIMER;
				player.transform.position = defPPos;
			}
			//アクション状態のvec3を格納
			actPpos = player.transform.position;

			isAction = true;
			break;

		case PlayerAction.Right :
			pAnimt.Play("Default");
			pAnimt.SetInteger ("animState", 2);
			pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isAction) 
			{
				actionTimer = TIMER;
				player.transform.position = defPPos;
			}
			//アクション状態のvec3を格納
			actPpos = player.transform.position;

			isAction = true;
			break;

		case PlayerAction.Up :
			pAnimt.Play("Default");
			pAnimt.SetInteger ("animState", 3);
			pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isAction) 
			{
				actionTimer = TIMER;
				player.transform.position = defPPos;
			}
			//アクション状態のvec3を格納
			actPpos = player.transform.position;

			isAction = true;
			break;

		case PlayerAction.Down :
			pAnimt.Play("Default");
			pAnimt.SetInteger ("animState", 4);
			pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isAction) 
			{
				actionTimer = TIMER;
				player.transform.position = defPPos;
			}
			//アクション状態のvec3を格納
			actPpos = player.transform.position;

			isAction = true;
			break;

		case PlayerAction.Tap :
			pAnimt.Play("Default");
			pAnimt.SetInteger ("animState", 5);
			pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);

			if (isAction) 
			{
				actionTimer = TIMER;
				player.transform.position = defPPos;
			}
			//アクション状態のvec3を格納
			actPpos = player.transform.position;

			isAction = true;
			break;

		default:
			break;
		}

		
	}


	/// <summary>
	/// Player start motion
	/// </summary>
	public void PlayerStartMotion()
	{
		// Blocks the home glide until EndStartMotion clears it.
		isStartP = true;
		pAnimt.SetInteger("animState", 6);
		pAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);
		//アクション状態のvec3を格納
		actPpos = player.transform.position;
		// Setting isAction starts CountTimer, so animState 6 is reset to 0 after TIMER seconds
		// even before EndStartMotion runs.
		isAction = true;
	}

	/// <summary>
	/// NPC start motion
	/// </summary>
	public void NPCStartMotion()
	{
		// isTeach is not set here, so the NPC start animation has no countdown and stays until
		// EndNPCStartMotion.
		isStartN = true;
		nAnimt.SetInteger("teachState", 6);
		nAnimt.transform.localRotation = Quaternion.Euler(0, 180, 0);
		//アクション状態のvec3を格納
		actNpos = npc.transform.position;
	}

	/// <summary>
	/// End NPC start motion
	/// </summary>
	public void EndNPCStartMotion()
	{
		nAnimt.SetInteger("teachState", 0);
		isStartN = false;
	}


	public void EndStartMotion()
	{
		pAnimt.SetInteger ("animState", 0);
		isStartP = false;

	}



	public void SetEffect()
	{
		// Returns when there are no effect points, in which case spray points also stay hidden.
		if (effects.Length == 0){
			return;
		}

		for (int i = 0; i < effects.Length; i++) 
		{
			effects [i].SetActive (true);
		}

		for(int i = 0; i < sprays.Length; i++)
		{
			sprays [i].SetActive (true);
		}

	}


	public void SetStage(int stage)
	{
		// Only stores the value; calling this after Start does not respawn the NPC or reload
		// animators.
		STAGE = stage;

	}

	public void SetAnimation(int stage)
	{
		// Loads a matching player and NPC animator controller for stages 1 to 4; other values
		// leave both unchanged.
		switch (stage) {
		case 1:
			pAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_P001")) as RuntimeAnimatorController;
			nAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_N001")) as RuntimeAnimatorController;
			break;

		case 2:
			pAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_P002")) as RuntimeAnimatorController;
			nAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_N002")) as RuntimeAnimatorController;
			break;

		case 3:
			pAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_P003")) as RuntimeAnimatorController;
			nAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_N003")) as RuntimeAnimatorController;
			break;

		case 4:
			pAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_P004")) as RuntimeAnimatorController;
			nAnimt.runtimeAnimatorController = Instantiate(Resources.Load("Animations/Stage_N004")) as RuntimeAnimatorController;
			break;

		default:
			break;
		}
	}

	public void SetPAnimator(string animatorName)
	{
		// animatorName is a Resources path; the loaded controller is cloned before assignment.
		pAnimt.runtimeAnimatorController = Instantiate (Resources.Load (animatorName)) as RuntimeAnimatorController;
	}

	public void SetNAnimator(string animatorName)
	{
		nAnimt.runtimeAnimatorController = Instantiate(Resources.Load(animatorName)) as RuntimeAnimatorController;
	}
}
