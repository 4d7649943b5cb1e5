using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// パーティクルタップリスト.
/// 複数のエフェクトを同時に管理し表示可能にするクラス
/// </summary>
public class ParticleTapList {
	private GameObject mPanel;

	private List<ParticleTap> mList = new List<ParticleTap>();

	public ParticleTapList() {
		mPanel = GameObject.Find("GuiEffectPanel");
	}

	/// <summary>
	/// 毎フレーム更新.
	/// </summary>
	public void Update() {
		// リストの後ろから
		for(int i = mList.Count-1; i >= 0; i--) {
			if(!mList[i].Update()) {
				// 毎フレームの更新が必要ないとき
				var obj = mList[i];
				GameObject.Destroy(obj.particle);
				mList.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// タップ時の処理.
	/// </summary>
	/// <param name="position">タップした座標.</param>
	public void Tap(Vector3 position) {
		bool isCreate = false;
		// 描画していないパーティクルを探す
		for(int i = mList.Count-1; i >= 0; i--) {
			if(mList[i].mode == ParticleTap.Mode.Drug) {
				isCreate = true;
				mList[i].Tap(position);
				break;
			}
		}

		// なければ生成
		if(!isCreate) {
			// The prefab is loaded on every new tap and parented under GuiEffectPanel.
			var particle = Resources.Load ("Prefabs/Particle/TapParticle") as GameObject;
			var posObj = GameObject.Instantiate(particle, position, Quaternion.identity) as GameObject;
			posObj.transform.SetParent(mPanel.transform);
			posObj.particleSystem.Play();

			mList.Add(new ParticleTap(posObj, position));
		}
	}

	/// <summary>
	/// タップ終了時の処理.
	/// </summary>
	/// <param name="position">ドラッグが終了した座標.</param>
	public void TapExit(Vector3 position) {
		for(int i = mList.Count-1; i >= 0; i--) {
			if(mList[i].mode == ParticleTap.Mode.Drug) {
				mList[i].TapExit(position);
				break;
			}
		}
	}

}

/// <summary>
/// 個々のパーティクル.
/// </summary>
public class ParticleTap {
	/// <summary>
	/// Drug follows the finger, Auto lingers after release, and End is removed by the list.
	/// </summary>
	public enum Mode {
		Drug,	// ドラッグしている
		Auto,	// 自動で残っている
		End		// 描画終了
	};

	// 変数
	private GameObject mParticle;
	private Mode mMode;
	private float mLifeTime = 0.1f; 

	// GETTER
	public GameObject particle { get { return mParticle; } }
	public Mode mode { get { return mMode; } }
	public Vector3 position { 
		get { return mParticle.transform.localPosition; }
		set { mParticle.transform.localPosition = value; }
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ParticleTap"/> class.
	/// </summary>
	/// <param name="obj">生成済みのパーティクル</param>
	/// <param name="position">初期表示した座標</param>
	public ParticleTap(GameObject obj, Vector3 position) {
		mParticle = obj;
		mMode = Mode.Drug;
	}

	/// <summary>
	/// 毎フレーム更新.
	/// </summary>
	/// <returns><c>true</c>, if update was previoused, <c>false</c> otherwise.</returns>
	public bool Update() {
		if(mMode == Mode.Auto) {
			// Counts down the frame time, so the linger lasts 0.1 s at any frame rate.
			mLifeTime -= Time.deltaTime;
			if(mLifeTime < 0.0f) {
				mMode = Mode.End;
			}
		}
		return (mMode != Mode.End);
	}

	/// <summary>
	/// タップ.
	/// </summary>
	/// <param name="position">タップした場所.</param>
	public void Tap(Vector3 position) {
		mParticle.transform.localPosition = position;
	}

	/// <summary>
	/// タップの終了.
	/// </summary>
	/// <param name="position">ドラッグした終了場所.</param>
	public void TapExit(Vector3 position) {
		mMode = Mode.Auto;
	}
	
}
