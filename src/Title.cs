/*
 * Runs the title screen: a frame-by-frame opening sequence, then the menu buttons. Update calls
 * openingUpdate while titleState is opening. There, openingState steps through a voice, a door
 * slide, a camera zoom, the steak growing, the steak moving to the front and two logo animations,
 * each timed with the game channel of MultipleTimer. Pressing Fire1 during the opening calls
 * opSkip, which jumps to the same end state the last opening step reaches. Both paths show the
 * buttons and high score and, on first play, open the help window. The button handlers play a
 * sound, set shared static state and change scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Title : MonoBehaviour
{
    //オープニングの状態遷移
    public enum OPENING_STATE {
        OPENING_STATE_VOICE_READY,
        OPENING_STATE_VOICE,
        OPENING_STATE_VOICE_WAIT,
        OPENING_STATE_DOOR,
        OPENING_STATE_DOOR_WAIT,
        OPENING_STATE_ENTER,
        OPENING_STATE_STEAK,
        OPENING_STATE_STEAK_WAIT,
        OPENING_STATE_STEAK_FRONT,
        OPENING_STATE_IKINARI_LOGO_READY,
        OPENING_STATE_IKINARI_LOGO,
        OPENING_STATE_STEAK_LOGO,
        OPENING_STATE_END,
        OPENING_STATE_MAX
    };

    //Title全体の状態遷移
    public enum TITLE_STATE {
        TITLE_STATE_OPENING,
        TITLE_STATE_SELECT,
        TITLE_STATE_MAX
    };

    //機能用パラメータ
    private TITLE_STATE titleState;
    private OPENING_STATE openingState;
    private float TimeCount = 15.0f;

    //背景オブジェクト
    public GameObject BgObj;

    //ドアオブジェクトとパラメータ
    public GameObject doorObj;
    /// <summary>
    /// Door speed per second along x; the slide ends once the summed movement is at or below
    /// doorReachX.
    /// </summary>
    public float doorAddX;
    public float doorReachX;
    /// <summary>
    /// Running sum of the door's movement during DOOR_WAIT, compared with doorReachX.
    /// </summary>
    float doorMoveTotal;

    //カメラのズーム率とパラメータ
    public float cameraZoomAdd;
    public float cameraZoomEnd;

    //ステーキ背景とパラメータ
    public GameObject steakObj;
    /// <summary>
    /// Scale and z-rotation rates per second while the steak grows, until its x scale reaches
    /// steakScaleEnd.
    /// </summary>
    public float steakScaleAdd;
    public float steakScaleEnd;
    public float steakRotateZAdd;

    //各ロゴとパラメータ
    public GameObject ikinariLogoObj;
    public GameObject steakLogoObj;

    //各ボタンとパラメータ
    public GameObject endlessButtonObj;
    public GameObject helpButtonObj;

    public GameObject helpWinodwObj;
    public GameObject creditButtonObj;
    public GameObject pribacyButtonObj;

    /// <summary>
    /// Duration in seconds of the steak's linear move to steakScaleEndFront and
    /// steakRotateEndFront, the pose opSkip also sets directly.
    /// </summary>
    public float steakFrontMoveTime;
    public float steakScaleEndFront;
    public float steakRotateEndFront;

    public Text HighScoreTelopText;
    public Text HighScoreNumText;

    /// <summary>
    /// Start pose and remaining change, captured when STEAK_WAIT ends, so STEAK_FRONT interpolates
    /// from wherever the growth stopped.
    /// </summary>
    float steakFrontScaleBefore;
    float steakFrontRotateBefore;
    float steakScaleDiffFront;
    float steakRotateDiffFront;
    /// <summary>
    /// Time spent in STEAK_FRONT, kept apart from progressTime and not reset, since that state is
    /// entered once.
    /// </summary>
    float frontProgressTime;

    GameObject cameraObj;
    Camera cameraScript;

    //進行用パラメータ
    float progressTime;

    //-------------------------------------
    //ゲーム最初期化
    void Start()
    {
        // Registers each clip under a key that later PlaySe calls use; those calls must use
        // exactly these strings.
        Sound.LoadSe("startVoide", "Voice/game_swordman-start1");
        Sound.LoadSe("doorOpen", "Voice/slidingdoor-open2");
        Sound.LoadSe("irasshaimase", "Voice/line-girl1_line-girl1-irasshaimase1");
        Sound.LoadSe("punch", "Se/punch-middle2");
        Sound.LoadSe("highspeed", "Se/highspeed-movement1");
        Sound.LoadSe("slash", "Se/sword-slash4");
        Sound.LoadSe("button", "Se/button37");
        Sound.SeChangeVol(1.0f, Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
        Sound.SeChangeVol(1.0f, Sound.SE_CHANNEL.SE_CHANNEL_SE_2);

        // The camera is found by object name; if no object has that name, the next line throws.
        cameraObj = GameObject.Find("Main Camera");
        cameraScript = cameraObj.GetComponent<Camera>();

        // Lets the help window report its closing, which re-enables the buttons that
        // helpButtonClick disables.
        helpWinodwObj.GetComponent<HelpWindow>().setCallBack(helpWindowCloseCallBack);

        // Filled here even though the text stays hidden until the menu appears.
        HighScoreNumText.text = "" + SaveData.Instance.highScore;

        // Resets the game channel's time scale to 1, so the opening's deltaTime-based timings run
        // at normal speed.
        MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].timeScale = 1.0f;

        if(titleState == TITLE_STATE.TITLE_STATE_SELECT)
        {
            opSkip();
        }
    }

    /// <summary>
    /// Called by HelpWindow on close; it restores all four menu buttons.
    /// </summary>
    public void helpWindowCloseCallBack()
    {
        helpButtonObj.GetComponent<Button>().enabled = true;
        creditButtonObj.GetComponent<Button>().enabled = true;
        pribacyButtonObj.GetComponent<Button>().enabled = true;
        endlessButtonObj.GetComponent<Button>().enabled = true;
    }

    //オープニングスキップ
    void opSkip()
    {
        // Sets the end state the opening reaches after the steak logo, plus the final steak pose
        // and camera size, so the menu looks finished from any opening step.
        titleState = TITLE_STATE.TITLE_STATE_SELECT;
        openingState = OPENING_STATE.OPENING_STATE_END;

        endlessButtonObj.SetActive(true);
        creditButtonObj.SetActive(true);
        pribacyButtonObj.SetActive(true);
        helpButtonObj.SetActive(true);
        ikinariLogoObj.SetActive(true);
        ikinariLogoObj.GetComponent<IkinariLogo>().actionSkip();
        steakLogoObj.SetActive(true);
        steakLogoObj.GetComponent<SteakLogo>().actionSkip();
        BgObj.SetActive(false);
        doorObj.SetActive(false);
        steakObj.SetActive(true);
        steakObj.transform.localScale = new Vector3(steakScaleEndFront, steakScaleEndFront, steakScaleEndFront);
        steakObj.transform.eulerAngles = new Vector3(0f, 0f, steakRotateEndFront);
        cameraScript.orthographicSize = cameraZoomEnd;
        HighScoreTelopText.gameObject.SetActive(true);
        HighScoreNumText.gameObject.SetActive(true);

        // Cuts any voice or door sound still playing on the two opening channels; the system
        // channel used by button sounds is left alone.
        Sound.StopSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
        Sound.StopSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_2);

        // Help opens on the first play only; the flag is cleared and saved at once, so later
        // launches skip it.
        if(SaveData.Instance.isFirstPlay)
        {
            helpButtonClick();
            SaveData.Instance.isFirstPlay = false;
            SaveData.Instance.Save();
        }
    }

    //---------------------------------------
    void Update()
    {
        switch(titleState)
        {
            case TITLE_STATE.TITLE_STATE_OPENING:
                openingUpdate();
                //オープニングスキップ
                if(Input.GetButtonDown("Fire1"))
                {
                    opSkip();
                }
                break;
            case TITLE_STATE.TITLE_STATE_SELECT:
                selectUpdate();
                break;
        }
    }

    //オープニングの遷移
    void openingUpdate()
    {
        switch(openingState)
        {
            case OPENING_STATE.OPENING_STATE_VOICE_READY:
                progressTime += MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // With a threshold of zero, this passes on the first frame whenever deltaTime is
                // not negative.
                if (progressTime >= 0.0f)
                {
                    progressTime = 0.0f;
                    openingState = OPENING_STATE.OPENING_STATE_VOICE;
                }
                break;
            // One-frame steps like this play their sound once and move on right away.
            case OPENING_STATE.OPENING_STATE_VOICE:
                Sound.PlaySe("startVoide", Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
                openingState = OPENING_STATE.OPENING_STATE_VOICE_WAIT;
                progressTime = 0.0f;
                break;
            case OPENING_STATE.OPENING_STATE_VOICE_WAIT:
                progressTime += MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // Waits 1 s of game time after the voice before the door opens.
                if (progressTime >= 1.0f)
                {
                    progressTime = 0.0f;
                    openingState = OPENING_STATE.OPENING_STATE_DOOR;
                }
                break;
            case OPENING_STATE.OPENING_STATE_DOOR:
                openingState = OPENING_STATE.OPENING_STATE_DOOR_WAIT;
                Sound.PlaySe("doorOpen",Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
                Vector3 doorPos = doorObj.transform.position;
                // Moves the door one step as the door sound starts; this step is not added to
                // doorMoveTotal.
                doorObj.transform.position = new Vector3(doorPos.x + doorAddX * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime,doorPos.y,0f);
                break;
            case OPENING_STATE.OPENING_STATE_DOOR_WAIT:
                Vector3 doorPosDoor_wait = doorObj.transform.position;
                doorObj.transform.position = new Vector3(doorPosDoor_wait.x + doorAddX * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime, doorPosDoor_wait.y, 0f);
                doorMoveTotal += doorAddX * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;

                // Example: doorAddX -2 and doorReachX -3 sum -2 per second, so the total reaches
                // -3 after about 1.5 s; with doorReachX at zero or above and a negative step, this
                // passes on the first frame.
                if (doorMoveTotal <= doorReachX)
                {
                    openingState = OPENING_STATE.OPENING_STATE_ENTER;
                    
                }
                break;
            case OPENING_STATE.OPENING_STATE_ENTER:
                cameraScript.orthographicSize += cameraZoomAdd * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // Example: size 5, cameraZoomAdd -4 and cameraZoomEnd 3 reach the end after 0.5 s;
                // the size is then set to cameraZoomEnd because the last step can overshoot it.
                if(cameraScript.orthographicSize <= cameraZoomEnd)
                {
                    cameraScript.orthographicSize = cameraZoomEnd;
                    openingState = OPENING_STATE.OPENING_STATE_STEAK;
                    Sound.PlaySe("irasshaimase", Sound.SE_CHANNEL.SE_CHANNEL_SE_2);
                    // The steak appears only once the zoom is done.
                    steakObj.SetActive(true);
                }
                break;
            case OPENING_STATE.OPENING_STATE_STEAK:
                Vector3 preSteakScale = steakObj.transform.localScale;
                // Adds the same amount to every axis, so a uniform starting scale stays uniform.
                steakObj.transform.localScale = new Vector3(preSteakScale.x + steakScaleAdd * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime,preSteakScale.y + steakScaleAdd * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime,preSteakScale.z + steakScaleAdd * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime);
                steakObj.transform.eulerAngles = steakObj.transform.eulerAngles + new Vector3(0f, 0f, steakRotateZAdd * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime);

                // Only x is tested and the scale is not clamped, so it can pass steakScaleEnd by
                // one frame's step; STEAK_FRONT starts from that value.
                if (steakObj.transform.localScale.x >= steakScaleEnd)
                {
                    Sound.PlaySe("punch", Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
                    openingState = OPENING_STATE.OPENING_STATE_STEAK_WAIT;
                }
                break;
            case OPENING_STATE.OPENING_STATE_STEAK_WAIT:
                progressTime += MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // Holds for 2 s, then captures the current pose as the start of the move to the
                // front.
                if (progressTime >= 2f)
                {
                    progressTime = 0;
                    openingState = OPENING_STATE.OPENING_STATE_STEAK_FRONT;
                    steakFrontScaleBefore = steakObj.transform.localScale.x;
                    // Unity returns eulerAngles.z in the range 0 to 360, so the difference is
                    // measured from that value; for example, 350 toward an end of 0 gives -350,
                    // turning almost a full circle backwards.
                    steakFrontRotateBefore = steakObj.transform.eulerAngles.z;
                    steakScaleDiffFront = steakScaleEndFront - steakFrontScaleBefore;
                    steakRotateDiffFront = steakRotateEndFront - steakFrontRotateBefore;
                }
                break;
            case OPENING_STATE.OPENING_STATE_STEAK_FRONT:
                frontProgressTime += MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // Linear progress from 0 toward 1; example: scale 2 moving to 1 over 0.5 s gives
                // 1.5 at 0.25 s.
                float scaleProgress = frontProgressTime / steakFrontMoveTime;
                float steakFrontMove = steakFrontScaleBefore + steakScaleDiffFront * scaleProgress;
                steakObj.transform.localScale = new Vector3(steakFrontMove, steakFrontMove, steakFrontMove);

                steakFrontMove = steakFrontRotateBefore + steakRotateDiffFront * scaleProgress;
                steakObj.transform.eulerAngles = new Vector3(0f, 0f, steakFrontMove);

                // The last frame can push progress past 1, so the pose is snapped to the exact end
                // values.
                if (frontProgressTime >= steakFrontMoveTime)
                {
                    steakObj.transform.localScale = new Vector3(steakScaleEndFront, steakScaleEndFront, steakScaleEndFront);
                    steakObj.transform.eulerAngles = new Vector3(0f, 0f, steakRotateEndFront);
                    openingState = OPENING_STATE.OPENING_STATE_IKINARI_LOGO_READY;
                }
                break;
            case OPENING_STATE.OPENING_STATE_IKINARI_LOGO_READY:
                openingState = OPENING_STATE.OPENING_STATE_IKINARI_LOGO;
                // Activates the first logo and plays its sound once, then hands over to polling.
                ikinariLogoObj.SetActive(true);
                Sound.PlaySe("highspeed",Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
                break;
            case OPENING_STATE.OPENING_STATE_IKINARI_LOGO:
                // Polled every frame; the steak logo starts only after the first logo reports it
                // has finished.
                if(ikinariLogoObj.GetComponent<IkinariLogo>().isWorkEnd())
                {
                    openingState = OPENING_STATE.OPENING_STATE_STEAK_LOGO;
                    steakLogoObj.SetActive(true);
                    Sound.PlaySe("slash", Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
                }
                break;
            case OPENING_STATE.OPENING_STATE_STEAK_LOGO:
                if(steakLogoObj.GetComponent<SteakLogo>().isWorkEnd())
                {
                    // Finishes the opening and switches Update to the menu, showing the same
                    // buttons and high score texts that opSkip shows.
                    openingState = OPENING_STATE.OPENING_STATE_END;
                    titleState = TITLE_STATE.TITLE_STATE_SELECT;
                    endlessButtonObj.SetActive(true);
                    creditButtonObj.SetActive(true);
                    pribacyButtonObj.SetActive(true);
                    helpButtonObj.SetActive(true);
                    HighScoreTelopText.gameObject.SetActive(true);
                    HighScoreNumText.gameObject.SetActive(true);

                    if(SaveData.Instance.isFirstPlay)
                    {
                        helpButtonClick();
                        SaveData.Instance.isFirstPlay = false;
                        SaveData.Instance.Save();
                    }
                }
                break;
        }
    }

    IEnumerator DelayMethod(float waitTime, System.Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

    //セレクト画面
    void selectUpdate()
    {

    }

    //スタートボタン
    public void startButtonClick()
    {
        // Set before ChangeScene; a static field keeps its value across the scene load, so STAGE
        // mode is already in place when the next scene starts.
        EnemyManager.enemyManagerState = EnemyManager.ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_STAGE;
        // Button sounds use the system channel, which opSkip does not stop.
        Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
        SceneController.Instance.ChangeScene("StageSelect");
    }

    //操作説明ボタン
    public void helpButtonClick()
    {
        // Activates the window before calling init, then disables the four buttons until
        // helpWindowCloseCallBack restores them.
        helpWinodwObj.SetActive(true);
        Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
        helpWinodwObj.GetComponent<HelpWindow>().init();
        helpButtonObj.GetComponent<Button>().enabled = false;
        creditButtonObj.GetComponent<Button>().enabled = false;
        pribacyButtonObj.GetComponent<Button>().enabled = false;
        endlessButtonObj.GetComponent<Button>().enabled = false;
    }

    //クレジットボタン
    public void creditButtonClick()
    {
        Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
        // Disabled Button components ignore clicks, so no other handler can start while the scene
        // changes.
        helpButtonObj.GetComponent<Button>().enabled = false;
        creditButtonObj.GetComponent<Button>().enabled = false;
        pribacyButtonObj.GetComponent<Button>().enabled = false;
        endlessButtonObj.GetComponent<Button>().enabled = false;
        SceneController.Instance.ChangeScene("Credit");
    }

    //プライバシーポリシーボタン
    public void pribacyButtonClick()
    {
        Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
        // A fixed address, opened by the platform; unlike the other buttons, this handler leaves
        // the menu buttons enabled.
        string URL = "https://www.veltebex.example/%E3%81%84%E3%81%8D%E3%81%AA%E3%82%8A-%E3%82%B9%E3%83%86%E3%83%BC%E3%82%AD%E3%82%A6%E3%82%A9%E3%83%BC%E3%82%BA/";

        Application.OpenURL(URL);
    }

    //エンドレスボタン
    public void endlessButtonClick()
    {
        // Selects RANDOM mode before the scene change, in the same way startButtonClick selects
        // STAGE.
        EnemyManager.enemyManagerState = EnemyManager.ENEMY_MANAGER_STATE.ENEMY_MANAGER_STATE_RANDOM;
        Sound.PlaySe("button", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_1);
        helpButtonObj.GetComponent<Button>().enabled = false;
        creditButtonObj.GetComponent<Button>().enabled = false;
        pribacyButtonObj.GetComponent<Button>().enabled = false;
        endlessButtonObj.GetComponent<Button>().enabled = false;
        SceneController.Instance.ChangeScene("Game");
    }
}
