/*
 * Drives two scene cameras, found by name, during a battle. In Ready2 mode it flies the active
 * camera in on a fixed timeline. In Play mode it alternates between a main camera sliding sideways
 * and a sub camera orbiting the player. Update reads the mode each frame from the
 * BattleSceneController on the SceneController object. Whichever camera is active fills the screen
 * at depth 0, and the other gets an empty viewport rect. playerNode must be set before Play mode
 * starts, and pitch scales all Play timers and motion.
 */
using UnityEngine;
using System;

public class BattleCameraController : MonoBehaviour
{

    /// <summary>
    /// Seconds spent in Ready2 so far; it is never reset, so the fly-in plays only once.
    /// </summary>
    private float mReadyTime1Progress;
    private float mReadyTime1Max = 4f;
    private GameObject mStageBook;
    public float mSubCameraDistanceMax = 5f;
    public float mSubCameraDistanceMin = 7f;
    private float mFirstCameraTime = 5f;

    private UnityEngine.Camera mMainCamera { get; set; }
    private UnityEngine.Camera mSubCamera { get; set; }
    private UnityEngine.Camera mActiveCamera;
    private float mPitch = 1f;
    private Vector3 mMainCameraCenterPosition = new Vector3( 0, 4, -10);
    private Vector3 mSubCameraCenterPosition;
    /// <summary>
    /// Countdown to the next camera switch; starting at 2 puts the first switch 2 seconds into Play
    /// at pitch 1.
    /// </summary>
    private float mProgressTime = 2f;
    private BattleSceneController mBattleSceneController;
    private GameObject mPlayerNode;

    /// <summary>
    /// This is (-1, 0, 0) units per second, reversed each time the main change timer runs out.
    /// </summary>
    private Vector3 mMoveMainCameraDirection = Vector3.left / 1f;
    /// <summary>
    /// Degrees per call handed to RotateAround after halving, so 0.2 degrees per frame at pitch 1;
    /// the sign flips with the sub change timer.
    /// </summary>
    private float mMoveSubCameraDirection = 0.4f;
    private float mMainCameraChangeProgressTime = 4f;
    private float mSubCameraChangeProgressTime = 4f;

    /// <summary>
    /// Seconds between switches after each reset, shared by all instances.
    /// </summary>
    public static float CAMERA_CHANGE_PROGRESS_TIME = 3f;


    private void InitializeCameras()
    {
        UnityEngine.Camera[] _cameras = new UnityEngine.Camera[UnityEngine.Camera.allCamerasCount];
        UnityEngine.Camera.GetAllCameras(_cameras);

        foreach (UnityEngine.Camera _camera in _cameras)
        {
            _camera.enabled = true;

            // Cameras are matched by exact name; if a name is missing, that field stays null.
            switch (_camera.name)
            {
                case "Main Camera":
                    mMainCamera = _camera;
                    mActiveCamera = _camera;
                    break;

                case "Sub Camera":
                    mSubCamera = _camera;
                    break;
            }
        }

        // Starts with the main camera full-screen and the sub camera given an empty rect.
        ChangeActiveCamera(this.mMainCamera);
    }

    // Use this for initialization
    void Start()
    {
        // init 
        mSubCameraCenterPosition = new Vector3(
            -Math.Abs(mMainCameraCenterPosition.z/2), 
            mMainCameraCenterPosition.y, 
            mMainCameraCenterPosition.z * ((float)Math.Sqrt(3.0)) / 2
        );

        // initialize
        InitializeCameras();

        // mBattleSceneController取得
        mBattleSceneController = 
            GameObject.Find("SceneController")
            .GetComponent<BattleSceneController>();

    }

	// Update is called once per frame
	void Update () {

        // モード別に処理
        switch ( mBattleSceneController.mode)
        {
        case Mode.Ready2:
                this.updateReady();
            break;
        case Mode.Play:
                this.updatePlay();
            break;
        default:
            break;
        }
	}


