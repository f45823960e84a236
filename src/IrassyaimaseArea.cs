using UnityEngine;

/// <summary>
/// Entry trigger: it activates a customer the first time the customer walks in.
/// </summary>
public class IrassyaimaseArea : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Sound.LoadSe("irasshaimase", "Voice/line-girl1_line-girl1-irasshaimase1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	 // エリア入場
	 void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Enemy") {
			// Only READY customers are activated, so the greeting plays once per customer.
			if (other.gameObject.GetComponent<Enemy>().Stete == Enemy.ENEMY_STATE.ENEMY_STATE_READY) {
				other.gameObject.GetComponent<Enemy>().enemyApper();
				Sound.PlaySe("irasshaimase", Sound.SE_CHANNEL.SE_CHANNEL_SE_3);
			}
		}
	}
}
