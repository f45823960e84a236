/*
 * Turns a living enemy reaching the goal trigger into a loss. It shows the enemy's speech bubble
 * sized to its sprite, freezes play, fades the BGM and stops the steak sounds. After 1.5 seconds
 * it opens the result window as a failure and plays a jingle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Goal : MonoBehaviour {
	public GameControl  gameControll;
	public EnemyManager enemyManager;
	public SteakManager steakManager;
	
	// Use this for initialization
	void Start () {
		Sound.LoadSe("oti", "Se/コントのオチ02（チャンチャン）");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	 // エリア入場
	 void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Enemy") {
			// Only ALIVE enemies end the game.
			if (other.GetComponent<Enemy>().Stete == Enemy.ENEMY_STATE.ENEMY_STATE_ALIVE) {
				Vector3 pos = other.gameObject.transform.position;

				float sizeW = other.GetComponent<SpriteRenderer>().bounds.size.x;
				float sizeH = other.GetComponent<SpriteRenderer>().bounds.size.y;

				enemyManager.hukidasiAction(pos, sizeW, sizeH);

				gameControll.pauseExe();
				gameControll.bgmFadeOut();
				steakManager.soundStop();
                
                // The result window and jingle come 1.5 seconds after the freeze.
                StartCoroutine(DelayMethod(1.5f, () => {
                    gameControll.resultAction(false);
                    Sound.PlaySe("oti", Sound.SE_CHANNEL.SE_CHANNEL_SYSTEM_2);
                }));
               
			}
		}
	}

    IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }
}
