/*
 * Handles one steak. SteakManager and GameControl set its state, and collisions count only in the
 * THLOW state. Hitting a living enemy defeats it, adds a combo-based score to GameControl and
 * spawns a score popup through the enemy's manager. Touching the ground starts blinking on the
 * game time channel and destroys the steak steakEraceTime later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

	// ステーキ関連クラス

public class Steak : MonoBehaviour {
	/*ステーキの状態*/
	public enum STEAK_STATE {
		STEAK_STATE_NONE	= 0,
		STEAK_STATE_READY,			// 表示待機中
		STEAK_STATE_ALLOWING,		// みんな狙いモード（投げるのを待つ）
		STEAK_STATE_THLOW,			// しばき中
	}

	STEAK_STATE state;
	public STEAK_STATE Stete{
		get { return state; }
		set { this.state = value; }
	}

	public GameControl	gameControll;
	/// <summary>
	/// Counts the enemies this steak has hit; it is never reset, so each further hit is worth more.
	/// </summary>
	int	 conbo	= 0;

    Rigidbody2D rb2D;
    bool isGround = false;

    private Renderer render;
	public float interval = 0.01f;
	public float steakEraceTime = 1.0f;
	private float nextTime;			// 次回切り替え時間
	private float steakEraceLimit;			// 消滅時間

	// Use this for initialization
	void Start () {
		rb2D = GetComponent<Rigidbody2D>();
		render = GetComponent<Renderer>();
		state = STEAK_STATE.STEAK_STATE_NONE;
	}

    // Update is called once per frame
    void Update () {
        if(isGround)
        {
			//地面についた後消滅までの点滅処理
			if(MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time >= nextTime){
				render.enabled = !render.enabled;
				nextTime += interval;
			}
            if (MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time >= steakEraceLimit) {
                Destroy(this.gameObject);
            }
        }
    }
    void OnCollisionExit2D (Collision2D collision) {
	}
 
    void OnCollisionEnter2D (Collision2D collision) {
		if(state != STEAK_STATE.STEAK_STATE_THLOW){
			return;
		}

		if(collision.gameObject.tag == "StageGround"){
			// Only the first ground contact sets the timers, so bouncing doesn't delay removal.
			if(isGround == false){
                isGround = true;
				nextTime = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time;
				steakEraceLimit =	MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + steakEraceTime;
            }
		}

		// 敵に当たった。
		if(collision.gameObject.tag == "Enemy"){
			if(collision.gameObject.GetComponent<Enemy>().Stete == Enemy.ENEMY_STATE.ENEMY_STATE_ALIVE){

				// 衝突したポイントを参照（当たった敵座標）
				Vector3 hitPointPos = new Vector3();
				// The last contact point is used; with no contacts the position stays at the
				// origin.
				foreach (ContactPoint2D point in collision.contacts) {
					hitPointPos = point.point;
				}

				// 敵を倒す
				collision.gameObject.GetComponent<Enemy>().steakHit(hitPointPos);

				// スコアを計算してスコアに反映させる
				conbo++;
				// The score is 29 × combo: the first hit gives 29, the second 58 and the third 87,
				// for 174 in total.
				int score = calcScore();
				gameControll.addScore(score);

				//スコア表示オブジェト生成
				Vector3 scoreDispePos = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 2.0f, this.gameObject.transform.position.z);
				collision.gameObject.GetComponent<Enemy>().enemyManager.addScoreObjCreate(scoreDispePos, conbo, score);
			}
		}
	}

    IEnumerator DelayMethod (float waitTime, Action action) {
     	yield return new WaitForSeconds (waitTime);
     	action ();
 	}
  	int calcScore() {
  		int score = 0;

  		// システムコンボ×２９
  		score += 29 * conbo;

  		return score;
  	}

	void OnTriggerEnter2D(Collider2D other)
	{
	}
}
