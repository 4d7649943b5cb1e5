/*
 * Drives the battle scene's two characters, a player and an NPC: it spawns them for the current
 * stage, swaps in that stage's animator controllers, and plays short timed motions on request.
 * PlayerMotion and TeachMotion start a move and arm a countdown. Update ticks that countdown, and
 * when it ends the character is placed at the position saved when the move began. Between moves,
 * and in Pause, Update eases each character back toward a home position, which SetPlayerPosition
 * and SetNpcPosition can change. Effect and spray points stay hidden until the mode first becomes
 * Play, and a failed result stops the easing for the rest of the scene.
 */
using UnityEngine;

public class BattleSceneMotionController : MonoBehaviour {
	public bool isAction;
	public bool isTeach;

	/// <summary>
	/// Seconds left in the running player move. It is reset to TIMER when the move ends or
	/// restarts, so it reads TIMER while no move is running.
	/// </summary>
	private float actionTimer;
	private float teachTimer;

	GameObject initPlayer;
	GameObject initNpc;
	
	private GameObject player;
	private GameObject npc;
	private Animator pAnimt;
	private Animator nAnimt;
	/// <summary>
	/// defPPos and defNPos are the home positions the characters ease back to, first taken from the
	/// spawned characters in Start. actPpos and actNpos hold where the current move started, which
	/// is where the character is put when its timer ends. lastPpos and lastNpos are the positions
	/// at the end of the previous frame.
	/// </summary>
	private Vector3 defPPos;
	private Vector3 actPpos;
	private Vector3 lastPpos;
	private Vector3 lastNpos;
    private Vector3 actNpos;
	private Vector3 defNPos;

	/// <summary>
	/// isStartP and isStartN mark a start or clear motion; together with isAction and isTeach they
	/// decide whether Update eases a character home. isResult, once set by a Faild motion, stops
	/// that easing. isSet makes the Play-mode setup run only once.
	/// </summary>
	private bool  isStartP;
	private bool isStartN;
	private bool isResult;
	private bool isSet;

	private GameObject[] effects;
	private GameObject[] sprays;
	private GameObject smoke;
	private GameObject onpu;

	private Mode mMode = Mode.Ready1;
	public Mode mode{
		get { return mMode; }
		set { mMode = value; }
	}

	/// <summary>
	/// Length in seconds of a player move; TEACHTIMER is the same for NPC moves. Both are copied
	/// into the countdowns, so a change takes effect at the next reset of that countdown.
	/// </summary>
	public float TIMER = 0.5f;
	public int STAGE = 1;

	public float TEACHTIMER = 0.5f;

	void Start () {
		// Creates the GlobalObject if none exists, so the stage lookup below always has a
		// component to read.
		GameObject temp = GameObject.Find ("GlobalObject");
		if (temp == null) {
			temp = new GameObject();
			temp.name = "GlobalObject";
			temp.AddComponent<GlobalObject>();
		}
		GlobalObject globalObject = temp.GetComponent<GlobalObject>();
		STAGE = globalObject.BattleSceneParam.mStage;

		initPlayer = Resources.Load("Prefabs/Character/Player") as GameObject;
		Instantiate(initPlayer , new Vector3(0, -10, 100), Quaternion.Euler(0, 180, 0));
		// Stages 1 to 4 each load their own NPC prefab; any other value loads none.
		switch(STAGE){
			case 1:
			initNpc = Resources.Load("Prefabs/Character/NPC1") as GameObject;
			Instantiate(initNpc , new Vector3(0, -10, 100), Quaternion.Euler(0, 180, 0));
			break;

			case 2:
			initNpc = Resources.Load("Prefabs/Character/NPC2") as GameObject;
			Instantiate(initNpc , new Vector3(0, -10, 100), Quaternion.Euler(0, 180, 0));
			break;

			case 3:
			initNpc = Resources.Load("Prefabs/Character/NPC3") as GameObject;
			Instantiate(initNpc , new Vector3(0, -10, 100), Quaternion.Euler(0, 180, 0));
			break;

			case 4:
			initNpc = Resources.Load("Prefabs/Character/NPC4") as GameObject;
			Instantiate(initNpc , new Vector3(0, -10, 100), Quaternion.Euler(0, 180, 0));
			break;

			default:
			break;
		}

		actionTimer = TIMER;
		teachTimer = TEACHTIMER;
		// The characters are found by tag rather than taken from the Instantiate results, so the
		// spawned prefabs are expected to carry the Player and NPC tags.
		player = GameObject.FindWithTag ("Player");
		npc = GameObject.FindWithTag ("NPC");
		pAnimt = player.GetComponent<Animator> ();
		nAnimt = npc.GetComponent<Animator> ();
		defPPos = player.transform.position;
		defNPos = npc.transform.position;
		
		// Must run after the Animators are fetched, because it writes their controllers.
		SetAnimation (STAGE);
		
		// Effect and spray points are hidden here and shown by SetEffect on the first Play frame.
		effects = GameObject.FindGameObjectsWithTag ("EffectPoint");
		for( int i = 0; i < effects.Length; i++){
			effects[ i ].SetActive(false);
			
		}
		sprays = GameObject.FindGameObjectsWithTag ("SprayPoint");
		for( int i = 0; i < sprays.Length; i++){
			sprays[ i ].SetActive(false);
			
		}
		// One smoke puff spawns at the characters' spawn point. The loaded prefab is kept for the
		// puffs spawned by SetPlayerPosition and SetNpcPosition.
		smoke = Resources.Load ("Effects/Smoke") as GameObject;
		Instantiate (smoke, new Vector3 (0, -10, 100), Quaternion.identity);

		// Loaded now, but only instantiated once Update first sees Play mode.
		onpu = Resources.Load ("Effects/Onpu") as GameObject;
	}

