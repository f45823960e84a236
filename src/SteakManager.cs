/*
 * Bakes steaks one at a time and keeps the ready ones in a stack for GameControl to throw.
 * makeSteak shows the baking object, plays the sizzle and schedules the next steak interval
 * seconds ahead on the game channel. When that time passes, Update spawns a frozen, non-colliding
 * steak on top of the pile and ends baking. A new bake starts whenever none is in progress and
 * fewer than steakMax are held.
 */
using System.Collections.Generic;
using UnityEngine;

public class SteakManager : MonoBehaviour {
	public GameObject bakeSteakObj;
	public GameObject steakPrefab;
    public Pausable pausableScript;

    public float	interval	= 5.0f;		// 生成インターバル
	private float nextTime;					// 次回生成時間
	List<GameObject> steakList = new List<GameObject>();		//保持ステーキオブジェクト配列
	bool	isMakeSteak	= false;

	public int	steakMax	= 5;			// ステーキ保持最大数


	public int steakCount(){
		return steakList.Count;
	}



	// 生成したステーキを消費する。
	public GameObject consumSteak(){
		GameObject steakObj = null;
		if(steakList.Count > 0){
			// Takes the last one added, the top of the pile, so the remaining steaks keep
			// positions and sorting orders that match their indices.
			steakObj = steakList[steakList.Count-1];
			steakList.RemoveAt(steakList.Count-1);
		}

		// Returns null when the stack is empty.
		return steakObj;
	}

	// Use this for initialization
	void Start () {

        Sound.LoadSe("juu", "Se/205");
        Sound.LoadSe("puyon", "Se/puyon1");
		Sound.SeChangeVol(0.1f, Sound.SE_CHANNEL.SE_CHANNEL_SE_1);

		makeSteak();
	}

	public void soundStop(){
		Sound.StopSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
		Sound.StopSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_2);
	}

	void makeSteak(){
		Sound.PlaySe("juu", Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
		isMakeSteak	= true;
		nextTime    = MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time + interval;
		bakeSteakObj.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		// A new bake starts on the frame after a spawn if there is room, so with interval 5 a full
		// stack of 5 takes about 25 seconds of game time.
		if(isMakeSteak == false){
			if(steakList.Count < steakMax){
				makeSteak();
			}
		}

		// ステーキを降らせる
		if(MultipleTimer.Instance.channel[(int)MultipleTimer.CHANNEL.CHANNEL_GAME].time > nextTime && isMakeSteak == true){
					Sound.StopSe(Sound.SE_CHANNEL.SE_CHANNEL_SE_1);
					Sound.PlaySe("puyon", Sound.SE_CHANNEL.SE_CHANNEL_SE_2);
					// ステーキオブジェクトを生成
					GameObject stkObj  = Instantiate(steakPrefab);
					// ステーキの星のRigidBodyを無効にして押しても止まらなくする
					stkObj.GetComponent<Rigidbody2D>().isKinematic	= true;
					// 当たり判定も無効にしておく（制限する天体オブジェクトがずれるのを防ぐため）
					stkObj.GetComponent<CapsuleCollider2D>().enabled		= false;
					// ステーキの出現位置を設定する
					stkObj.transform.position = new Vector3(this.transform.position.x,this.transform.position.y+0.3f*steakList.Count,0);
					stkObj.GetComponent<Steak>().Stete = Steak.STEAK_STATE.STEAK_STATE_READY;
					stkObj.GetComponent<SpriteRenderer>().sortingOrder = steakList.Count;
					steakList.Add(stkObj);

                    // Parented under the object that holds pausableScript.
                    stkObj.transform.parent = pausableScript.gameObject.transform;

                    bakeSteakObj.SetActive(false);
					isMakeSteak	= false;
		}
	}
}
