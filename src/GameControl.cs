/*
 * Runs the play scene. It turns swipes into steak throws, keeps the score, and drives pause,
 * clear, failure and scene changes. On Began it takes the top steak from SteakManager, places it
 * on the player and shows an aiming arrow. Moved updates the pull vector and the arrow, and Ended
 * hands the steak to physics along that vector. Pausing zeroes the MultipleTimer game channel, the
 * player Animator and the enemy animations, and sets isPause so Update stops reading touches.
 * Steak calls addScore on hits.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameControl : MonoBehaviour {
    /// <summary>
    /// Static, so it keeps its value across scene changes; gameCrear compares it with
    /// SaveData.nextStage.
    /// </summary>
    public static int StageNo = 1;

	public int FadeOutCount = 20;

	public GameObject steakPrefab;
	GameObject steakObjNow;

	public GameObject Player;	// プレイヤーオブジェクト
	public GameObject arrowUI;	// 矢印オブジェクト
	public SteakManager	steakManager;
	public GameObject	pauseUI;
	public ResultWindow resultWindow;
	public GameObject	pauseButtonObj;
	public GameObject	titleButtonObj;

	Vector3 touchStartPos;		//タッチ開始座標
	Vector3 SteakDir;			//ステーキの方向
	Vector3 SteakDist;			//ステーキの方向、距離

	int score = 0;
	public Text scoreText;

	public float touchDistMax	= 300.0f;
	public float allowDispMag	= 0.1f;
	public float steakAddForceMag = 3.0f;
	public float steakAddToulqueMag = 0.3f;

	public GameObject confettiEffObj;
	ParticleSystem confettiEffParticle;

	public GameObject	congraImageObj;

	int		FadeDeltaCount = 0;
	bool	isFadeOut = false;

	bool	isPause	= false;

	public ShareController shareController;
	public EnemyManager  enemyManager;
	public Pausable			pausableScript;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		// Sets normal game speed, because pauseExe sets this channel to 0 and the retry button
		// reloads the scene without restoring it.
		MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 1.0f;
		scoreText.text = string.Empty + score;
		steakObjNow = null;
		confettiEffParticle = confettiEffObj.GetComponent<ParticleSystem>();

		Sound.LoadBgm("gameBGM", "BGM/tw079");
		Sound.LoadSe("crearJingle", "Voice/people_people-performance-cheer1");
		Sound.BgmChageVol(1.0f);
		Sound.PlayBgm("gameBGM");
		Sound.LoadSe("button"		, "Se/button37");
	}
	
	// Update is called once per frame
	void Update () {
		if(isPause == false){
			touchAction();
		}
		// The fade is not gated by isPause, so it still runs after pauseExe. With FadeOutCount 20
		// the volume is 0.95 at count 1, 0.5 at count 10, and 0 at count 20, which also stops the
		// BGM and ends the fade.
		if(isFadeOut == true){
			FadeDeltaCount++;
			if(FadeDeltaCount >= FadeOutCount){
				FadeDeltaCount		= FadeOutCount;
				isFadeOut			= false;
                Sound.StopBgm();
			}
            float deltaFadeVol = 1 - ((float)FadeDeltaCount / FadeOutCount);
            Sound.BgmChageVol(deltaFadeVol);
        }
	}

	void FixedUpdate(){
	}

	public void addScore(int point){
		score += point;
		scoreText.text = string.Empty + score;
	}

	void touchAction() {
		TouchInfo	touchInfo = AppUtil.GetTouch();
		// Moved and Ended are ignored while no steak is held, so a swipe begun over UI or with an
		// empty stock neither aims nor throws.
		if ( (touchInfo == TouchInfo.Ended) ||
			 (touchInfo == TouchInfo.Moved)	) {
			if (steakObjNow == null) {
				return;
			}
		}

		switch (touchInfo) {
		case TouchInfo.Began:
                // Touches that start over a UI element, such as the pause button, are left to the
                // UI.
                if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)){
                    return;
                }
               
			// With an empty stock nothing is picked up and the arrow stays hidden.
			if(steakManager.steakCount() > 0){
				GameObject steakObj = steakManager.consumSteak();
					if(steakObj){
					steakObj.transform.position = new Vector3(Player.transform.position.x,Player.transform.position.y);
					steakObj.GetComponent<Steak>().Stete = Steak.STEAK_STATE.STEAK_STATE_ALLOWING;
					steakObj.GetComponent<Steak>().gameControll = this;
					// ステーキ天体オブジェクトを保存しておく
	                steakObjNow = steakObj;
				}

				// 始点の更新（＝タッチ開始座標）
				touchStartPos = AppUtil.GetTouchPosition();

				//矢印UIを表示
				arrowUI.SetActive(true);

				// ボールの方向と距離を更新
				SteakDist = Vector3.zero;
				// The normalized zero vector is zero, so the arrow has zero length until the first
				// Moved.
				SteakDir = SteakDist.normalized;

				// ゲーム画面上の矢印ＵＩの表示角度を更新
                arrowUI.transform.eulerAngles = new Vector3(0, 0, 0);
                // ゲーム画面上の矢印ＵＩの表示サイズを更新
 				arrowUI.transform.localScale = new Vector3(SteakDist.magnitude * allowDispMag, arrowUI.transform.localScale.y, arrowUI.transform.localScale.z);
            }
			break;
		case TouchInfo.Moved:
			// 終点の更新（＝移動中にスワイプしている座標）
			Vector3 endPos = AppUtil.GetTouchPosition();

                // ボールの方向と距離を更新
				SteakDist = touchStartPos - endPos;
				// A touchDistMax of 0 or less disables the cap. Otherwise, with the default 300, a
				// 500-pixel drag is shortened to 300 in the same direction, which bounds both the
				// force and the arrow length.
				if (touchDistMax > 0.0f) {
					if (SteakDist.magnitude >= touchDistMax) {
						SteakDist = SteakDist.normalized * touchDistMax;
                   }
				}
				SteakDir = SteakDist.normalized;
				// The arguments are passed in this order so that the angle is that of the pull
				// vector, which rotates the arrow.
				float aim = GetAim(endPos,touchStartPos);
				Debug.Log("2点間の角度"+ aim);

				// ゲーム画面上の矢印ＵＩの表示角度を更新
                arrowUI.transform.eulerAngles = new Vector3(0, 0, aim);
                // ゲーム画面上の矢印ＵＩの表示サイズを更新
 				arrowUI.transform.localScale = new Vector3(SteakDist.magnitude * allowDispMag, arrowUI.transform.localScale.y, arrowUI.transform.localScale.z);
            break;
		case TouchInfo.Ended:
			// ゲーム画面上の矢印ＵＩを非表示にする。
			arrowUI.SetActive(false);

			//ステーキオブジェクトを移動状態にする
			steakObjNow.GetComponent<Rigidbody2D>().isKinematic	= false;
			steakObjNow.GetComponent<CapsuleCollider2D>().enabled		= true;

			// Force grows linearly with the pull: a capped 300-unit pull with steakAddForceMag 3
			// gives a force of 900. The torque is negative and grows with the same length.
			steakObjNow.GetComponent<Rigidbody2D>().AddForce(new Vector2(SteakDist.x*steakAddForceMag, SteakDist.y*steakAddForceMag));
			steakObjNow.GetComponent<Rigidbody2D>().AddTorque(-(SteakDist.magnitude * steakAddToulqueMag));
			// ステーキオブジェクトをスローする
			steakObjNow.GetComponent<Steak>().Stete = Steak.STEAK_STATE.STEAK_STATE_THLOW;
                // Clearing the held steak makes a later Moved or Ended without a new Began do
                // nothing.
                steakObjNow = null;
			break;
		}
	}

	/// <summary>
	/// 角度を取得
	/// </summary>
	/// <param name="p1">ベクトルの始点（スワイプ移動中の終点=endPos）</param>
	/// <param name="p2">ベクトルの終点（スワイプ開始座標の始点=touchStartPos）</param>
	/// <returns></returns>
	public float GetAim(Vector2 p1, Vector2 p2) {
		// Atan2 gives radians in -π..π, so the result is in -180..180 degrees; for p1 (0,0) and p2
		// (1,1) it is 45.
		float dx = p2.x - p1.x;
		float dy = p2.y - p1.y;
		float rad = Mathf.Atan2(dy, dx);
		return rad * 180 / Mathf.PI;
	}

	public void pauseButtonClick(){
		Sound.PauseSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
		Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
		pauseUI.SetActive(true);
		pauseExe();
	}
	/// <summary>
	/// Also used by the clear and goal sequences to freeze play behind the result window. The pause
	/// button is disabled so it can't be pressed again while paused.
	/// </summary>
	public void pauseExe() {
		pauseButtonObj.GetComponent<Button>().enabled = false;
		isPause = true;
		MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 0;
		Player.GetComponent<Animator>().speed = 0;
        enemyManager.animationControl(true);
        pausableScript.pausing = true;
	}
	public void resumeButtonClick() {
		isPause = false;
		Sound.UnPauseSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
		Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
		pauseUI.SetActive(false);
		pauseButtonObj.GetComponent<Button>().enabled = true;
		// Resume restores each setting that pauseExe changed.
		MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 1;
		Player.GetComponent<Animator>().speed = 1;
        enemyManager.animationControl(false);
        pausableScript.pausing = false;
	}
	public void stageButtonClick(){
		Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
		// Restores the game channel before leaving, since pauseExe zeroed it.
		MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 1;
		SceneController.Instance.ChangeScene("StageSelect");
	}
	public void titleButtonClick() {
		Sound.StopBgm();
		Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
       	SceneController.Instance.ChangeScene("Title");
		titleButtonObj.GetComponent<Button>().enabled = false;
	}

	public void twitterButtonClick(){
		shareController.Share("アプリ いきなり！ステーキウォーズで"+score+"点を獲得しました。\n#ステーキウォーズ ",string.Empty);
    }
	public void bgmFadeOut(){
		isFadeOut = true;
	}
	/// <summary>
	/// Clear sequence: freeze play, stop the steak sounds, start the BGM fade, open the result
	/// window as a clear, then play the confetti and jingle and show the congratulation image.
	/// </summary>
	public void gameCrearRandom(){
		pauseExe();
		steakManager.soundStop();
		bgmFadeOut();
		resultAction(true);
		confettiEffParticle.Play();
		Sound.PlaySe("crearJingle", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_2);
		congraImageObj.SetActive(true);
	}
	public void resultAction(bool isGameClear) {
		// setScore runs before the high score is saved below, so ResultWindow still compares the
		// score with the old record.
		resultWindow.setScore(score);
		resultWindow.ActStart(isGameClear);

        // Only a strictly higher score is saved.
        if(score > SaveData.Instance.highScore){
            SaveData.Instance.highScore = score;
            SaveData.Instance.Save();
        }

	}

	public void gameOver(){
		MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 1;
		SceneController.Instance.ChangeScene("Title");
	}

	public void gameCrear(){

        // The next stage is unlocked only when the furthest unlocked stage is cleared, so
        // replaying an earlier stage doesn't change progress.
        if(SaveData.Instance.nextStage == StageNo){
            SaveData.Instance.nextStage = StageNo + 1;
            SaveData.Instance.Save();
        }
        SceneController.Instance.ChangeScene("StageSelect");
       
    }

}