    /// <summary>
    /// Timeline: for 0 to 3 seconds the camera is held at (0, 50, -100) looking at (0, 45, 0). From
    /// 3 to 3.8 seconds it stays still. From 3.8 to 6 seconds it descends and closes in. After 6
    /// seconds nothing moves it.
    /// </summary>
    private void updateReady()
    {

        if (mStageBook == null)
        {
            mStageBook = GameObject.Find("Stage_Global");
        }

        mReadyTime1Progress += Time.deltaTime;
        if (mReadyTime1Progress < 3.0f)
        {
            mActiveCamera.gameObject.transform.position = new Vector3(0f, 50f, -100f);
            mActiveCamera.gameObject.transform.LookAt(new Vector3(0f, 45f, 0f));
        }
        else if (mReadyTime1Progress < 3.8f)
        {
            // 移動しない
        }
        else if (mReadyTime1Progress < 6f)
        {

            Vector3 _v = new Vector3(0f, 5f, -100f);
            // _progress runs from 0 to 1 over 2.2 seconds. y falls linearly from 50 to 5, while z
            // eases in cubically from -100 to -10. At 4.9 seconds, _progress = 0.5, so y = 27.5
            // and z = -100 + 0.125 * 90 = -88.75.
            float _progress = (mReadyTime1Progress - 3.8f) / 2.2f;
            _v.y = 5f + 45f * (1f - _progress);
            float progress3 = _progress * _progress * _progress;
            _v.z = -100f + progress3 * 90f;
            mActiveCamera.gameObject.transform.position = _v;
        }

    }

    /// <summary>
    /// Write-only; it multiplies every Play-mode timer and movement, so 2 runs them twice as fast.
    /// </summary>
    public float pitch
    {
        set { this.mPitch = value; }
    }

    public UnityEngine.Camera activeCamera
    {
        get { return this.mActiveCamera; }
        set { this.mActiveCamera = value; }
    }


    public GameObject playerNode
    {
        get { return this.mPlayerNode; }
        set { this.mPlayerNode = value; }
    }

    public void ChangeTargetPlayerNode( GameObject node )
    {
    }


    private void updatePlay()
    {
        mProgressTime -= Time.deltaTime * mPitch;
        // Both change timers start at 4 and reset to 8. Setting mProgressTime to -1 forces a
        // switch in the same call. At pitch 1, switches fall at 2, 4, 7, 10 and 12 seconds.
        mMainCameraChangeProgressTime -= Time.deltaTime * mPitch;
        mSubCameraChangeProgressTime -= Time.deltaTime * mPitch;

        if ( mMainCameraChangeProgressTime < 0)
        {
            mMainCameraChangeProgressTime = 8f;
            mMoveMainCameraDirection = mMoveMainCameraDirection * -1f;
            mProgressTime = -1f;
        }

        if (mSubCameraChangeProgressTime < 0)
        {
            mSubCameraChangeProgressTime = 8f;
            mMoveSubCameraDirection = mMoveSubCameraDirection * -1f;
            mProgressTime = -1f;
        }


        if (mProgressTime < 0)
        {
            mProgressTime = CAMERA_CHANGE_PROGRESS_TIME;
            // 切り替え
            if (mActiveCamera == mMainCamera )
            {
                mActiveCamera = mSubCamera;
                // Repeats ChangeActiveCamera's toggle: the camera being left gets an empty rect
                // and depth 1.
                mMainCamera.rect = new Rect();
                mMainCamera.depth = 1;
                mActiveCamera.rect = new Rect(0, 0, 1, 1);
                mActiveCamera.depth = 0;
            }
            else
            {
                mActiveCamera = mMainCamera;
                mSubCamera.rect = new Rect();
                mSubCamera.depth = 1;
                mActiveCamera.rect = new Rect(0, 0, 1, 1);
                mActiveCamera.depth = 0;
            }
        }
        else
        {
            // player座標を基準値として計算する
            Vector3 startPosition = mPlayerNode.gameObject.transform.position;
            // The look target keeps the player's x and z but sits at a fixed height of 2.
            startPosition.y = 2;

            // mainCamera
            mMainCamera.gameObject.transform.Translate(
            (mMoveMainCameraDirection * Time.deltaTime * mPitch));

            //subCamera
            mSubCamera.gameObject.transform.RotateAround (
                mPlayerNode.gameObject.transform.position, 
                new Vector3 (0f, 1f, 0f), mMoveSubCameraDirection * mPitch/2);

            // Orbits around the player's true position, then re-aims at the height-2 target.
            mSubCamera.gameObject.transform.LookAt(startPosition);
        }
    }


/// <summary>
/// Any argument other than the sub camera, null included, makes the main camera active.
/// </summary>
private void ChangeActiveCamera( UnityEngine.Camera camera)
    {
        if (camera == mSubCamera)
        {
            mActiveCamera = mSubCamera;
            mMainCamera.rect = new Rect();
            mMainCamera.depth = 1;
            mActiveCamera.rect = new Rect(0, 0, 1, 1);
            mActiveCamera.depth = 0;
        }
        else
        {
            mActiveCamera = mMainCamera;
            mSubCamera.rect = new Rect();
            mSubCamera.depth = 1;
            mActiveCamera.rect = new Rect(0, 0, 1, 1);
            mActiveCamera.depth = 0;
        }

    }
}