	/// <summary>
	/// Moves the player's home point without teleporting the player. A smoke puff spawns 3 units up
	/// and 3 toward -z of pos, so (2,0,5) gives smoke at (2,3,2), and Update's easing then drifts
	/// the player to pos.
	/// </summary>
	public void SetPlayerPosition(Vector3 pos){
		Vector3 smokePos = pos;
		smokePos.y += 3;
		smokePos.z -= 3;
		Instantiate (smoke, smokePos, Quaternion.identity);
		defPPos = pos;
	}

	public void SetNpcPosition(Vector3 pos){
		Vector3 smokePos = pos;
		smokePos.y += 3;
		smokePos.z -= 3;
		Instantiate (smoke, smokePos, Quaternion.identity);
		defNPos = pos;
	}

	void Update()
	{
		// One-time setup on the first frame in Play: it shows the effect points and spawns the
		// onpu object, then isSet blocks any repeat.
		if (!isSet) {
			if (mMode == Mode.Play) {
				SetEffect ();
				Instantiate (onpu, Vector3.zero, Quaternion.Euler (270, 0, 0));
				isSet = true;
			}
		}
		// Eases the player home in Pause, or in Play unless both a move and a start motion are
		// running. Each step covers half the remaining distance per second, so the player slows as
		// it nears home: at 2 units away and a 0.02 s frame it moves 0.02.
		if (!isResult) if( (mMode == Mode.Play && !isAction) || (mMode == Mode.Play && !isStartP) || mMode == Mode.Pause) {
			float distance = Vector3.Distance(player.transform.position, defPPos);
			float delta = Time.deltaTime * distance / 2.0f;
			player.transform.position = Vector3.MoveTowards(player.transform.position, defPPos, delta);
			// Within 0.1 units the player snaps exactly home and faces the default 180-degree yaw.
			if (distance <= 0.1f) {
				player.transform.position = defPPos;
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
			}
			// At 3 units or more from home, the position is restored to last frame's before
			// stepping. This undoes whatever moved the player since the previous Update.
			if (distance >= 3.0f) {
				player.transform.position = lastPpos;
				player.transform.position = Vector3.MoveTowards (player.transform.position, defPPos, delta);
			}
		}
		// The same easing for the NPC, gated on its own teach and start flags.
		if (!isResult) if( (mMode == Mode.Play && !isTeach) || (mMode == Mode.Play && !isStartN) || mMode == Mode.Pause) {
			float distance = Vector3.Distance(npc.transform.position, defNPos);
			float delta = Time.deltaTime * distance / 2.0f;
			npc.transform.position = Vector3.MoveTowards(npc.transform.position, defNPos, delta);
			if (distance <= 0.1f) {
				npc.transform.position = defNPos;
				npc.transform.localRotation = Quaternion.Euler (0, 180, 0);
			}
			if (distance >= 3.0f) {
				npc.transform.position = lastNpos;
				npc.transform.position = Vector3.MoveTowards (npc.transform.position, defNPos, delta);
			}
		}
		// Countdowns tick only while a move is running.
		if (isAction) {
			CountTimer();
			}
		if (isTeach) {
			CountTeachTimer();
			}

		// Recorded after all movement above, so the next frame's 3-unit rollback has a reference.
		if (player) {
			lastPpos = player.transform.position;
		}
		if (npc) {
			lastNpos = npc.transform.position;
		}

	}
	
