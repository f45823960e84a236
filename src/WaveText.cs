/*
 * Shows a wave banner. setLevel sets the wave title and up to two notice lines, places the banner
 * 12 units right of its resting spot and activates it. Update slides it left to that spot at
 * moveAmount per second of game-channel time, holds it for two seconds, then slides it 13 units
 * further left and hides it. initPos comes from Start, so setLevel should only be called after
 * Start has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaveText : MonoBehaviour {
    enum ACTION_STATE
    {
        ACTION_STATE_NONE,
        ACTION_STATE_MOVE_CENTER,
        ACTION_STATE_MOVE_STAY,
        ACTION_STATE_MOVE_LEFT,
        ACTION_STATE_END
    }

    public Text waveText;

    private ACTION_STATE actionState;

    Vector3 slideTargetPos;
    Vector3 initPos;
    Vector3 targeVec;
    public float moveAmount = 20f;

    public List<Text> contentTextList = new List<Text>();

    public void setLevel(int waveNo, bool isNewEnemy, bool isSpeedUp) {
        int dispIndex = 0;

        // -1 means the last wave; otherwise waveNo is zero-based, so 0 shows WAVE1.
        if (waveNo == -1) {
            waveText.text = "LAST WAVE";
        } else {
            waveText.text = "WAVE" + (waveNo + 1);
        }
        // All lines are hidden first so that notices from the previous wave don't remain.
        for (int i = 0; i < contentTextList.Count; i++) {
            contentTextList[i].gameObject.SetActive(false);
        }

       
        // Notices fill the slots from the top: the speed-up flag alone uses slot 0, and both flags
        // use slots 0 and 1.
        if (isNewEnemy) {
            contentTextList[dispIndex].text = "ご新規様ご来店!";
            contentTextList[dispIndex].gameObject.SetActive(true);
            dispIndex++;
        }
        if (isSpeedUp) {
            contentTextList[dispIndex].text = "来店スピードアップ！";
            contentTextList[dispIndex].gameObject.SetActive(true);
            dispIndex++;
        }

        actionState = ACTION_STATE.ACTION_STATE_MOVE_CENTER;
        slideTargetPos = initPos;
        // The target is initPos, so targeVec points straight left with a length of 12.
        this.gameObject.transform.position = new Vector3( initPos.x + 12.0f, slideTargetPos.y, initPos.z);
        targeVec = slideTargetPos - this.gameObject.transform.position;
        gameObject.SetActive(true);

		Sound.PlaySe("waveText", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_2);
    }

	// Use this for initialization
	void Awake () {
        // Loaded in Awake, which runs before Start.
        Sound.LoadSe("waveText", "Se/one18");
	}

    void Start () {
        initPos = this.gameObject.transform.position;
        this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        switch (actionState)
        {
            case ACTION_STATE.ACTION_STATE_NONE:

                break;
            case ACTION_STATE.ACTION_STATE_MOVE_CENTER:
                this.gameObject.transform.position += targeVec.normalized * moveAmount * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;

                // Arrival is detected when the banner passes the target x, since a step rarely
                // lands exactly on it; the position is then snapped to the target.
                if (this.gameObject.transform.position.x < slideTargetPos.x)
                {
                    this.gameObject.transform.position = slideTargetPos;
                    actionState = ACTION_STATE.ACTION_STATE_MOVE_STAY;
                    // The hold uses Unity's scaled time, while the slides use the game channel's
                    // deltaTime.
                    StartCoroutine(DelayMethod(2.0f, () => {
                        actionState = ACTION_STATE.ACTION_STATE_MOVE_LEFT;
                        // The exit target is 13 units left of the resting spot.
                        slideTargetPos.x = this.gameObject.transform.position.x - 13.0f;
                        targeVec = slideTargetPos - this.gameObject.transform.position;
                    }));
                }
                break;
            case ACTION_STATE.ACTION_STATE_MOVE_STAY:
                break;
            case ACTION_STATE.ACTION_STATE_MOVE_LEFT:
                this.gameObject.transform.position += targeVec.normalized * moveAmount * MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].deltaTime;
                // On exit the banner is hidden as soon as it passes the target, without snapping.
                if (this.gameObject.transform.position.x < slideTargetPos.x) {
                    actionState = ACTION_STATE.ACTION_STATE_END;
                    gameObject.SetActive(false);
                }
                break;
            case ACTION_STATE.ACTION_STATE_END:
                break;
            default:
                break;
        }
    }

    IEnumerator DelayMethod(float waitTime, Action action) {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
