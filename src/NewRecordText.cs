using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Blinks the new-record text, counted in frames: shown for dispTime frames, then hidden for
/// nonDispTime frames.
/// </summary>
public class NewRecordText : MonoBehaviour {
    private Text text;
	public	int	dispTime	= 30;
	public	int nonDispTime	= 10;
	int count = 0;

    // Use this for initialization
    void Start () {
        text = gameObject.GetComponent<Text>();
    }
	
	// Update is called once per frame
	void Update () {
		count++;
		if(text.enabled){
			if(count >= dispTime){
				text.enabled = false;
				count = 0;
			}
		}
		else
		{
			if(count >= nonDispTime){
				text.enabled = true;
				count = 0;
			}
		}

	}
}