	/// <summary>
	/// Ends a player move once TIMER seconds have passed. animState returns to 0, the timer rearms,
	/// and the player is placed at the saved start position with its height forced to 0.25.
	/// </summary>
	void CountTimer()
	{
		actionTimer -= Time.deltaTime;
		
		if(actionTimer <= 0f){
			pAnimt.SetInteger("animState",0);
			isAction = false;
			actionTimer = TIMER;
			player.transform.localRotation = Quaternion.Euler (0, 180, 0);
			actPpos.y = 0.25f;
			player.transform.position = actPpos;
		}
	}
	/// <summary>
	/// NPC counterpart of CountTimer, using teachState and TEACHTIMER.
	/// </summary>
	void CountTeachTimer()
	{
		teachTimer -= Time.deltaTime;
		
		if(teachTimer <= 0f){
			nAnimt.SetInteger("teachState", 0);
			isTeach = false;
			teachTimer = TEACHTIMER;
			npc.transform.localRotation = Quaternion.Euler (0, 180, 0);
			actNpos.y = 0.25f;
			npc.transform.position = actNpos;
		}
	}
	public bool IsAction(){
		return isAction;
	}
	/// <summary>
	/// Seconds left in the current player move, or TIMER when none is running.
	/// </summary>
	public float ActionLimit(){
		return actionTimer;
	}
	public bool IsTeach(){
		return isTeach;
	}
	public float TeachLimit(){
		return teachTimer;
	}
	
	/// <summary>
	/// Starts an NPC move: Left, Right, Up, Down and Tap restart the Default state and set
	/// teachState to 1 to 5; any other action does nothing. If a move is already running, its timer
	/// restarts and the NPC snaps home first, so the saved start position is home rather than a
	/// mid-move spot.
	/// </summary>
	public void TeachMotion( PlayerAction action ){
		switch( action )
		{
		case PlayerAction.Left:
		nAnimt.Play("Default");
		nAnimt.SetInteger("teachState",1);
			nAnimt.transform.localRotation = Quaternion.Euler (0, 180, 0);
			if(isTeach){
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
		}
			actNpos = npc.transform.position;
		isTeach = true;
		break;
		case PlayerAction.Right:
		nAnimt.Play("Default");
		nAnimt.SetInteger("teachState",2);
			nAnimt.transform.localRotation = Quaternion.Euler (0, 180, 0);
			if(isTeach){
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
		}
			actNpos = npc.transform.position;
		isTeach = true;
		break;
		case PlayerAction.Up:
		nAnimt.Play("Default");
		nAnimt.SetInteger("teachState",3);
			nAnimt.transform.localRotation = Quaternion.Euler (0, 180, 0);
			if(isTeach){
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
		}
			actNpos = npc.transform.position;
		isTeach = true;
		break;
		case PlayerAction.Down:
		nAnimt.Play("Default");
		nAnimt.SetInteger("teachState",4);
			nAnimt.transform.localRotation = Quaternion.Euler (0, 180, 0);
			if(isTeach){
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
		}
			actNpos = npc.transform.position;
		isTeach = true;
		break;
		case PlayerAction.Tap:
		nAnimt.Play("Default");
		nAnimt.SetInteger("teachState",5);
			nAnimt.transform.localRotation = Quaternion.Euler (0, 180, 0);
			if(isTeach){
				teachTimer = TEACHTIMER;
				npc.transform.position = defNPos;
		}
			actNpos = npc.transform.position;
		isTeach = true;
		break;
		}
	}

	/// <summary>
	/// Player counterpart of TeachMotion, using animState 1 to 5 and TIMER.
	/// </summary>
	public void PlayerMotion( PlayerAction action )
	{
			switch( action )
			{
			case PlayerAction.Left:
				pAnimt.Play("Default");
				pAnimt.SetInteger("animState",1);
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
				if(isAction){
					actionTimer = TIMER;
					player.transform.position = defPPos;
				}
				actPpos = player.transform.position;
				isAction = true;
				break;
			case PlayerAction.Right:
				pAnimt.Play("Default");
				pAnimt.SetInteger("animState",2);
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
				if(isAction){
					actionTimer = TIMER;
					player.transform.position = defPPos;
				}
				actPpos = player.transform.position;
				isAction = true;
				break;
			case PlayerAction.Up:
				pAnimt.Play("Default");
				pAnimt.SetInteger("animState",3);
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
				if(isAction){
					actionTimer = TIMER;
					player.transform.position = defPPos;
				}
				actPpos = player.transform.position;
				isAction = true;
				break;
			case PlayerAction.Down:
				pAnimt.Play("Default");
				pAnimt.SetInteger("animState",4);
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
				if(isAction){
					actionTimer = TIMER;
					player.transform.position = defPPos;
				}
				actPpos = player.transform.position;
				isAction = true;
				break;
			case PlayerAction.Tap:
				pAnimt.Play("Default");
				pAnimt.SetInteger("animState",5);
				player.transform.localRotation = Quaternion.Euler (0, 180, 0);
				if(isAction){
					actionTimer = TIMER;
					player.transform.position = defPPos;
				}
				actPpos = player.transform.position;
				isAction = true;
				break;
			}
	}
		
