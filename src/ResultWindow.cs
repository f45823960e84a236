/*
 * Animates the result panel into view and then enables its buttons. GameControl calls setScore and
 * then ActStart, which activates the object; Start sets the starting state for the chosen
 * entrance, and Update plays it. The slide-up entrance falls from 9 units above its place with
 * rising speed and bounces, each bounce reversing and damping the speed, until the speed is small.
 * It then enables the buttons, shows the new-record mark and, after a failure, shows an
 * interstitial ad. The scale and fade entrances only set their starting state.
 */
using UnityEngine.UI;
using UnityEngine;

public class ResultWindow : MonoBehaviour {
    public enum ACTION_TYPE
    {
        ACTION_TYPE_SCALE,
        ACTION_TYPE_FADE,
        ACTION_TYPE_SLIDE_SIDE,
        ACTION_TYPE_SLIDE_UP
    }
    public enum ACTION_STATE
    {
        ACTION_STATE_READY,
        ACTION_STATE_EXE,
        ACTION_STATE_END,
    }
    public ACTION_TYPE actionType;

    private ACTION_STATE actionState;

    Color color;

    public float slideMoveAmount;
    private Vector3 slideTargetPos;
    private Vector3 slideTargetVec;
    public float acceleration = 1.8f;
    public float damping = 0.95f;
    RectTransform rect;

	public Button	retryButton;
	public Button	homeButton;
	public Text		scoreText;
	public GameObject newRecordObj;
    bool isNewRcorad = false;
    bool gameCrear = false;

    public void setScore(int score){
        // A tie with the saved high score is not a new record.
        if(score > SaveData.Instance.highScore) {
            isNewRcorad = true;
        }
        scoreText.text = string.Empty + score;
	}
	// 表示開始
	public void ActStart(bool isGameClear) {
        gameCrear = isGameClear;
        // If the object starts inactive, Start and the entrance run on this first activation.
        this.gameObject.SetActive(true);
    }

	// Use this for initialization
	void Start () {
        rect = this.gameObject.GetComponent<RectTransform>();
        actionState = ACTION_STATE.ACTION_STATE_EXE;

        switch (actionType) {
            case ACTION_TYPE.ACTION_TYPE_SCALE:
                this.gameObject.transform.localScale = new Vector3(0f, 0f, 1f);
                break;
            case ACTION_TYPE.ACTION_TYPE_FADE:
                color = this.gameObject.GetComponent<Image>().color;
                this.gameObject.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 0);
                break;
            case ACTION_TYPE.ACTION_TYPE_SLIDE_SIDE:
                slideTargetPos = this.gameObject.transform.position;
                // Starts half a screen width plus the panel width to the right of its resting
                // place.
                this.gameObject.transform.position = new Vector3((Screen.width / 2) + slideTargetPos.x + rect.sizeDelta.x, slideTargetPos.y, 0);

                slideTargetVec = slideTargetPos - this.gameObject.transform.position;

                break;
            case ACTION_TYPE.ACTION_TYPE_SLIDE_UP:
                slideTargetPos = this.gameObject.transform.position;

                // The buttons stay disabled until the bounce finishes.
                this.gameObject.transform.position = new Vector3(slideTargetPos.x, slideTargetPos.y+9.0f, 0);

                slideTargetVec = slideTargetPos - this.gameObject.transform.position;
                retryButton.enabled = false;
                homeButton.enabled = false;
                break;
            default:
                break;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (actionState != ACTION_STATE.ACTION_STATE_EXE)
        {
            return;
        }
		switch (actionType)
        {
            case ACTION_TYPE.ACTION_TYPE_SCALE:

                break;

            case ACTION_TYPE.ACTION_TYPE_FADE:

                break;
            case ACTION_TYPE.ACTION_TYPE_SLIDE_SIDE:
                
                // Moves a fixed step each frame, without timer scaling, and ends once it passes
                // the target going left.
                this.gameObject.transform.position += slideTargetVec.normalized * slideMoveAmount;

                if (this.gameObject.transform.position.x < slideTargetPos.x) {
                    this.gameObject.transform.position = slideTargetPos;
                    actionState = ACTION_STATE.ACTION_STATE_END;
                }
                
                break;
            case ACTION_TYPE.ACTION_TYPE_SLIDE_UP:
                slideMoveAmount += acceleration;

                // Speed grows by acceleration each frame, and movement is scaled by the deltaTime
                // of timer channel 1.
                this.gameObject.transform.position += slideTargetVec.normalized * slideMoveAmount * MultipleTimer.Instance.channel[1].deltaTime;

                if ( this.gameObject.transform.position.y < slideTargetPos.y) {
                    // With damping 0.95, a landing speed of 20 becomes -19, so the panel rises
                    // while acceleration is added back and then falls again. It ends when a
                    // post-bounce speed is at most acceleration/2, 0.9 by default.
                    slideMoveAmount = -slideMoveAmount * damping;
                    this.gameObject.transform.position = slideTargetPos;

                    if(Mathf.Abs(slideMoveAmount) <= acceleration/2){
                        slideMoveAmount = 0;
                        actionState = ACTION_STATE.ACTION_STATE_END;
                        retryButton.enabled = true;
                        homeButton.enabled = true;
                        if(isNewRcorad == true){
                            newRecordObj.SetActive(true);
                        }
                        if(gameCrear == false){
                        	// The interstitial is shown only after a failure.
                        	AdMob.Instance.DispInterstitial();
                        }
                    }
                }
                break;
            default:
                break;
        }
	}
	// リトライボタンが押された処理
	public void retryButtonClick(){
		SceneController.Instance.ChangeScene("Game");
		// Buttons are disabled so that a second press can't request another scene change.
		retryButton.enabled = false;
		homeButton.enabled = false;
	}
	// タイトルボタンが押された処理
	public void titleButtonClick(){
        Sound.StopBgm();
		Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
       	SceneController.Instance.ChangeScene("Title");
		retryButton.enabled = false;
		homeButton.enabled = false;
	}
}
