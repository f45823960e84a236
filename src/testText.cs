using UnityEngine;

/// <summary>
/// Cycles the TextMesh color. Each channel is a cosine shifted by 2 rad, and one full cycle takes
/// 20 frames, since value rises 0.05 per frame and the period is 1 in value.
/// </summary>
public class testText : MonoBehaviour {

	float value;
	TextMesh	textMesh;

	// Use this for initialization
	void Start () {
		value = 0;
		textMesh = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		value		   += 0.05f;
		float color_r	= 0.7f * Mathf.Cos(6*Mathf.PI*value/3);
		float color_g	= 0.7f * Mathf.Cos(6*Mathf.PI*value/3+2.0f);
		float color_b	= 0.7f * Mathf.Cos(6*Mathf.PI*value/3+4.0f);

		textMesh.color  = new Color(color_r, color_g, color_b);
	}
}