	/// <summary>
	/// Sets both isStartP and isAction, which pauses easing. CountTimer still ends the move after
	/// TIMER seconds, and easing then resumes because isAction is cleared.
	/// </summary>
	public void PlayerStartMotion()
	{
		pAnimt.SetTrigger ("StartUp");
		isStartP = true;
		player.transform.localRotation = Quaternion.Euler (0, 180, 0);
		actPpos = player.transform.position;
		isAction = true;
	}

	public void PlayerDefaultMotion()
	{
		pAnimt.SetTrigger ("Ready");
	}

	/// <summary>
	/// Snaps the player home and sets isStartP, so easing stays paused only while a move is also
	/// running.
	/// </summary>
	public void PlayerClearMotion()
	{
		pAnimt.SetTrigger ("Clear");
		player.transform.localRotation = Quaternion.Euler (0, 180, 0);
		player.transform.position = defPPos;
		isStartP = true;
	}
	/// <summary>
	/// Sets isResult, which stops the easing of both characters for good.
	/// </summary>
	public void PlayerFaildMotion()
	{
		isResult = true;
		pAnimt.SetTrigger ("Faild");
	}
	public void NPCStartMotion()
	{
		nAnimt.SetTrigger ("StartUp");
		isStartN = true;
		npc.transform.localRotation = Quaternion.Euler (0, 180, 0);
		actNpos = npc.transform.position;
		isTeach = true;
	}
	public void NPCDefaultMotion()
	{
		nAnimt.SetTrigger ("Ready");
	}
	
	public void NPCClearMotion()
	{
		nAnimt.SetTrigger ("Clear");
		npc.transform.localRotation = Quaternion.Euler (0, 180, 0);
		npc.transform.position = defNPos;
		isStartN = true;
	}
	public void NPCFaildMotion(){
		isResult = true;
		nAnimt.SetTrigger ("Faild");
	}
	/// <summary>
	/// Clears the NPC's start flag and zeroes teachState, which lets the NPC's easing resume in
	/// Play.
	/// </summary>
	public void EndNPCStartMotion()
	{
		nAnimt.SetInteger("teachState",0);
		isStartN = false;
	}

	public void EndStartMotion()
	{
		isStartP = false;
	}
	
	/// <summary>
	/// If no effect points exist it returns before touching the sprays, so sprays show only when at
	/// least one effect point was found.
	/// </summary>
	public void SetEffect()
	{
		if(effects.Length == 0){
			return;
		}

		for( int i = 0; i < effects.Length; i++){
			effects[ i ].SetActive(true);
		}
		for( int i = 0; i < sprays.Length; i++){
			sprays[ i ].SetActive(true);

		}

	}
	/// <summary>
	/// Only records the number; the characters and controllers loaded in Start are not changed.
	/// Start overwrites STAGE from GlobalObject, so a value set before Start is lost.
	/// </summary>
	public void SetStage(int stage){
		STAGE = stage;
	}
	
	/// <summary>
	/// Each case instantiates copies of the stage's player and NPC controllers from Resources. A
	/// stage outside 1 to 4 keeps the current controllers.
	/// </summary>
	public void SetAnimation(int stage){
		switch(stage){
			case 1:
			pAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_P001"))
					as RuntimeAnimatorController;

			nAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_N001"))
					as RuntimeAnimatorController;
			break;

			case 2:
			pAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_P002"))
					as RuntimeAnimatorController;

			nAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_N002"))
					as RuntimeAnimatorController;
			break;

			case 3:
			pAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_P003"))
					as RuntimeAnimatorController;

			nAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_N003"))
					as RuntimeAnimatorController;
			break;

			case 4:
			pAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_P004"))
					as RuntimeAnimatorController;

			nAnimt.runtimeAnimatorController =
				Instantiate (Resources.Load ("Animations/Stage_N004"))
					as RuntimeAnimatorController;
			break;

			default:
				break;
		}
	}

	/// <summary>
	/// Loads and copies a controller by its Resources path. The as cast gives null if the asset is
	/// not a RuntimeAnimatorController.
	/// </summary>
	public void SetPAnimator( string animatorName)
	{
		pAnimt.runtimeAnimatorController =
			Instantiate (Resources.Load (animatorName))
				as RuntimeAnimatorController;
	}

	public void SetNAnimator( string animatorName)
	{
		nAnimt.runtimeAnimatorController =
			Instantiate (Resources.Load (animatorName))
				as RuntimeAnimatorController;
	}

}
