using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speech bubble: shows or hides itself and sets its text.
/// </summary>
public class hukidasi : MonoBehaviour {

	public Text text;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	// 表示状態を設定する
	public void setVisible(bool visible) {
		this.gameObject.SetActive(visible);
	}

	// テキストをセットする
	public void setText(string str) {
		text.text = str;
	}
}
